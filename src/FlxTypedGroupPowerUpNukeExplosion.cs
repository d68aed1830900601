/// <summary>
/// Typed pool of PowerUpNukeExplosion objects.
/// </summary>
public class FlxTypedGroupPowerUpNukeExplosion : FlxTypedGroup<PowerUpNukeExplosion>
{
}
