/// <summary>
/// Typed pool of FinalEnemyBoss2PartHeart objects.
/// </summary>
public class FlxTypedGroupFinalEnemyBoss2PartHeart : FlxTypedGroup<FinalEnemyBoss2PartHeart>
{
}
