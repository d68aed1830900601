/// <summary>
/// Typed pool of Mine objects.
/// </summary>
public class FlxTypedGroupMine : FlxTypedGroup<Mine>
{
}
