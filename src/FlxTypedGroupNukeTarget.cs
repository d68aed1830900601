/// <summary>
/// Typed pool of NukeTarget objects.
/// </summary>
public class FlxTypedGroupNukeTarget : FlxTypedGroup<NukeTarget>
{
}
