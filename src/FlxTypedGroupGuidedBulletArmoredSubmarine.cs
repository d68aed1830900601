/// <summary>
/// Typed pool of GuidedBulletArmoredSubmarine objects.
/// </summary>
public class FlxTypedGroupGuidedBulletArmoredSubmarine : FlxTypedGroup<GuidedBulletArmoredSubmarine>
{
}
