/// <summary>
/// Typed pool of AirPlaneAvoidsWhenNear objects.
/// </summary>
public class FlxTypedGroupAirPlaneAvoidsWhenNear : FlxTypedGroup<AirPlaneAvoidsWhenNear>
{
}
