/// <summary>
/// Typed pool of FinalEnemyBoss2 objects.
/// </summary>
public class FlxTypedGroupFinalEnemyBoss2 : FlxTypedGroup<FinalEnemyBoss2>
{
}
