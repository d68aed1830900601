/// <summary>
/// Typed pool of StarShip objects.
/// </summary>
public class FlxTypedGroupStarShip : FlxTypedGroup<StarShip>
{
}
