/// <summary>
/// Typed pool of Zepelin objects.
/// </summary>
public class FlxTypedGroupZepelin : FlxTypedGroup<Zepelin>
{
}
