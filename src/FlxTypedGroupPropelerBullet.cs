/// <summary>
/// Typed pool of PropelerBullet objects.
/// </summary>
public class FlxTypedGroupPropelerBullet : FlxTypedGroup<PropelerBullet>
{
}
