/// <summary>
/// Typed pool of EnemyBoss2PartHeart objects.
/// </summary>
public class FlxTypedGroupEnemyBoss2PartHeart : FlxTypedGroup<EnemyBoss2PartHeart>
{
}
