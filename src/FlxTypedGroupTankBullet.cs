/// <summary>
/// Typed pool of TankBullet objects.
/// </summary>
public class FlxTypedGroupTankBullet : FlxTypedGroup<TankBullet>
{
}
