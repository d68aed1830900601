/// <summary>
/// Typed pool of Bullet objects.
/// </summary>
public class FlxTypedGroupBullet : FlxTypedGroup<Bullet>
{
}
