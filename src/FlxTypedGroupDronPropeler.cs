/// <summary>
/// Typed pool of DronPropeler objects.
/// </summary>
public class FlxTypedGroupDronPropeler : FlxTypedGroup<DronPropeler>
{
}
