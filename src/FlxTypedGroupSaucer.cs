/// <summary>
/// Typed pool of Saucer objects.
/// </summary>
public class FlxTypedGroupSaucer : FlxTypedGroup<Saucer>
{
}
