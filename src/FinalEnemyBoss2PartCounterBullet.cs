/// <summary>
/// Final boss cell that bursts into a ring of bullets when destroyed.
/// </summary>
public class FinalEnemyBoss2PartCounterBullet : FinalEnemyBoss2Part
{
	public static FlxTypedGroupFinalEnemyBoss2PartCounterBullet group;

	public static void AddTo(FlxTypedGroup<Enemy> enemies)
	{
		group = FlxNew.Create<FlxTypedGroupFinalEnemyBoss2PartCounterBullet>(false);
		group.Construct(0);
		enemiesGroup = enemies;
	}

	protected override void loadPart()
	{
		setPart(EnemyBoss2.PART_TYPE_COUNTER_BULLET, Data.instance.SpriteEnemyFinalBoss2PartCounterBullet, Data.instance.SpriteEnemyFinalBoss2PartCounterBulletDamage);
	}
}
