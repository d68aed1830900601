/// <summary>
/// Typed pool of FlakBullet objects.
/// </summary>
public class FlxTypedGroupFlakBullet : FlxTypedGroup<FlakBullet>
{
}
