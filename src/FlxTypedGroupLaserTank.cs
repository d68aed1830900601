/// <summary>
/// Typed pool of LaserTank objects.
/// </summary>
public class FlxTypedGroupLaserTank : FlxTypedGroup<LaserTank>
{
}
