/// <summary>
/// Typed pool of ShotgunBullet objects.
/// </summary>
public class FlxTypedGroupShotgunBullet : FlxTypedGroup<ShotgunBullet>
{
}
