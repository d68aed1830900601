/// <summary>
/// Final boss cell that shoots at the player.
/// </summary>
public class FinalEnemyBoss2PartGun : FinalEnemyBoss2Part
{
	public static FlxTypedGroupFinalEnemyBoss2PartGun group;

	public static void AddTo(FlxTypedGroup<Enemy> enemies)
	{
		group = FlxNew.Create<FlxTypedGroupFinalEnemyBoss2PartGun>(false);
		group.Construct(0);
		enemiesGroup = enemies;
	}

	protected override void loadPart()
	{
		setPart(EnemyBoss2.PART_TYPE_GUN, Data.instance.SpriteEnemyBoss2PartGun, Data.instance.SpriteEnemyBoss2PartGunDamaged);
	}
}
