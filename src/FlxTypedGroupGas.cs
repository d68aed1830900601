/// <summary>
/// Typed pool of Gas objects.
/// </summary>
public class FlxTypedGroupGas : FlxTypedGroup<Gas>
{
}
