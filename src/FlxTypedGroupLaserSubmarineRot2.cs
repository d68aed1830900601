/// <summary>
/// Typed pool of LaserSubmarineRot2 objects.
/// </summary>
public class FlxTypedGroupLaserSubmarineRot2 : FlxTypedGroup<LaserSubmarineRot2>
{
}
