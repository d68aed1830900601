/// <summary>
/// Final boss cell that bursts into a ring of star bullets when destroyed.
/// </summary>
public class FinalEnemyBoss2PartCounterStar : FinalEnemyBoss2Part
{
	public static FlxTypedGroupFinalEnemyBoss2PartCounterStar group;

	public static void AddTo(FlxTypedGroup<Enemy> enemies)
	{
		group = FlxNew.Create<FlxTypedGroupFinalEnemyBoss2PartCounterStar>(false);
		group.Construct(0);
		enemiesGroup = enemies;
	}

	protected override void loadPart()
	{
		setPart(EnemyBoss2.PART_TYPE_COUNTER_STAR, Data.instance.SpriteEnemyBoss2PartCounterStar, Data.instance.SpriteEnemyBoss2PartCounterStarDamage);
	}
}
