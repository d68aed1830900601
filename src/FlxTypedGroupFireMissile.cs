/// <summary>
/// Typed pool of FireMissile objects.
/// </summary>
public class FlxTypedGroupFireMissile : FlxTypedGroup<FireMissile>
{
}
