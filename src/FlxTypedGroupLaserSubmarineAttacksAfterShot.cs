/// <summary>
/// Typed pool of LaserSubmarineOnlyAttacksAfterShot objects, the ones the game calls LaserSubmarineAttacksAfterShot.
/// </summary>
public class FlxTypedGroupLaserSubmarineAttacksAfterShot : FlxTypedGroup<LaserSubmarineOnlyAttacksAfterShot>
{
}
