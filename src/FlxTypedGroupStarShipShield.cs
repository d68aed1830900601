/// <summary>
/// Typed pool of StarShipShield objects.
/// </summary>
public class FlxTypedGroupStarShipShield : FlxTypedGroup<StarShipShield>
{
}
