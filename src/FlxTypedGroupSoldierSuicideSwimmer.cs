/// <summary>
/// Typed pool of SoldierSuicideSwimmer objects.
/// </summary>
public class FlxTypedGroupSoldierSuicideSwimmer : FlxTypedGroup<SoldierSuicideSwimmer>
{
}
