/// <summary>
/// Final boss plain body cell.
/// </summary>
public class FinalEnemyBoss2PartNormal : FinalEnemyBoss2Part
{
	/// <summary>
	/// FinalEnemyBoss2.recyclePart takes PART_TYPE_NORMAL cells from here, and the field stays null
	/// until AddTo runs.
	/// </summary>
	public static FlxTypedGroupFinalEnemyBoss2PartNormal group;

	public static void AddTo(FlxTypedGroup<Enemy> enemies)
	{
		group = FlxNew.Create<FlxTypedGroupFinalEnemyBoss2PartNormal>(false);
		group.Construct(0);
		// This static field is shared by every part type, and each AddTo call overwrites it.
		enemiesGroup = enemies;
	}

	protected override void loadPart()
	{
		setPart(EnemyBoss2.PART_TYPE_NORMAL, Data.instance.SpriteEnemyFinalBoss2PartNormal, Data.instance.SpriteEnemyFinalBoss2PartNormalDamage);
	}
}
