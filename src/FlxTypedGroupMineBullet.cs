/// <summary>
/// Typed pool of MineBullet objects.
/// </summary>
public class FlxTypedGroupMineBullet : FlxTypedGroup<MineBullet>
{
}
