/// <summary>
/// Typed pool of CameraEnemyBase objects.
/// </summary>
public class FlxTypedGroupCameraEnemyBase : FlxTypedGroup<CameraEnemyBase>
{
}
