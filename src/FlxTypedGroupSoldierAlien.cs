/// <summary>
/// Concrete typed pool for SoldierAlien instances, filled by SoldierAlien.CreateGroup.
/// </summary>
public class FlxTypedGroupSoldierAlien : FlxTypedGroup<SoldierAlien>
{
}
