/// <summary>
/// Typed pool of PoisonSoldierSwimmer objects.
/// </summary>
public class FlxTypedGroupPoisonSoldierSwimmer : FlxTypedGroup<PoisonSoldierSwimmer>
{
}
