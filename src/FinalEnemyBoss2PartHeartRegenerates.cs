/// <summary>
/// Final boss heart that heals itself and has its boss rebuild lost parts.
/// </summary>
public class FinalEnemyBoss2PartHeartRegenerates : FinalEnemyBoss2Part
{
	public static FlxTypedGroupFinalEnemyBoss2PartHeartRegenerates group;

	public static void AddTo(FlxTypedGroup<Enemy> enemies)
	{
		group = FlxNew.Create<FlxTypedGroupFinalEnemyBoss2PartHeartRegenerates>(false);
		group.Construct(0);
		enemiesGroup = enemies;
	}

	protected override void loadPart()
	{
		setPart(EnemyBoss2.PART_TYPE_HEART_REGENERATES, Data.instance.SpriteEnemyBoss2HeartRegenerative, Data.instance.SpriteEnemyBoss2HeartRegenerativeDamaged);
		loadShadowSprite(Data.instance.SpriteEnemyBoss2HeartRegenerativeShadow);
	}
}
