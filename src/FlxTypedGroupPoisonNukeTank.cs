/// <summary>
/// Typed pool of PoisonNukeTank objects.
/// </summary>
public class FlxTypedGroupPoisonNukeTank : FlxTypedGroup<PoisonNukeTank>
{
}
