/// <summary>
/// Typed pool of PoisonTank objects.
/// </summary>
public class FlxTypedGroupPoisonTank : FlxTypedGroup<PoisonTank>
{
}
