/// <summary>
/// Boss2 heart that heals itself and has its boss rebuild lost parts.
/// </summary>
public class EnemyBoss2PartHeartRegenerates : EnemyBoss2Part
{
	public static FlxTypedGroupEnemyBoss2PartHeartRegenerates group;

	public static void AddTo(FlxTypedGroup<Enemy> enemies)
	{
		group = FlxNew.Create<FlxTypedGroupEnemyBoss2PartHeartRegenerates>(false);
		group.Construct(0);
		enemiesGroup = enemies;
	}

	protected override void loadPart()
	{
		setPart(EnemyBoss2.PART_TYPE_HEART_REGENERATES, Data.instance.SpriteEnemyBoss2HeartRegenerative, Data.instance.SpriteEnemyBoss2HeartRegenerativeDamaged);
		loadShadowSprite(Data.instance.SpriteEnemyBoss2HeartRegenerativeShadow);
	}
}
