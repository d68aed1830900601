/// <summary>
/// Typed pool of FlameBullet objects.
/// </summary>
public class FlxTypedGroupFlameBullet : FlxTypedGroup<FlameBullet>
{
}
