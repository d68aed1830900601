/// <summary>
/// Typed pool of BulletSpreadShotTank objects.
/// </summary>
public class FlxTypedGroupBulletSpreadShotTank : FlxTypedGroup<BulletSpreadShotTank>
{
}
