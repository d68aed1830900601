/// <summary>
/// Typed pool of DronExplosion objects.
/// </summary>
public class FlxTypedGroupDronExplosion : FlxTypedGroup<DronExplosion>
{
}
