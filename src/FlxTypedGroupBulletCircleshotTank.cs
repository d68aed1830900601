/// <summary>
/// Typed pool of BulletCircleshotTank objects.
/// </summary>
public class FlxTypedGroupBulletCircleshotTank : FlxTypedGroup<BulletCircleshotTank>
{
}
