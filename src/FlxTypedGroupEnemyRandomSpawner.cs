/// <summary>
/// Typed pool of EnemyRandomSpawner objects.
/// </summary>
public class FlxTypedGroupEnemyRandomSpawner : FlxTypedGroup<EnemyRandomSpawner>
{
}
