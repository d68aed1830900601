/// <summary>
/// Typed pool of AutoCannonBullet objects.
/// </summary>
public class FlxTypedGroupAutoCannonBullet : FlxTypedGroup<AutoCannonBullet>
{
}
