/// <summary>
/// Typed pool of ProgressIcon objects.
/// </summary>
public class FlxTypedGroupProgressIcon : FlxTypedGroup<ProgressIcon>
{
}
