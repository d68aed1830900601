/// <summary>
/// Boss2 plain body cell.
/// </summary>
public class EnemyBoss2PartNormal : EnemyBoss2Part
{
	/// <summary>
	/// Each AddTo call replaces this pool with a new group.
	/// </summary>
	public static FlxTypedGroupEnemyBoss2PartNormal group;

	public static void AddTo(FlxTypedGroup<Enemy> enemies)
	{
		group = FlxNew.Create<FlxTypedGroupEnemyBoss2PartNormal>(false);
		group.Construct(0);
		// Overwrites the static group that all part types share.
		enemiesGroup = enemies;
	}

	protected override void loadPart()
	{
		setPart(EnemyBoss2.PART_TYPE_NORMAL, Data.instance.SpriteEnemyBoss2PartNormal, Data.instance.SpriteEnemyBoss2PartNormalDamage);
	}
}
