/// <summary>
/// Typed pool of TankEdgeSpreadShoot objects.
/// </summary>
public class FlxTypedGroupTankEdgeSpreadShoot : FlxTypedGroup<TankEdgeSpreadShoot>
{
}
