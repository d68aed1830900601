/// <summary>
/// Typed pool of LaserBullet objects.
/// </summary>
public class FlxTypedGroupLaserBullet : FlxTypedGroup<LaserBullet>
{
}
