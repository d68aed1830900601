/// <summary>
/// A concrete, non-generic FlxTypedGroup type that holds PowerUpRankDownEffect objects.
/// </summary>
public class FlxTypedGroupPowerUpRankDownEffect : FlxTypedGroup<PowerUpRankDownEffect>
{
}
