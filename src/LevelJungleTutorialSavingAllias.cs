/*
 * Runs a staged tutorial about rescuing allies, on a level with two water pools at the top and
 * bottom. Construct sets the level data, pools, waves and the starting goal, then starts the
 * level. SetState moves between stages: each stage sets a new rescue target and suffix, and the
 * first two stages also swap the ally spawner or clear enemies. Any stage past 2 finishes the
 * tutorial. update then drives each stage's own spawning. Stage 0 places a fixed arc of allies and
 * then feeds swimmers in from below at a rate set by the player's position and the ally count.
 * Stage 2 cycles through the four screen edges, filling each with allies and sending a nuke tank
 * along it, with every third tank hurt on spawn.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class LevelJungleTutorialSavingAllias : Tutorial
{
	AllyEdgeSpawner allyEdgeSpawner;
	bool spawnedAllias;
	/// <summary>
	/// Starting at 2 makes the very first tank spawned count as a hurt one.
	/// </summary>
	int chargingTruckCounter = 2;
	float spawnNukeTanksTimer;
	/// <summary>
	/// Selects which screen edge the next stage-2 batch uses: 0 left, 1 right, 2 top, 3 bottom.
	/// </summary>
	int subState;
	/// <summary>
	/// Accumulates time scaled by the current swimmer spawn rate in stage 0.
	/// </summary>
	float spawnAllyTimer;

	public LevelJungleTutorialSavingAllias(){}
	public override void Construct ()
	{
		base.Construct();
		isShortLevel = true;
		laserSubmarineHealthMulti = 3.0f;
		nukeTankHealthMulti = 0.15f;
		Level.tutorialIndex = 2;
		Level.nextLevelClass = typeof(LevelJungleSavingAlliasOnNukeTrucksBridge);
		Level.index = 3;
		addBackground(Data.instance.SpriteLevelBackgroundNew1, Data.instance.SpriteLevelBackgroundWaterTemplate, 1f, 1f, false);
		// The second pool mirrors the first: its top sits at height − 192, leaving the same
		// 64-pixel gap from the bottom edge.
		addWaterZone(96f, 64f, 384, 128, false, false, 0f, true);
		addWaterZone(96f, FlxG.height - 64f - 128f, 384, 128, false, false, 0f, true);
		setWeather();
		setGoal(Level.GOAL_SAVE_PUSSIES, 20, true, string.Empty);
		addWave(3f, 1f, 1f, 1.6f, 1, 0, 1f);
		addWave(5f, 2f, 0.6f, 0.9f, 1, 0, 1f);
		addWave(3f, 3f, 1.5f, -1f, 1, 0, 1f);
		addWave(6f, 2f, 0.7f, 1f, 1, 0, 1f);
		addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
		addWave(7f, 2f, 0.9f, 1.2f, 1, 0, 1f);
		addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
		totalStates = 1;
		startLevel();
		return;
	}	


	protected override void SetState(int tutorialState)
	{
		// Reset on every state change, so the first stage-2 batch appears 0.15 s after entering
		// that stage.
		spawnNukeTanksTimer = 0.15f;
		base.SetState(tutorialState);
		if(tutorialState == 0)
		{
			setGoal(Level.GOAL_SAVE_PUSSIES, 300, true, string.Empty);
			addAtEndOfGoalText = " #1";
		}
		else if(tutorialState == 1)
		{
			// Stage 1 zeroes the rescue count and rebuilds the ally spawner so that it spawns
			// swimmers inside the water zones toward the middle, then adds a single laser
			// submarine set.
			catsSaved = 0;
			setGoal(Level.GOAL_SAVE_PUSSIES, 240, true, string.Empty);
			addAtEndOfGoalText = " #2";
			game.backgroundLayer.remove(allyEdgeSpawner, false);
			allyEdgeSpawner = null;
			allyEdgeSpawner = FlxNew.Create<AllyEdgeSpawner>(false);
			allyEdgeSpawner.Construct();
			allyEdgeSpawner.isMiddleTarget = true;
			allyEdgeSpawner.spawnSwimmers = true;
			game.backgroundLayer.add(allyEdgeSpawner);
			allyEdgeSpawner.spawnNumberAdd = 28;
			allyEdgeSpawner.spawnSpeedMulti = 12f;
			allyEdgeSpawner.spawnInWaterZones = true;
			allyEdgeSpawner.speedMulti = 0.4f;
			List<object> enemies = new List<object>();
			enemies.Add(typeof(LaserSubmarine));
			addEnemySet(enemies);
		}
		else if(tutorialState == 2)
		{
			// Stage 2 drops the spawner and kills every enemy, so only the edge batches in update
			// supply allies.
			if(allyEdgeSpawner != null)
			{
				game.backgroundLayer.remove(allyEdgeSpawner, false);
				allyEdgeSpawner = null;
			}
			game.enemies.killAllMembers();
			catsSaved = 0;
			setGoal(Level.GOAL_SAVE_PUSSIES, 320f, true, string.Empty);
			addAtEndOfGoalText = " #3";
		}
		else
		{
			// Past the last stage the nuke spawner references are cleared before the tutorial
			// reports completion.
			nukeSpawner = nukeSpawner2 = null;
			onAllTasksFinished();
		}
	}

	void onNukeTankSpawned(NukeTank tank)
	{
		// Trace from the initial 2: the first call gives 3, which resets to 0 and hurts that tank.
		// The second and third calls give 1 and 2, and the fourth gives 3 again. So tanks 1, 4, 7
		// … each take damage equal to their full starting health.
		chargingTruckCounter++;
		if(chargingTruckCounter > 2)
		{
			chargingTruckCounter = 0;
			tank.hurt(tank.startHealth);
		}
	}

	List<FlxMover> list1 = new List<FlxMover>{null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover,null as FlxMover};

	public override void update()
	{
		// Returning here also skips base.update, so nothing in the level advances while spawning
		// is disabled.
		if(!level.isSpawningEnabled)
		{
			return;
		}
		base.update();

		// Runs once, on the first active frame of stage 0: 110 allies placed on a radius-180 arc
		// around FlxG.center.
		if(!spawnedAllias && tutorialState == 0)
		{
			spawnedAllias = true;
			for(int j = 0, t = 110; j < t; j++)
			{

				Ally u = game.basicAllias.recycleFromThis(0);
				if(!u._constructed)
				{
					u.Construct();
				}
				u.reset();
				// The angle step is 0.5 × 360/110 ≈ 1.64°, so j = 109 lands at about 178.4°: the
				// allies cover a half circle, not a full one.
				u._x = FlxG.center + lengthdir_x(180f, 0.5f * j * (360f / t));
				u._y = FlxG.center + lengthdir_y(180f, 0.5f * j * (360f / t));
				// The target is the spawn point itself, so with following off each ally stays put,
				// protected for its first 0.7 s.
				u.immortalTimer = 0.7f;
				u.immortal = true;
				u.followsPlayer = false;
				u.followsTarget = false;
				u.targetX = u._x;
				u.targetY = u._y;
			}
		}
		showTutorialMessageTimer += timeElapsed;
		// The stage's hint text is shown once, after 0.2 s of accumulated time.
		if(showTutorialMessageTimer > 0.2f && !shownTutorial)
		{
			shownTutorial = true;
			if(tutorialState == 0)
			{
				game.menu.addTutorialMessage(TXT.Get(TXT.TUTORIAL_TEXT_SAVE_ALLIES_1));
			}
			if(tutorialState == 1)
			{
				game.menu.addTutorialMessage(TXT.Get(TXT.TUTORIAL_TEXT_SAVE_ALLIES_2));
			}
			if(tutorialState == 2)
			{
				game.menu.addTutorialMessage(TXT.Get(TXT.TUTORIAL_TEXT_SAVE_ALLIES_3));
			}
		}
		// Swimmer feeding starts once goal progress passes 0.08. The rate is doubled while the
		// player is within 20 pixels of the bottom, normal while fewer than 20 allies live, and
		// 0.45× below 34% progress; otherwise the timer does not grow at all.
		if(tutorialState == 0 && level.getGoalProgress() > 0.08f)
		{
			int i = game.basicAllias.countLiving();
			if(player._y > FlxG.height - 20f)
			{
				spawnAllyTimer += 2f * timeElapsed;
			}
			else
			if(i < 20)
			{
				spawnAllyTimer += 1f * timeElapsed;
			}
			else
			if(getGoalProgress() < 0.34f)
			{
				spawnAllyTimer += 0.45f  * timeElapsed;
			}
			// Only one 0.02 s step is consumed per frame, so at most two swimmers appear per frame
			// even if the timer is far ahead.
			if(spawnAllyTimer > 0.02f)
			{
				spawnAllyTimer -= 0.02f;
				for(int j = 0; j < 2; j++)
				{
					Ally u = game.basicAllias.recycleFromThis(0);
					if(!u._constructed)
					{
						u.Construct();
					}
					u.reset();
					u.isSwimmer = true;
					// Each swimmer starts just below the bottom edge and swims to a point 30–60
					// pixels above it; its x is drawn between 10% and 90% of FlxG.height.
					u._x = randomRange(FlxG.height * 0.1f, FlxG.height * 0.9f);
					u._y = FlxG.height + u.height;
					u.targetX = u._x;
					u.targetY = FlxG.height - 30f - randomRange(0f, 30f);
					u.haveSwimoutTarget = true;
				}
			}
		}
		else
		if(tutorialState == 2)
		{
			// The countdown runs 1.5× faster once progress passes 0.75, and while it is positive
			// the whole update ends here.
			spawnNukeTanksTimer -= timeElapsed;
			if(getGoalProgress() > 0.75f)
			{
				spawnNukeTanksTimer -= 0.5f * timeElapsed;
			}
			if(spawnNukeTanksTimer > 0f)
			{
				return;
			}
			// The next delay is recomputed from goal progress through scaleclamp at every batch.
			spawnNukeTanksTimer = scaleclamp(getGoalProgress(), 0.5f, 1f, 2f, 1f);
			// n is the base inward distance and p the spacing between the three ally columns,
			// giving targets 80, 100 and 120 pixels in from the edge; p × 3 × 0.5 = 30 is the
			// tank's offset from the edge.
			int n = 80;
			int p = 20;
			if(subState == 0)
			{
				// Edge points 4 through Count − 9 are used; each gets 3 columns × 2 allies, so 6
				// allies per point.
				for(int t = 4; t < Data.leftEdgeCoordinates.Count -8; t++)
				{
					for(int j = 0; j < 3; j++)
					{
						for(int r = 0; r < 2; r++)
						{
							Ally u = game.basicAllias.recycleFromThis(0);
							if(!u._constructed)
							{
								u.Construct();
							}
							u.reset();
							u._x = Data.leftEdgeCoordinates[t].x + 0f * randomRange(10f, -10f);
							u._y = Data.leftEdgeCoordinates[t].y + 0f * randomRange(10f, -10f);
							u.targetX = u._x + n + p * j;
							u.targetY = u._y;
						}
					}
				}
				// This tank starts above the top of the screen at x 30 and is sent at angle 90, on
				// the lane between the left edge and the ally columns.
				NukeTank tank = level.spawnEnemy(typeof(NukeTank), false) as NukeTank;
				tank._x = p*3*0.5f;
				tank.y = -tank.height;
				tank.setVelocity(tank.speed, 90f);
				tank.angle = tank.getDirection();
				onNukeTankSpawned(tank);
			}
			else
			if(subState == 1)
			{
				// Mirror of the left edge: allies move leftward from the right edge, and the tank
				// starts at y = FlxG.height with angle 270.
				for(int t = 4; t < Data.rightEdgeCoordinates.Count -8; t++)
				{
					for(int j = 0; j < 3; j++)
					{
						for(int r = 0; r < 2; r++)
						{
							Ally u = game.basicAllias.recycleFromThis(0);
							if(!u._constructed)
							{
								u.Construct();
							}
							u.reset();
							u._x = Data.rightEdgeCoordinates[t].x + 0f * randomRange(10f, -10f);
							u._y = Data.rightEdgeCoordinates[t].y + 0f * randomRange(10f, -10f);
							u.targetX = u._x - n - p * j;
							u.targetY = u._y;
						}
					}
				}
				NukeTank tank = level.spawnEnemy(typeof(NukeTank), false) as NukeTank;
				tank._x = FlxG.height-p*3*0.5f;
				tank.y = FlxG.height;
				tank.setVelocity(tank.speed, 270f);
				tank.angle = tank.getDirection();
				onNukeTankSpawned(tank);
			}
			else
			if(subState == 2)
			{
				// Top edge: allies move down by 80–120 pixels, and the tank starts left of the
				// screen at y 30 with angle 0.
				for(int t = 4; t < Data.topEdgeCoordinates.Count -8; t++)
				{
					for(int j = 0; j < 3; j++)
					{
						for(int r = 0; r < 2; r++)
						{
							Ally u = game.basicAllias.recycleFromThis(0);
							if(!u._constructed)
							{
								u.Construct();
							}
							u.reset();
							u._x = Data.topEdgeCoordinates[t].x + 0f * randomRange(10f, -10f);
							u._y = Data.topEdgeCoordinates[t].y + 0f * randomRange(10f, -10f);
							u.targetY = u._y + n + p * j;
							u.targetX = u._x;
						}
					}
				}
				NukeTank tank = level.spawnEnemy(typeof(NukeTank), false) as NukeTank;
				tank.x = -tank.width;
				tank._y = p*3*0.5f;
				tank.setVelocity(tank.speed, 0f);
				tank.angle = tank.getDirection();
				onNukeTankSpawned(tank);
			}
			else
			{
				// Bottom edge: allies move up, and the tank starts at x = FlxG.height, y = height
				// − 30 with angle 180.
				for(int t = 4; t < Data.bottomEdgeCoordinates.Count -8; t++)
				{
					for(int j = 0; j < 3; j++)
					{
						for(int r = 0; r < 2; r++)
						{
							Ally u = game.basicAllias.recycleFromThis(0);
							if(!u._constructed)
							{
								u.Construct();
							}
							u.reset();
							u._x = Data.bottomEdgeCoordinates[t].x + 0f * randomRange(10f, -10f);
							u._y = Data.bottomEdgeCoordinates[t].y + 0f * randomRange(10f, -10f);
							u.targetY = u._y - n - p * j;
							u.targetX = u._x;

						}
					}
				}
				NukeTank tank = level.spawnEnemy(typeof(NukeTank), false) as NukeTank;
				tank.x = FlxG.height;
				tank._y = FlxG.height-p*3*0.5f;
				tank.setVelocity(tank.speed, 180f);
				tank.angle = tank.getDirection();
				onNukeTankSpawned(tank);
			}
			// After the bottom edge the cycle wraps back to the left edge.
			subState++;
			if(subState > 3)
			{
				subState = 0;
			}
		}
	}
}
