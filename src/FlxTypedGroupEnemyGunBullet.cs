/// <summary>
/// Typed pool of EnemyGunBullet objects.
/// </summary>
public class FlxTypedGroupEnemyGunBullet : FlxTypedGroup<EnemyGunBullet>
{
}
