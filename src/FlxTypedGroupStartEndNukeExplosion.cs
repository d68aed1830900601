/// <summary>
/// Typed pool of StartEndNukeExplosion objects.
/// </summary>
public class FlxTypedGroupStartEndNukeExplosion : FlxTypedGroup<StartEndNukeExplosion>
{
}
