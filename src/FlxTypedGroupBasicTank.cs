/// <summary>
/// Typed pool of BasicTank objects.
/// </summary>
public class FlxTypedGroupBasicTank : FlxTypedGroup<BasicTank>
{
}
