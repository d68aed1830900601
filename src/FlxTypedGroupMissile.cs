/// <summary>
/// Typed pool of Missile objects.
/// </summary>
public class FlxTypedGroupMissile : FlxTypedGroup<Missile>
{
}
