/// <summary>
/// Typed pool of MultiShotTank objects.
/// </summary>
public class FlxTypedGroupMultiShotTank : FlxTypedGroup<MultiShotTank>
{
}
