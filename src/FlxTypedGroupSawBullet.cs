/// <summary>
/// Typed pool of SawBullet objects.
/// </summary>
public class FlxTypedGroupSawBullet : FlxTypedGroup<SawBullet>
{
}
