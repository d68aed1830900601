/// <summary>
/// Typed pool of CameraEnemyShooter objects, the ones the game calls CameraShooter.
/// </summary>
public class FlxTypedGroupCameraShooter : FlxTypedGroup<CameraEnemyShooter>
{
}
