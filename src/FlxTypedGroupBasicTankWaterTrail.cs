/// <summary>
/// Typed pool of BasicTankWaterTrail objects.
/// </summary>
public class FlxTypedGroupBasicTankWaterTrail : FlxTypedGroup<BasicTankWaterTrail>
{
}
