/// <summary>
/// Typed pool of BigTank objects.
/// </summary>
public class FlxTypedGroupBigTank : FlxTypedGroup<BigTank>
{
}
