/// <summary>
/// Typed pool of Part objects.
/// </summary>
public class FlxTypedGroupPart : FlxTypedGroup<Part>
{
}
