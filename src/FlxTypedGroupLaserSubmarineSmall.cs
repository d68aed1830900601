/// <summary>
/// Typed pool of LaserSubmarineSmall objects.
/// </summary>
public class FlxTypedGroupLaserSubmarineSmall : FlxTypedGroup<LaserSubmarineSmall>
{
}
