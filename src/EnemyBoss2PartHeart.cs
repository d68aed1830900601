/// <summary>
/// Boss2 heart: the core of the shape; destroying it ends the shape.
/// </summary>
public class EnemyBoss2PartHeart : EnemyBoss2Part
{
	public static FlxTypedGroupEnemyBoss2PartHeart group;

	public static void AddTo(FlxTypedGroup<Enemy> enemies)
	{
		group = FlxNew.Create<FlxTypedGroupEnemyBoss2PartHeart>(false);
		group.Construct(0);
		enemiesGroup = enemies;
	}

	protected override void loadPart()
	{
		setPart(EnemyBoss2.PART_TYPE_HEART, Data.instance.SpriteEnemyBoss2PartHeart, Data.instance.SpriteEnemyBoss2PartHeartDamage);
	}
}
