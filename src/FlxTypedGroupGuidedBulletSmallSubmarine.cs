/// <summary>
/// Typed pool of GuidedBulletSmallSubmarine objects.
/// </summary>
public class FlxTypedGroupGuidedBulletSmallSubmarine : FlxTypedGroup<GuidedBulletSmallSubmarine>
{
}
