/// <summary>
/// Typed pool of Shell objects.
/// </summary>
public class FlxTypedGroupShell : FlxTypedGroup<Shell>
{
}
