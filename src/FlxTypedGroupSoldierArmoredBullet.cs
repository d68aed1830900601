/// <summary>
/// Typed pool of SoldierArmoredBullet objects.
/// </summary>
public class FlxTypedGroupSoldierArmoredBullet : FlxTypedGroup<SoldierArmoredBullet>
{
}
