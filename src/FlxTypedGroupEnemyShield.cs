/// <summary>
/// Typed pool of EnemyShield objects.
/// </summary>
public class FlxTypedGroupEnemyShield : FlxTypedGroup<EnemyShield>
{
}
