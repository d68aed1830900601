/// <summary>
/// Typed pool of ExplosionEffect objects.
/// </summary>
public class FlxTypedGroupExplosionEffect : FlxTypedGroup<ExplosionEffect>
{
}
