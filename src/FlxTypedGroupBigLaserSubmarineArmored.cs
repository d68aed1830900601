/// <summary>
/// Typed pool of BigLaserSubmarineArmored objects.
/// </summary>
public class FlxTypedGroupBigLaserSubmarineArmored : FlxTypedGroup<BigLaserSubmarineArmored>
{
}
