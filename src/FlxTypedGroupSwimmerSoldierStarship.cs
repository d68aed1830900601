/// <summary>
/// Typed pool of SwimmerSoldierStarship objects.
/// </summary>
public class FlxTypedGroupSwimmerSoldierStarship : FlxTypedGroup<SwimmerSoldierStarship>
{
}
