/// <summary>
/// Boss2 cell that releases poison gas when destroyed.
/// </summary>
public class EnemyBoss2PartCounterPoison : EnemyBoss2Part
{
	/// <summary>
	/// Pool of these cells; it stays null until AddTo runs, so AddTo must come before anything
	/// recycles from it.
	/// </summary>
	public static FlxTypedGroupEnemyBoss2PartCounterPoison group;

	public static void AddTo(FlxTypedGroup<Enemy> enemies)
	{
		group = FlxNew.Create<FlxTypedGroupEnemyBoss2PartCounterPoison>(false);
		group.Construct(0);
		// This static field is shared by every part type, so each AddTo call overwrites it and the
		// last call's group stays.
		enemiesGroup = enemies;
	}

	protected override void loadPart()
	{
		setPart(EnemyBoss2.PART_TYPE_COUNTER_POISON, Data.instance.SpriteEnemyBoss2PartCounterPoison, Data.instance.SpriteEnemyBoss2PartCounterPoisonDamage);
	}
}
