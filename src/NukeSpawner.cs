/*
 * Periodically spawns auto nuke targets. Each update counts a timer down unless paused; when it
 * drops below zero, the next interval is drawn and a target is recycled from the game's pool. The
 * public flags are copied onto each target, and the gas flags also choose its graphic. Since the
 * timer starts at 0, the first target appears on the first unpaused update.
 */
using UnityEngine;
using System.Runtime;
using System.Collections.Generic;

public class NukeSpawner : FlxBasic
{
	public bool pauseSpawningFlag;
	
	public int spawnAmount = -1;
	protected float nukeTimer;
	public float nukeSpawnSpeed = 3.5f;
	
	static protected ChanceStruct< float > nukeTimes;
	
	public bool spawnBullets;
	public bool spawnNukes;
	public bool spawnAmmo;
	public bool spawnGasBullets;
	public bool spawnGasShields;
	public bool spawnAllias;
	public bool spawnSmoke;
	public bool spawnFire;
	public float bulletSpeed = 30; 
	public bool adjustNukeTime = true;
	
	static NukeSpawner()
	{
		nukeTimes = new ChanceStruct<float>(new List<float>{0.4f, 0.55f, 0.75f, 1f }, true);
	}
	public NukeSpawner()
	{
		
	}
	
	public NukeSpawner Construct()
	{
		base.Construct();
		return this;
	}
	
	protected void setNukeTimer()
	{
		// For example, 3.5 times 0.55 gives 1.925. With three or more living nuke targets this is
		// stretched by 1.5 to about 2.89, and with one or fewer it is left as is.
		nukeTimer = nukeSpawnSpeed* nukeTimes.getRndElement(true);
		
		if (adjustNukeTime)
		{
			nukeTimer = scaleclamp(game.nukeTargets.countLiving(), 1, 3, nukeTimer, 1.5f*nukeTimer);
		}
		else
		{
			nukeTimer = nukeSpawnSpeed;
		}
	}
	
	protected void spawnNuke()
	{
		AutoNukeTarget nuckeTarget = game.autoNukeTargets.recycleFromThis() as AutoNukeTarget;

		if (!nuckeTarget._constructed)
		{
			nuckeTarget.Construct();
		}

		nuckeTarget.spawnSmoke = spawnSmoke;

		// Only true flags are written, so a false flag leaves the target's own value in place.
		if (spawnAllias) { nuckeTarget.autonukeTargetSpawnsAllias = spawnAllias; }
		if (spawnNukes) { nuckeTarget.spawnNukes = spawnNukes; }
		if (spawnAmmo) { nuckeTarget.spawnAmmo = spawnAmmo; }
		if (spawnBullets) { nuckeTarget.autonukeTargetSpawnsBullets = spawnBullets; }
		if (spawnGasShields) { nuckeTarget.autonukeTargetSpawnsShields = spawnGasShields; }
		if (spawnFire) { nuckeTarget.autonukeTargetSpawnsFire = spawnFire; }
		// Gas bullets take graphic priority over gas shields, and both take priority over the
		// plain target.
		if (spawnGasBullets) { nuckeTarget.autoGasBulletsSpawns = spawnGasBullets; nuckeTarget.loadGraphic(Data.instance.SpriteEnemyNukeTargetGasPoison); }
		else if (spawnGasShields) { nuckeTarget.loadGraphic(Data.instance.SpriteEnemyNukeTargetGasShield); }
		else
		{
			nuckeTarget.loadGraphic(Data.instance.SpriteNukeTarget);
		}
		
		nuckeTarget.reset();
		
		// The spawn settings are written again after reset, so they hold whatever reset does to
		// them.
		nuckeTarget.spawnAmount = spawnAmount;

		nuckeTarget.spawnSmoke = spawnSmoke;

		if (spawnAllias) { nuckeTarget.autonukeTargetSpawnsAllias = spawnAllias; }
		if (spawnNukes) { nuckeTarget.spawnNukes = spawnNukes; }
		if (spawnAmmo) { nuckeTarget.spawnAmmo = spawnAmmo; }
		if (spawnBullets) { nuckeTarget.autonukeTargetSpawnsBullets = spawnBullets; }
		if (spawnGasShields) { nuckeTarget.autonukeTargetSpawnsShields = spawnGasShields; }
		if (spawnFire) { nuckeTarget.autonukeTargetSpawnsFire = spawnFire; }
		if (spawnGasBullets) { nuckeTarget.autoGasBulletsSpawns = spawnGasBullets; }

		nuckeTarget.bulletSpeed = bulletSpeed;
    }
	
	override public void update()
	{
		base.update();

		if (!pauseSpawningFlag)
		{
			nukeTimer -= timeElapsed;
		}
		if (nukeTimer < 0)
		{
			setNukeTimer();
			spawnNuke();
			
		}
	}

}
