/// <summary>
/// Typed pool of GrenadeBullet objects.
/// </summary>
public class FlxTypedGroupGrenadeBullet : FlxTypedGroup<GrenadeBullet>
{
}
