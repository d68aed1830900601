/// <summary>
/// Typed pool of EnemySideTurret objects.
/// </summary>
public class FlxTypedGroupEnemySideTurret : FlxTypedGroup<EnemySideTurret>
{
}
