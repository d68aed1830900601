/// <summary>
/// Typed pool of SoldierBullet objects.
/// </summary>
public class FlxTypedGroupSoldierBullet : FlxTypedGroup<SoldierBullet>
{
}
