using UnityEngine;

/// <summary>
/// Base of the enemies that live in a water zone. Each spawn draws a zone index from
/// WaterZone.zonesIndexes, or takes specifiedWaterZone when it is not -1. A zone held by a living
/// enemy with hasPriorityInWaterZones is left to it. Without a zone the enemy does not come to life.
/// </summary>
public class EnemyOnWater : Enemy
{
	public int specifiedWaterZone = -1;

	protected WaterZone findWaterZone(int zoneIndex)
	{
		for (int i = 0; i < game.waterZones.members.Count; i++)
		{
			WaterZone wz = game.waterZones.members[i];
			if (wz != null && wz.exists && wz.zoneIndex == zoneIndex)
			{
				return wz;
			}
		}
		return null;
	}

	protected bool isWaterZoneFree(WaterZone wz)
	{
		Enemy holder = wz.enemy;
		return hasPriorityInWaterZones || holder == null || holder == this || !holder.exists || !holder.hasPriorityInWaterZones;
	}

	protected override void setSpawnPosition()
	{
		base.setSpawnPosition();

		waterZone = null;
		if (specifiedWaterZone != -1)
		{
			waterZone = findWaterZone(specifiedWaterZone);
		}
		else
		{
			// One draw per registered zone at most, so a level without free zones cannot loop.
			int tries = WaterZone.zonesIndexes.getMaxLength();
			for (int i = 0; i < tries && waterZone == null; i++)
			{
				WaterZone wz = findWaterZone(WaterZone.zonesIndexes.getRndElement(true, false));
				if (wz != null && isWaterZoneFree(wz))
				{
					waterZone = wz;
				}
			}
		}

		if (waterZone == null)
		{
			exists = alive = false;
			return;
		}
		waterZone.enemy = this;
	}
}
