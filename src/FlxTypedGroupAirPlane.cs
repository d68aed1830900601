/// <summary>
/// Typed pool of AirPlane objects.
/// </summary>
public class FlxTypedGroupAirPlane : FlxTypedGroup<AirPlane>
{
}
