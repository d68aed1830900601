/// <summary>
/// Boss2 cell that bursts into a ring of bullets when destroyed.
/// </summary>
public class EnemyBoss2PartCounterBullet : EnemyBoss2Part
{
	public static FlxTypedGroupEnemyBoss2PartCounterBullet group;

	public static void AddTo(FlxTypedGroup<Enemy> enemies)
	{
		group = FlxNew.Create<FlxTypedGroupEnemyBoss2PartCounterBullet>(false);
		group.Construct(0);
		enemiesGroup = enemies;
	}

	protected override void loadPart()
	{
		setPart(EnemyBoss2.PART_TYPE_COUNTER_BULLET, Data.instance.SpriteEnemyBoss2PartCounterBullet, Data.instance.SpriteEnemyBoss2PartCounterBulletDamage);
	}
}
