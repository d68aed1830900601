/// <summary>
/// Typed pool of AirplaneSmall objects.
/// </summary>
public class FlxTypedGroupAirplaneSmall : FlxTypedGroup<AirplaneSmall>
{
}
