/// <summary>
/// Final boss shield cell: only propellers hurt it, and it stops bullets before the cells behind it.
/// </summary>
public class FinalEnemyBoss2PartShield : FinalEnemyBoss2Part
{
	public static FlxTypedGroupFinalEnemyBoss2PartShield group;

	public static void AddTo(FlxTypedGroup<Enemy> enemies)
	{
		group = FlxNew.Create<FlxTypedGroupFinalEnemyBoss2PartShield>(false);
		group.Construct(0);
		enemiesGroup = enemies;
	}

	protected override void loadPart()
	{
		setPart(EnemyBoss2.PART_TYPE_SHIELD, Data.instance.SpriteEnemyFinalBoss2PartShield, Data.instance.SpriteEnemyFinalBoss2PartShieldDamage);
	}
}
