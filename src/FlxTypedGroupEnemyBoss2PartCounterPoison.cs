/// <summary>
/// Typed pool of EnemyBoss2PartCounterPoison objects.
/// </summary>
public class FlxTypedGroupEnemyBoss2PartCounterPoison : FlxTypedGroup<EnemyBoss2PartCounterPoison>
{
}
