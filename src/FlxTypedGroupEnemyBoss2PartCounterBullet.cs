/// <summary>
/// Typed pool of EnemyBoss2PartCounterBullet objects.
/// </summary>
public class FlxTypedGroupEnemyBoss2PartCounterBullet : FlxTypedGroup<EnemyBoss2PartCounterBullet>
{
}
