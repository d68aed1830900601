/// <summary>
/// The final boss of the snow zone: a Boss2 made of FinalEnemyBoss2Part cells that runs the full
/// seven-shape formation. The level that spawns it marks it realBoss and points levelBoss2 at itself,
/// so its destruction drives the level's boss goal; its death completes that goal.
/// </summary>
public class FinalEnemyBoss2 : Boss2<FinalEnemyBoss2Part>
{
	public static FlxTypedGroupFinalEnemyBoss2 group;

	public override void reset()
	{
		base.reset();
		if (!game.finalEnemyBoss2List.Contains(this))
		{
			game.finalEnemyBoss2List.Add(this);
		}
	}

	protected override FinalEnemyBoss2Part recyclePart(string type)
	{
		if (type == PART_TYPE_NORMAL)
		{
			return FinalEnemyBoss2PartNormal.group.recycleFromThis(0);
		}
		if (type == PART_TYPE_HEART)
		{
			return FinalEnemyBoss2PartHeart.group.recycleFromThis(0);
		}
		if (type == PART_TYPE_HEART_REGENERATES)
		{
			return FinalEnemyBoss2PartHeartRegenerates.group.recycleFromThis(0);
		}
		if (type == PART_TYPE_GUN)
		{
			return FinalEnemyBoss2PartGun.group.recycleFromThis(0);
		}
		if (type == PART_TYPE_SHIELD)
		{
			return FinalEnemyBoss2PartShield.group.recycleFromThis(0);
		}
		if (type == PART_TYPE_COUNTER_BULLET)
		{
			return FinalEnemyBoss2PartCounterBullet.group.recycleFromThis(0);
		}
		if (type == PART_TYPE_COUNTER_STAR)
		{
			return FinalEnemyBoss2PartCounterStar.group.recycleFromThis(0);
		}
		if (type == PART_TYPE_COUNTER_POISON)
		{
			return FinalEnemyBoss2PartCounterPoison.group.recycleFromThis(0);
		}
		if (type == PART_TYPE_COUNTER_SHOOT_TRIGGER)
		{
			return FinalEnemyBoss2PartCounterShootTrigger.group.recycleFromThis(0);
		}
		return null;
	}
}
