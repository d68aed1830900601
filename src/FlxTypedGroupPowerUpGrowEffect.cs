/// <summary>
/// A concrete, non-generic FlxTypedGroup type that holds PowerUpGrowEffect objects.
/// </summary>
public class FlxTypedGroupPowerUpGrowEffect : FlxTypedGroup<PowerUpGrowEffect>
{
}
