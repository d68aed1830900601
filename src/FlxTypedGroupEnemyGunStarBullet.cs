/// <summary>
/// Typed pool of EnemyGunStarBullet objects.
/// </summary>
public class FlxTypedGroupEnemyGunStarBullet : FlxTypedGroup<EnemyGunStarBullet>
{
}
