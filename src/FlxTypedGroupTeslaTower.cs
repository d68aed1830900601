/// <summary>
/// Typed pool of TeslaTower objects.
/// </summary>
public class FlxTypedGroupTeslaTower : FlxTypedGroup<TeslaTower>
{
}
