/// <summary>
/// Typed pool of BigLaserSubmarine objects.
/// </summary>
public class FlxTypedGroupBigLaserSubmarine : FlxTypedGroup<BigLaserSubmarine>
{
}
