using UnityEngine;

/// <summary>
/// Swimmer in starship gear; it fires from the shared soldier bullet pool, like the armored swimmer.
/// </summary>
public class SwimmerSoldierStarship : SoldierSwimmer
{
	public void Construct()
	{
		base.Construct();
		loadGraphic(Data.instance.SpriteSoldierStarship);
		deathName = "STAR SWIMMER";
	}

	protected override SoldierBullet spawnBullet()
	{
		SoldierBullet bullet = game.soldierBullets.recycleFromThis(0);
		if (!bullet._constructed)
		{
			bullet.Construct();
		}
		return bullet;
	}
}
