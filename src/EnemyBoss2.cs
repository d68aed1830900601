/// <summary>
/// The shape-built alien boss made of EnemyBoss2Part cells. Its subclasses (EnemyBoss2Ext and the
/// rest) bring their own shape lists; every instance joins game.enemyBoss2List, where Game pushes
/// overlapping formations apart.
/// </summary>
public class EnemyBoss2 : Boss2<EnemyBoss2Part>
{
	public static FlxTypedGroupEnemyBoss2 group;

	public static void CreateGroup()
	{
		group = FlxNew.Create<FlxTypedGroupEnemyBoss2>(false);
		group.Construct(0);
	}

	public override void reset()
	{
		base.reset();
		if (!game.enemyBoss2List.Contains(this))
		{
			game.enemyBoss2List.Add(this);
		}
	}

	protected override EnemyBoss2Part recyclePart(string type)
	{
		if (type == PART_TYPE_NORMAL)
		{
			return EnemyBoss2PartNormal.group.recycleFromThis(0);
		}
		if (type == PART_TYPE_HEART)
		{
			return EnemyBoss2PartHeart.group.recycleFromThis(0);
		}
		if (type == PART_TYPE_HEART_REGENERATES)
		{
			return EnemyBoss2PartHeartRegenerates.group.recycleFromThis(0);
		}
		if (type == PART_TYPE_GUN)
		{
			return EnemyBoss2PartGun.group.recycleFromThis(0);
		}
		if (type == PART_TYPE_SHIELD)
		{
			return EnemyBoss2PartShield.group.recycleFromThis(0);
		}
		if (type == PART_TYPE_COUNTER_BULLET)
		{
			return EnemyBoss2PartCounterBullet.group.recycleFromThis(0);
		}
		if (type == PART_TYPE_COUNTER_STAR)
		{
			return EnemyBoss2PartCounterStar.group.recycleFromThis(0);
		}
		if (type == PART_TYPE_COUNTER_POISON)
		{
			return EnemyBoss2PartCounterPoison.group.recycleFromThis(0);
		}
		if (type == PART_TYPE_COUNTER_SHOOT_TRIGGER)
		{
			return EnemyBoss2PartCounterShootTrigger.group.recycleFromThis(0);
		}
		return null;
	}
}
