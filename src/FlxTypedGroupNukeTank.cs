/// <summary>
/// Typed pool of NukeTank objects.
/// </summary>
public class FlxTypedGroupNukeTank : FlxTypedGroup<NukeTank>
{
}
