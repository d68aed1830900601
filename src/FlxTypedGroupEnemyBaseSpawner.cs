/// <summary>
/// Typed pool of EnemyBaseSpawner objects.
/// </summary>
public class FlxTypedGroupEnemyBaseSpawner : FlxTypedGroup<EnemyBaseSpawner>
{
}
