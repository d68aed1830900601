/// <summary>
/// Typed pool of ThunderPlane objects.
/// </summary>
public class FlxTypedGroupThunderPlane : FlxTypedGroup<ThunderPlane>
{
}
