/// <summary>
/// Typed pool of EnemyHitBullet objects.
/// </summary>
public class FlxTypedGroupEnemyHitBullet : FlxTypedGroup<EnemyHitBullet>
{
}
