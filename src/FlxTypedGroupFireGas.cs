/// <summary>
/// Typed pool of FireGas objects.
/// </summary>
public class FlxTypedGroupFireGas : FlxTypedGroup<FireGas>
{
}
