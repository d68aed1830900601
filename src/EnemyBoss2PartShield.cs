/// <summary>
/// Boss2 shield cell: only propellers hurt it, and it stops bullets before the cells behind it.
/// </summary>
public class EnemyBoss2PartShield : EnemyBoss2Part
{
	public static FlxTypedGroupEnemyBoss2PartShield group;

	public static void AddTo(FlxTypedGroup<Enemy> enemies)
	{
		group = FlxNew.Create<FlxTypedGroupEnemyBoss2PartShield>(false);
		group.Construct(0);
		enemiesGroup = enemies;
	}

	protected override void loadPart()
	{
		setPart(EnemyBoss2.PART_TYPE_SHIELD, Data.instance.SpriteEnemyBoss2PartShield, Data.instance.SpriteEnemyBoss2PartShieldDamage);
	}
}
