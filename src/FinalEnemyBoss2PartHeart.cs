/// <summary>
/// Final boss heart: the core of the shape; destroying it ends the shape.
/// </summary>
public class FinalEnemyBoss2PartHeart : FinalEnemyBoss2Part
{
	public static FlxTypedGroupFinalEnemyBoss2PartHeart group;

	public static void AddTo(FlxTypedGroup<Enemy> enemies)
	{
		group = FlxNew.Create<FlxTypedGroupFinalEnemyBoss2PartHeart>(false);
		group.Construct(0);
		enemiesGroup = enemies;
	}

	protected override void loadPart()
	{
		setPart(EnemyBoss2.PART_TYPE_HEART, Data.instance.SpriteEnemyFinalBoss2PartHeart, Data.instance.SpriteEnemyFinalBoss2PartHeartDamage);
	}
}
