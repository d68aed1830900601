/// <summary>
/// Typed pool of TankBurstBullet objects.
/// </summary>
public class FlxTypedGroupTankBurstBullet : FlxTypedGroup<TankBurstBullet>
{
}
