/// <summary>
/// Typed pool of Dron objects.
/// </summary>
public class FlxTypedGroupDron : FlxTypedGroup<Dron>
{
}
