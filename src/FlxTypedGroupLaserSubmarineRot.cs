/// <summary>
/// Typed pool of LaserSubmarineRot objects.
/// </summary>
public class FlxTypedGroupLaserSubmarineRot : FlxTypedGroup<LaserSubmarineRot>
{
}
