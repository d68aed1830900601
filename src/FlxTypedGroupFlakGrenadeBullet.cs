/// <summary>
/// Typed pool of FlakGrenadeBullet objects.
/// </summary>
public class FlxTypedGroupFlakGrenadeBullet : FlxTypedGroup<FlakGrenadeBullet>
{
}
