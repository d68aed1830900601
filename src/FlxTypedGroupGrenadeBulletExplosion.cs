/// <summary>
/// Typed pool of GrenadeBulletExplosion objects.
/// </summary>
public class FlxTypedGroupGrenadeBulletExplosion : FlxTypedGroup<GrenadeBulletExplosion>
{
}
