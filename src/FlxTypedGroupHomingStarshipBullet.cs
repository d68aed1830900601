/// <summary>
/// Typed pool of HomingStarshipBullet objects.
/// </summary>
public class FlxTypedGroupHomingStarshipBullet : FlxTypedGroup<HomingStarshipBullet>
{
}
