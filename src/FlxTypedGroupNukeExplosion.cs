/// <summary>
/// Typed pool of NukeExplosion objects.
/// </summary>
public class FlxTypedGroupNukeExplosion : FlxTypedGroup<NukeExplosion>
{
}
