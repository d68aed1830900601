/// <summary>
/// Typed pool of StarShipBullet objects.
/// </summary>
public class FlxTypedGroupStarShipBullet : FlxTypedGroup<StarShipBullet>
{
}
