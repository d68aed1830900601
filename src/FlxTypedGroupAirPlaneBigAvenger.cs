/// <summary>
/// Typed pool of AirPlaneBigAvenger objects.
/// </summary>
public class FlxTypedGroupAirPlaneBigAvenger : FlxTypedGroup<AirPlaneBigAvenger>
{
}
