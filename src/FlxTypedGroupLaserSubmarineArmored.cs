/// <summary>
/// Typed pool of LaserSubmarineArmored objects.
/// </summary>
public class FlxTypedGroupLaserSubmarineArmored : FlxTypedGroup<LaserSubmarineArmored>
{
}
