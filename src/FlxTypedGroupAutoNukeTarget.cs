/// <summary>
/// Typed pool of AutoNukeTarget objects.
/// </summary>
public class FlxTypedGroupAutoNukeTarget : FlxTypedGroup<AutoNukeTarget>
{
}
