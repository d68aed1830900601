/// <summary>
/// Typed pool of FinalEnemyBoss2PartCounterShootTrigger objects.
/// </summary>
public class FlxTypedGroupFinalEnemyBoss2PartCounterShootTrigger : FlxTypedGroup<FinalEnemyBoss2PartCounterShootTrigger>
{
}
