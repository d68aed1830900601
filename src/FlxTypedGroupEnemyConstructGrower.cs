/// <summary>
/// Typed pool of EnemyConstructCoreGrower objects, the ones the game calls EnemyConstructGrower.
/// </summary>
public class FlxTypedGroupEnemyConstructGrower : FlxTypedGroup<EnemyConstructCoreGrower>
{
}
