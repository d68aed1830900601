/// <summary>
/// Typed pool of NukeMissile objects.
/// </summary>
public class FlxTypedGroupNukeMissile : FlxTypedGroup<NukeMissile>
{
}
