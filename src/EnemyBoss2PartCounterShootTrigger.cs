/// <summary>
/// Boss2 cell that shoots back at the player when bullets hit it.
/// </summary>
public class EnemyBoss2PartCounterShootTrigger : EnemyBoss2Part
{
	public static FlxTypedGroupEnemyBoss2PartCounterShootTrigger group;

	public static void AddTo(FlxTypedGroup<Enemy> enemies)
	{
		group = FlxNew.Create<FlxTypedGroupEnemyBoss2PartCounterShootTrigger>(false);
		group.Construct(0);
		enemiesGroup = enemies;
	}

	protected override void loadPart()
	{
		setPart(EnemyBoss2.PART_TYPE_COUNTER_SHOOT_TRIGGER, Data.instance.SpriteBoss2PartNormal, Data.instance.SpriteBoss2Damaged);
	}
}
