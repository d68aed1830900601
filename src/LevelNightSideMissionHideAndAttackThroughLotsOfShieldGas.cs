/*
 * Runs a night side mission with two endless Soldier factories, a gas-shield nuke spawner,
 * BasicTank packs and recurring walls of side bullets aimed across the player. update fires the
 * bullet walls once the level has started and spawning is enabled. Before survival level 2 enemies
 * spawn through the base level; after that, spawnEnemyFinal builds packs sized by counter. Each
 * infinite wave cuts both Soldier delays by 10 percent, and survival level 1 swaps the
 * propeller-kill goal for a poison goal.
 */
using System.Collections.Generic;
using DG.Tweening;
using Rewired;
using UnityEngine;

public class LevelNightSideMissionHideAndAttackThroughLotsOfShieldGas:Level
{
	private float shootBulletsTimer=2f;

	private float timeBetweenShots=2f;

	private EnemyFactory eneFactory;

	private EnemyFactory eneFactory2;

	private int counter;

	private int changeSideCounter;

	private int lastSide;

	/// <summary>
	/// Edges 0 to 3, each listed twice, drawn by spawnBullets when it changes side: 0 left, 1
	/// right, 2 top, 3 bottom.
	/// </summary>
	private static ChanceStruct<int> sides;

	public LevelNightSideMissionHideAndAttackThroughLotsOfShieldGas()
		: base()
	{
	}

	static LevelNightSideMissionHideAndAttackThroughLotsOfShieldGas()
	{
		List<int> list = new List<int>();
		list.Add(0);
		list.Add(0);
		list.Add(1);
		list.Add(1);
		list.Add(2);
		list.Add(2);
		list.Add(3);
		list.Add(3);
		sides = new ChanceStruct<int>(list, true);
	}

	public override void Construct()
	{
		base.Construct();
		Level.index = 0;
		// Goal text stays manual until survival level 1 turns automatic text back on.
		dontAutoSetGoalText = true;
		addBackground(Data.instance.SpriteLevelBackgroundGreen, null, 1f, 1f, false);
		setGoal(Level.GOAL_KILL_ALL, 0f, true, string.Empty);
		setWeather();
		addWave(3f, 1f, 1f, 1.6f, 1, 0, 1f);
		addWave(5f, 2f, 0.6f, 0.9f, 1, 0, 1f);
		addWave(3f, 3f, 1.5f, -1f, 1, 0, 1f);
		addWave(6f, 2f, 0.7f, 1f, 1, 0, 1f);
		addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
		addWave(7f, 2f, 0.9f, 1.2f, 1, 0, 1f);
		addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
		eneFactory = FlxNew.Create<EnemyFactory>(false);
		// Two identical Soldier factories, each constructed with 30 and a delay of 2. Every
		// infinite wave multiplies both delays by 0.9, so 2, then 1.8, then 1.62.
		eneFactory.Construct(typeof(Soldier), 30, 0.01f, true, false, 20f, null, -1000f, null);
		eneFactory.infinite = true;
		eneFactory.infiniteFactoryDelay = 2f;
		enemyFactories.Add(eneFactory);
		eneFactory2 = FlxNew.Create<EnemyFactory>(false);
		eneFactory2.Construct(typeof(Soldier), 30, 0.01f, true, false, 20f, null, -1000f, null);
		eneFactory2.infinite = true;
		eneFactory2.infiniteFactoryDelay = 2f;
		enemyFactories.Add(eneFactory2);
		List<object> list = new List<object>();
		list.Add(typeof(BasicTank));
		addEnemySet(list);
		normalDifficultyGoal = 30f;
		setGoal(Level.GOAL_KILL_WITH_PROPELLERS, normalDifficultyGoal, true, string.Empty);
		resetProgressWhenUseOverdrive = true;
		startLevel();
		nukeSpawner = FlxNew.Create<NukeSpawner>(false);
		nukeSpawner.Construct();
		nukeSpawner.nukeSpawnSpeed = 1f;
		nukeSpawner.spawnGasBullets = false;
		nukeSpawner.spawnGasShields = true;
	}

