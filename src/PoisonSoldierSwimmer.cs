using UnityEngine;

/// <summary>
/// Swimmer that also throws poison gas while surfaced. The poison swimmers share one throwing
/// cycle, paced by the number of them above water.
/// </summary>
public class PoisonSoldierSwimmer : SoldierSwimmer
{
	protected static float gasTimer = 0;
	protected static int gasCount = 0;

	public void Construct()
	{
		base.Construct();
		loadGraphic(Data.instance.SpritePoisonSoldier);
		deathName = "POISON SWIMMER";
	}

	public override void update()
	{
		base.update();
		if (immortal)
		{
			return;
		}

		int subjects = game.poisonSwimmerSoldiersCount;
		gasTimer += level.soldiersShootSpeedMulti * timeElapsed / subjects;
		if (gasTimer > 3)
		{
			gasTimer = 0;
			gasCount = subjects;
		}

		if (gasCount > 0 && onScreen(null, 10) && player.CheckCanIShootAtPlayer(this, 150))
		{
			gasCount--;
			GasPoison gas = game.poisonGases.recycleFromThis(0);
			if (!gas._constructed)
			{
				gas.Construct();
			}
			gas.reset();
			gas._x = _x;
			gas._y = _y;
			gas.setVelocity(80, angleTowardsPlayer() + randomRange(15, -15));
		}
	}
}
