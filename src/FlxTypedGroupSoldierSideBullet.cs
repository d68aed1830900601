/// <summary>
/// Typed pool of SoldierSideBullet objects.
/// </summary>
public class FlxTypedGroupSoldierSideBullet : FlxTypedGroup<SoldierSideBullet>
{
}
