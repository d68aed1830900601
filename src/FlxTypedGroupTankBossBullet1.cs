/// <summary>
/// Typed pool of TankBossBullet1 objects.
/// </summary>
public class FlxTypedGroupTankBossBullet1 : FlxTypedGroup<TankBossBullet1>
{
}
