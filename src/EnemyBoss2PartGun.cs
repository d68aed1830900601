/// <summary>
/// Boss2 cell that shoots at the player.
/// </summary>
public class EnemyBoss2PartGun : EnemyBoss2Part
{
	/// <summary>
	/// Null until AddTo runs, so AddTo must come before any recycle from this pool.
	/// </summary>
	public static FlxTypedGroupEnemyBoss2PartGun group;

	public static void AddTo(FlxTypedGroup<Enemy> enemies)
	{
		group = FlxNew.Create<FlxTypedGroupEnemyBoss2PartGun>(false);
		group.Construct(0);
		// Static and shared with the other part types, so the last AddTo call sets it.
		enemiesGroup = enemies;
	}

	protected override void loadPart()
	{
		setPart(EnemyBoss2.PART_TYPE_GUN, Data.instance.SpriteEnemyBoss2PartGun, Data.instance.SpriteEnemyBoss2PartGunDamaged);
	}
}
