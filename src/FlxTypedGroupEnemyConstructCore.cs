/// <summary>
/// Typed pool of EnemyConstructCore objects.
/// </summary>
public class FlxTypedGroupEnemyConstructCore : FlxTypedGroup<EnemyConstructCore>
{
}
