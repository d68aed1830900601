/// <summary>
/// Typed pool of SoldierSwimmer objects.
/// </summary>
public class FlxTypedGroupSoldierSwimmer : FlxTypedGroup<SoldierSwimmer>
{
}
