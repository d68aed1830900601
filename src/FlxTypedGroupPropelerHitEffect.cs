/// <summary>
/// Typed pool of PropelerHitEffect objects.
/// </summary>
public class FlxTypedGroupPropelerHitEffect : FlxTypedGroup<PropelerHitEffect>
{
}
