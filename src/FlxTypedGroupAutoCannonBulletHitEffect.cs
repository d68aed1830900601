/// <summary>
/// Typed pool of AutoCannonBulletHitEffect objects.
/// </summary>
public class FlxTypedGroupAutoCannonBulletHitEffect : FlxTypedGroup<AutoCannonBulletHitEffect>
{
}
