/// <summary>
/// Typed pool of GuidedBullet objects.
/// </summary>
public class FlxTypedGroupGuidedBullet : FlxTypedGroup<GuidedBullet>
{
}
