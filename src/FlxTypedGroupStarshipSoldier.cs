/// <summary>
/// Typed pool of StarshipSoldier objects.
/// </summary>
public class FlxTypedGroupStarshipSoldier : FlxTypedGroup<StarshipSoldier>
{
}
