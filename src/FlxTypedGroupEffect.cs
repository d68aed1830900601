/// <summary>
/// Typed pool of Effect objects.
/// </summary>
public class FlxTypedGroupEffect : FlxTypedGroup<Effect>
{
}
