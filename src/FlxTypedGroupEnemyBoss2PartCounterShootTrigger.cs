/// <summary>
/// Typed pool of EnemyBoss2PartCounterShootTrigger objects.
/// </summary>
public class FlxTypedGroupEnemyBoss2PartCounterShootTrigger : FlxTypedGroup<EnemyBoss2PartCounterShootTrigger>
{
}
