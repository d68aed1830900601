/// <summary>
/// Typed pool of CameraEnemyTeleportsOnProximity objects, the ones the game calls CameraTeleportOnProximity.
/// </summary>
public class FlxTypedGroupCameraTeleportOnProximity : FlxTypedGroup<CameraEnemyTeleportsOnProximity>
{
}
