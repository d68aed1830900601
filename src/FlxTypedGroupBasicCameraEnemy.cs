/// <summary>
/// Typed pool of BasicCameraEnemy objects.
/// </summary>
public class FlxTypedGroupBasicCameraEnemy : FlxTypedGroup<BasicCameraEnemy>
{
}
