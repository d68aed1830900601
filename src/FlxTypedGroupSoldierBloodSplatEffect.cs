/// <summary>
/// Typed pool of SoldierBloodSplatEffect objects.
/// </summary>
public class FlxTypedGroupSoldierBloodSplatEffect : FlxTypedGroup<SoldierBloodSplatEffect>
{
}
