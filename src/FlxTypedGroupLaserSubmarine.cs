/// <summary>
/// Typed pool of LaserSubmarine objects.
/// </summary>
public class FlxTypedGroupLaserSubmarine : FlxTypedGroup<LaserSubmarine>
{
}
