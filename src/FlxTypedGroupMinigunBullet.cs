/// <summary>
/// Typed pool of MinigunBullet objects.
/// </summary>
public class FlxTypedGroupMinigunBullet : FlxTypedGroup<MinigunBullet>
{
}
