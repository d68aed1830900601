/// <summary>
/// Typed pool of SoldierMeatEffect objects.
/// </summary>
public class FlxTypedGroupSoldierMeatEffect : FlxTypedGroup<SoldierMeatEffect>
{
}
