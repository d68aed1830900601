/// <summary>
/// Final boss cell that releases poison gas when destroyed.
/// </summary>
public class FinalEnemyBoss2PartCounterPoison : FinalEnemyBoss2Part
{
	/// <summary>
	/// FinalEnemyBoss2.recyclePart draws PART_TYPE_COUNTER_POISON cells from this pool, so AddTo
	/// must set it before the boss builds a shape.
	/// </summary>
	public static FlxTypedGroupFinalEnemyBoss2PartCounterPoison group;

	public static void AddTo(FlxTypedGroup<Enemy> enemies)
	{
		group = FlxNew.Create<FlxTypedGroupFinalEnemyBoss2PartCounterPoison>(false);
		group.Construct(0);
		enemiesGroup = enemies;
	}

	protected override void loadPart()
	{
		// This tag matches the one FinalEnemyBoss2.recyclePart maps to this pool.
		setPart(EnemyBoss2.PART_TYPE_COUNTER_POISON, Data.instance.SpriteEnemyFinalBoss2PartCounterPoison, Data.instance.SpriteEnemyFinalBoss2PartCounterPoisonDamage);
	}
}
