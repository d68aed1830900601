/// <summary>
/// Typed pool of PowerUp objects.
/// </summary>
public class FlxTypedGroupPowerUp : FlxTypedGroup<PowerUp>
{
}
