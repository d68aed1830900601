/// <summary>
/// Typed pool of GuidedBulletArmoredBossSubmarine objects.
/// </summary>
public class FlxTypedGroupGuidedBulletArmoredBossSubmarine : FlxTypedGroup<GuidedBulletArmoredBossSubmarine>
{
}