	protected override void addWave(float goalValue, float maxEnemiesLimit, float startSpawnSpeed = 1f, float endSpawnSpeed = -1f, int spawnNumberAtOnce = 1, int goalType = 0, float pauseLength = 1f)
	{
		// Each wave spawns 20 percent faster than its declared start and end speeds.
		base.addWave(goalValue, maxEnemiesLimit, 1.2f * startSpawnSpeed, 1.2f * endSpawnSpeed, spawnNumberAtOnce, goalType, pauseLength);
	}

	public override void update()
	{
		base.update();
		if (game.levelStarted && isSpawningEnabled)
		{
			spawnBullets();
		}
	}

	protected override void startNextWaveInInfiniteLevels(bool increaseGoalCount = true)
	{
		base.startNextWaveInInfiniteLevels(increaseGoalCount);
		resetProgressWhenUseOverdrive = true;
		if (survivalLevel == 1)
		{
			dontAutoSetGoalText = false;
			resetProgressWhenUseOverdrive = true;
			setGoal(Level.GOAL_BLOW_OFF_POISON, 40f, true, string.Empty);
		}
		// This runs every wave, so the delays compound: after two waves they are 0.81 of the
		// original.
		eneFactory.infiniteFactoryDelay *= 0.9f;
		eneFactory2.infiniteFactoryDelay *= 0.9f;
	}

	public override void resetProgress()
	{
		base.resetProgress();
		// After the base reset, the score rolls back to its value when the wave began, so points
		// earned since then are lost.
		saveData.levelScore = scoreAtStartOfWave;
	}

	protected override void spawnEnemyFinal(System.Type enemyType2)
	{
		// Below survival level 2 the base spawn logic handles every enemy.
		if (survivalLevel < 2)
		{
			base.spawnEnemyFinal(enemyType2);
			return;
		}
		Enemy previousEnemy = null;
		int groupSize = 1;
		float healthMulti = 1f;
		// counter starts at 0, giving 2 + 2 = 4 enemies at 0.5625 health. It only rises above
		// survival level 2, so level 2 always spawns packs of 4.
		if (counter < 2)
		{
			groupSize = 2;
			healthMulti = 0.75f;
		}
		else if (counter < 4)
		{
			groupSize = 3;
			healthMulti = 0.5f;
		}
		else if (counter < 6)
		{
			groupSize = 4;
			healthMulti = 0.4f;
		}
		else if (counter < 9)
		{
			groupSize = 6;
			healthMulti = 0.3f;
		}
		else if (counter < 12)
		{
			groupSize = 7;
			healthMulti = 0.3f;
		}
		else if (counter < 15)
		{
			groupSize = 8;
			healthMulti = 0.3f;
		}
		else if (counter < 18)
		{
			groupSize = 9;
			healthMulti = 0.3f;
		}
		else if (counter < 22)
		{
			groupSize = 10;
			healthMulti = 0.3f;
		}
		else if (counter < 27)
		{
			groupSize = 11;
			healthMulti = 0.3f;
		}
		else if (counter < 32)
		{
			groupSize = 12;
			healthMulti = 0.3f;
		}
		else if (counter < 37)
		{
			groupSize = 13;
			healthMulti = 0.3f;
		}
		else
		{
			groupSize = 13 + UMath.floor((float)(counter - 37) / 4f);
			healthMulti = 0.3f;
		}
		groupSize += 2;
		healthMulti *= 0.75f;
		if (survivalLevel > 2)
		{
			counter++;
		}
		for (int i = 0; i < groupSize; i++)
		{
			Enemy spawned = spawnEnemy(enemyType2, true);
			float spreadDistance = 70f;
			float degrees = spawned.angleTowards(FlxG.center, FlxG.center);
			spawned.x += lengthdir_x(spreadDistance, degrees);
			spawned.y += lengthdir_y(spreadDistance, degrees);
			// Health is 1.5 x start x healthMulti, further scaled by scaleclamp over survival
			// levels 4 to 8 with end values 1 and 1.3.
			spawned.health = 1.5f * spawned.startHealth * healthMulti * scaleclamp(survivalLevel, 4f, 8f, 1f, 1.3f);
			if (spawned != null)
			{
				// If the wave completes partway through, selectNextWave runs and the rest of the
				// pack still spawns.
				waveFinished = wave.signalEnemySpawn(spawned);
				if (waveFinished)
				{
					selectNextWave();
				}
			}
			spawned.ammoSpawnNumber = 2;
			// Followers land within 63 units (0.9 x 70) of the previous enemy and copy its angle
			// and speed.
			if (previousEnemy != null)
			{
				spawned._x = previousEnemy._x + randomRange(spreadDistance * 0.9f, (0f - spreadDistance) * 0.9f);
				spawned._y = previousEnemy._y + randomRange(spreadDistance * 0.9f, (0f - spreadDistance) * 0.9f);
				spawned.angle = spawned.direction = previousEnemy.angle;
				spawned.setVelocity(previousEnemy.speed, spawned.direction);
			}
			previousEnemy = spawned;
		}
	}

