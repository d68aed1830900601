/// <summary>
/// Typed pool of MIG objects.
/// </summary>
public class FlxTypedGroupMIG : FlxTypedGroup<MIG>
{
}
