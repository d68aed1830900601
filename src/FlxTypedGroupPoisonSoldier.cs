/// <summary>
/// Typed pool of PoisonSoldier objects.
/// </summary>
public class FlxTypedGroupPoisonSoldier : FlxTypedGroup<PoisonSoldier>
{
}
