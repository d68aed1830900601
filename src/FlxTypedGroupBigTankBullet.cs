/// <summary>
/// Typed pool of BigTankBullet objects.
/// </summary>
public class FlxTypedGroupBigTankBullet : FlxTypedGroup<BigTankBullet>
{
}
