using UnityEngine;

/// <summary>
/// Soldier that throws poison gas instead of shooting. All poison soldiers share one throwing
/// cycle: every 2.5 s each of them gets one throw, taken once it has a clear line to the player.
/// </summary>
public class PoisonSoldier : Soldier
{
	protected static float gasTimer = 0;
	protected static int gasCount = 0;

	public void Construct()
	{
		base.Construct();
		loadGraphic(Data.instance.SpritePoisonSoldier);
		loadShadowSprite(Data.instance.SpriteSoldier1Shadow);
		deathName = "POISON SOLDIER";
	}

	public override void reset()
	{
		base.reset();
		canShoot = false;
	}

	public override void update()
	{
		base.update();

		// Each soldier adds its share, so the cycle runs at the same pace whatever their number.
		int subjects = game.poisonSoldiersCount;
		gasTimer += level.soldiersShootSpeedMulti * timeElapsed / subjects;
		if (gasTimer > 2.5f)
		{
			gasTimer = 0;
			gasCount = subjects;
		}

		if (gasCount > 0 && onScreen(null, 10) && player.CheckCanIShootAtPlayer(this, 150))
		{
			gasCount--;
			throwGas();
		}
	}

	protected void throwGas()
	{
		GasPoison gas = game.poisonGases.recycleFromThis(0);
		if (!gas._constructed)
		{
			gas.Construct();
		}
		gas.reset();
		gas._x = _x;
		gas._y = _y;
		gas.setVelocity(90, angleTowardsPlayer() + randomRange(15, -15));
	}
}
