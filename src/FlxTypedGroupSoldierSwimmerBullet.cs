/// <summary>
/// Typed pool of SoldierSwimmerBullet objects.
/// </summary>
public class FlxTypedGroupSoldierSwimmerBullet : FlxTypedGroup<SoldierSwimmerBullet>
{
}
