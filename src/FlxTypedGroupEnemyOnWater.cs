/// <summary>
/// Typed pool of EnemyOnWater objects.
/// </summary>
public class FlxTypedGroupEnemyOnWater : FlxTypedGroup<EnemyOnWater>
{
}
