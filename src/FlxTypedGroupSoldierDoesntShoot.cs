/// <summary>
/// Concrete typed pool for SoldierDoesntShoot instances, filled by SoldierDoesntShoot.CreateGroup.
/// </summary>
public class FlxTypedGroupSoldierDoesntShoot : FlxTypedGroup<SoldierDoesntShoot>
{
}
