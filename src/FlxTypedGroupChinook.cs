/// <summary>
/// Typed pool of Chinook objects.
/// </summary>
public class FlxTypedGroupChinook : FlxTypedGroup<Chinook>
{
}
