/// <summary>
/// Typed pool of LaserHitEffect objects.
/// </summary>
public class FlxTypedGroupLaserHitEffect : FlxTypedGroup<LaserHitEffect>
{
}
