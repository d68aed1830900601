/// <summary>
/// Typed pool of Explosion objects.
/// </summary>
public class FlxTypedGroupExplosion : FlxTypedGroup<Explosion>
{
}
