/// <summary>
/// Typed pool of NukeTruckBullet objects.
/// </summary>
public class FlxTypedGroupNukeTruckBullet : FlxTypedGroup<NukeTruckBullet>
{
}