	public override void onGoalCompleted()
	{
		base.onGoalCompleted();
	}

	private void spawnBullets()
	{
		shootBulletsTimer -= timeElapsed;
		if (shootBulletsTimer < 0f)
		{
			// After a side change the counter runs from -1 to 10, giving 11 volleys 0.2 s apart.
			// The next tick draws a new side and pauses for timeBetweenShots, which stays at 2 in
			// this level.
			shootBulletsTimer = 0.2f;
			random();
			changeSideCounter++;
			if (changeSideCounter > 10)
			{
				lastSide = sides.getRndElement(true);
				changeSideCounter = -1;
				shootBulletsTimer = timeBetweenShots;
				return;
			}
			int halfRow = 12;
			int side = lastSide;
			int bulletCount = 26;
			for (int i = 0; i < bulletCount; i++)
			{
				SoldierSideBullet soldierSideBullet = SoldierSideBullet.group.recycleFromThis();
				if (!soldierSideBullet._constructed)
				{
					soldierSideBullet.Construct();
				}
				soldierSideBullet.reset();
				soldierSideBullet.disableKillOffScreen = true;
				soldierSideBullet.exists = true;
				int margin = 8;
				float offset = (float)soldierSideBullet.width * 0.5f + (float)margin;
				int leftX = (int)(0f - offset);
				int rightX = (int)(gameSize.x + (float)margin + offset);
				int topY = (int)(0f - offset);
				int bottomY = (int)(gameSize.y + (float)margin + offset);
				int extraOffset = 0;
				switch (side)
				{
				case 0:
					soldierSideBullet._x = leftX - extraOffset;
					soldierSideBullet._y = player._y + (float)halfRow * 0.5f * 20f - (float)(i * 20);
					soldierSideBullet.direction = 0f;
					break;
				case 1:
					soldierSideBullet._x = rightX + extraOffset;
					soldierSideBullet._y = player._y + (float)halfRow * 0.5f * 20f - (float)(i * 20);
					soldierSideBullet.direction = 180f;
					break;
				case 2:
					soldierSideBullet._x = player._x + (float)halfRow * 0.5f * 20f - (float)(i * 20);
					soldierSideBullet._y = topY - extraOffset;
					soldierSideBullet.direction = 90f;
					break;
				case 3:
					soldierSideBullet._x = player._x + (float)halfRow * 0.5f * 20f - (float)(i * 20);
					soldierSideBullet._y = bottomY + extraOffset;
					soldierSideBullet.direction = 270f;
					break;
				}
				// Every bullet flies straight across from its edge at speed 210.
				soldierSideBullet.setVelocity(210f, soldierSideBullet.direction);
				if (i == halfRow)
				{
					break;
				}
			}
		}
	}
}
