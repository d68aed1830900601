/// <summary>
/// Typed pool of FinalEnemyBoss2PartCounterPoison objects.
/// </summary>
public class FlxTypedGroupFinalEnemyBoss2PartCounterPoison : FlxTypedGroup<FinalEnemyBoss2PartCounterPoison>
{
}
