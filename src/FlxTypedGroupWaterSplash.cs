/// <summary>
/// Typed pool of WaterSplash objects.
/// </summary>
public class FlxTypedGroupWaterSplash : FlxTypedGroup<WaterSplash>
{
}
