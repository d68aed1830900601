using UnityEngine;

/// <summary>
/// Nuke target that a NukeSpawner drops on its own. It lands on a free spot, or on an ally when the
/// level aims nuke targets at allies, and when its fuse runs out it releases its payload: bullets,
/// ammo, gas, shield gas, smoke, fire, allies, or a nuke when nothing else is set. reset takes the
/// defaults from the level, so a spawner sets its own flags after reset.
/// </summary>
public class AutoNukeTarget : NukeTarget
{
	public bool spawnSmoke;
	public bool spawnNukes;
	public bool spawnAmmo;
	public bool autonukeTargetSpawnsAllias;
	public bool autonukeTargetSpawnsBullets;
	public bool autonukeTargetSpawnsShields;
	public bool autonukeTargetSpawnsFire;
	public bool autoGasBulletsSpawns;
	/// <summary>
	/// How many objects the payload releases; -1 keeps each payload's own count.
	/// </summary>
	public int spawnAmount = -1;
	public float bulletSpeed = 30;

	public override void reset()
	{
		base.reset();

		spawnSmoke = false;
		spawnNukes = false;
		spawnAmmo = false;
		autonukeTargetSpawnsAllias = false;
		autonukeTargetSpawnsBullets = level.autonukeTargetSpawnsBullets;
		autonukeTargetSpawnsShields = level.autonukeTargetSpawnsShields;
		autonukeTargetSpawnsFire = level.autonukeTargetSpawnsFire;
		autoGasBulletsSpawns = level.autonukeTargetSpawnsGasBullets;
		spawnAmount = -1;
		bulletSpeed = 30;

		setTargetPosition();
	}

	protected void setTargetPosition()
	{
		if (level.nukeTargetAimsAllias)
		{
			Ally target = null;
			int counter = 0;
			for (int i = 0; i < game.allias.Count; i++)
			{
				Ally a = game.allias[i];
				// Picks one of the living allies at random, each with equal chance.
				if (a != null && a.exists && UMath.random() * (++counter) < 1)
				{
					target = a;
				}
			}
			if (target != null)
			{
				_x = target._x;
				_y = target._y;
				return;
			}
		}
		float border = 70;
		_x = randomRange(border, gameSize.x - border);
		_y = randomRange(border, gameSize.y - border);
	}

	protected int amount(int defaultAmount)
	{
		return spawnAmount > 0 ? spawnAmount : defaultAmount;
	}

	protected override void fire()
	{
		bool released = false;

		if (autonukeTargetSpawnsBullets)
		{
			released = true;
			SFX.SpawnTargetFiredSpawnsBullets();
			int n = amount(12);
			float start = UMath.random() * 360;
			for (int i = 0; i < n; i++)
			{
				SoldierBullet bullet = game.soldierBullets.recycleFromThis(0);
				if (!bullet._constructed)
				{
					bullet.Construct();
				}
				bullet.reset();
				bullet._x = _x;
				bullet._y = _y;
				bullet.direction = start + i * 360f / n;
				bullet.setVelocity(bulletSpeed, bullet.direction);
				bullet.angle = bullet.direction;
			}
		}

		if (spawnAmmo)
		{
			released = true;
			SFX.SpawnTargetFiredSpawnsAmmo();
			int n = amount(3);
			for (int i = 0; i < n; i++)
			{
				Ammo ammo = game.ammoBoxes.recycleFromThis(0);
				if (!ammo._constructed)
				{
					ammo.Construct();
				}
				ammo.reset();
				ammo.setPositionOfAmmo(_x + lengthdir_x(14, i * 360f / n), _y + lengthdir_y(14, i * 360f / n));
			}
		}

		if (autoGasBulletsSpawns)
		{
			released = true;
			int n = amount(6);
			for (int i = 0; i < n; i++)
			{
				GasPoison gas = game.gasBullets.recycleFromThis(0);
				if (!gas._constructed)
				{
					gas.Construct();
				}
				releaseGas(gas, i, n);
			}
		}

		if (autonukeTargetSpawnsShields || spawnSmoke)
		{
			released = true;
			int n = autonukeTargetSpawnsShields ? amount(level.shieldsSpawnCount) : amount(3);
			for (int i = 0; i < n; i++)
			{
				GasBlack gas = game.shieldGases.recycleFromThis(0);
				if (!gas._constructed)
				{
					gas.Construct();
				}
				releaseGas(gas, i, n);
			}
		}

		if (autonukeTargetSpawnsFire)
		{
			released = true;
			SFX.FireGasContainerExplodingIntoFire();
			int n = amount(6);
			for (int i = 0; i < n; i++)
			{
				FireGas gas = game.fireGases.recycleFromThis(0);
				if (!gas._constructed)
				{
					gas.Construct();
				}
				releaseGas(gas, i, n);
			}
		}

		if (autonukeTargetSpawnsAllias)
		{
			released = true;
			int n = amount(3);
			for (int i = 0; i < n; i++)
			{
				Ally ally = game.basicAllias.recycleFromThis(0);
				if (!ally._constructed)
				{
					ally.Construct();
				}
				ally.reset();
				float a = i * 360f / n;
				ally._x = _x + lengthdir_x(12, a);
				ally._y = _y + lengthdir_y(12, a);
				ally.targetX = _x + lengthdir_x(40, a);
				ally.targetY = _y + lengthdir_y(40, a);
			}
		}

		if (released && (autoGasBulletsSpawns || autonukeTargetSpawnsShields || spawnSmoke))
		{
			SFX.GasSpawnedByAirDrop();
		}

		if (spawnNukes || !released)
		{
			base.fire();
		}
	}

	/// <summary>
	/// Gas clouds leave the target in a ring, 40 to 80 units a second.
	/// </summary>
	protected void releaseGas(Gas gas, int i, int n)
	{
		gas.reset();
		gas._x = _x;
		gas._y = _y;
		gas.setVelocity(40 + UMath.random() * 40, i * 360f / n + randomRange(10, -10));
	}
}
