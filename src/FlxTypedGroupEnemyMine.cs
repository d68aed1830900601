/// <summary>
/// Typed pool of EnemyMine objects.
/// </summary>
public class FlxTypedGroupEnemyMine : FlxTypedGroup<EnemyMine>
{
}
