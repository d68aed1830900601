/// <summary>
/// Typed pool of MiniTeslaTower objects.
/// </summary>
public class FlxTypedGroupMiniTeslaTower : FlxTypedGroup<MiniTeslaTower>
{
}
