/*
 * A simpler timed spawner of auto nuke targets. Each update counts the timer down, and below zero
 * it picks a random interval, then recycles and resets a target and sets its smoke flag.
 */
using UnityEngine;
using System.Runtime;
using System.Collections.Generic;

public class NukeSpawnerShields : FlxBasic
{
	protected float nukeTimer;
	public float nukeSpawnSpeed = 3.5f;
	
	static protected ChanceStruct< float > nukeTimes;
	
	public bool spawnSmoke;
	
	static NukeSpawnerShields()
	{
		nukeTimes = new ChanceStruct<float>(new List<float>{0.4f, 0.55f, 0.75f, 1f }, true);
	}
	public NukeSpawnerShields()
	{
		
	}
	
	public void Construct()
	{
		base.Construct();
	}
	
	protected void setNukeTimer()
	{
		nukeTimer = nukeSpawnSpeed* nukeTimes.getRndElement(true);
		// With one living target the interval is unchanged, and with three or more it is
		// multiplied by 1.5.
		nukeTimer = scaleclamp(game.nukeTargets.countLiving(), 1, 3, nukeTimer, 1.5f*nukeTimer);
	}
	
	protected void spawnNuke()
	{
		AutoNukeTarget nuckeTarget = game.autoNukeTargets.recycleFromThis() as AutoNukeTarget;

		if (!nuckeTarget._constructed)
		{
			nuckeTarget.Construct();
		}

		nuckeTarget.reset();

		nuckeTarget.spawnSmoke = spawnSmoke;

		
    }
	
	override public void update()
	{
		base.update();
		
		nukeTimer -= timeElapsed;
		
		if (nukeTimer < 0)
		{
			setNukeTimer();
			spawnNuke();
			
		}
	}

}
