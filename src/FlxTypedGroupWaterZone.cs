/// <summary>
/// Typed pool of WaterZone objects.
/// </summary>
public class FlxTypedGroupWaterZone : FlxTypedGroup<WaterZone>
{
}
