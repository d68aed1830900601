/*
 * Runs a night survival level in which enemies from a TankEdgeSpreadShoot set spawn in packs that
 * grow as survival levels rise. NukeTank and Chinook factories spawn endlessly, and a nuke spawner
 * produces gas shields. calculateDifficulty turns survivalLevel into tankNumberCounter and
 * cameraCounter, and spawnEnemyFinal reads tankNumberCounter to size each pack and adds one to it
 * per pack. startNextWaveInInfiniteLevels swaps the goal at survival level 1, retunes the nuke
 * spawner created in Construct, and shortens timeBetweenShots. Two private helpers, each run by a
 * timer reduced by timeElapsed, build walls of edge bullets and send nuke tanks in from the edges.
 */
using System.Collections.Generic;
using DG.Tweening;
using Rewired;
using UnityEngine;

public class LevelNightShieldGases:Level
{
	private float shootBulletsTimer=2f;

	private float timeBetweenShots=2f;

	private EnemyFactory nukeTanksFactory;

	private EnemyFactory nukeTanksFactory2;

	private int tankNumberCounter;

	private int cameraCounter;

	private float spawnCamerasTimer;

	private int changeSideCounter;

	private int lastSide;

	/// <summary>
	/// Edge indices 0 to 3, each listed twice, from which spawnBullets draws its next side: as it
	/// places bullets, 0 is left, 1 right, 2 top and 3 bottom.
	/// </summary>
	private static ChanceStruct<int> sides;

	private int spawnPeakCamerasCounter=4;

	private float spawnNukeTanksTimer;

	/// <summary>
	/// Edge that spawnNukeTanks uses next: 0 top, 1 bottom, 2 left, 3 right, wrapping back to 0
	/// after 3.
	/// </summary>
	private int subState;

	public LevelNightShieldGases()
		: base()
	{
	}

	static LevelNightShieldGases()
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
		Level.index = 0;
		base.Construct();
		addBackground(Data.instance.SpriteLevelBackgroundGreen, null, 1f, 1f, false);
		setGoal(Level.GOAL_KILL_ALL, 0.0f, true, string.Empty);
		setWeather();
		addWave(3f, 1f, 1f, 1.6f, 1, 0, 1f);
		addWave(5f, 2f, 0.6f, 0.9f, 1, 0, 1f);
		addWave(3f, 3f, 1.5f, -1f, 1, 0, 1f);
		addWave(6f, 2f, 0.7f, 1f, 1, 0, 1f);
		addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
		addWave(7f, 2f, 0.9f, 1.2f, 1, 0, 1f);
		addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
		List<object> list = new List<object>();
		list.Add(typeof(TankEdgeSpreadShoot));
		addEnemySet(list);
		// Sets the 18 second survival goal that is in force when startLevel runs, after the
		// earlier kill-all call.
		setGoal(Level.GOAL_SURVIVE_X_SECONDS, 18f, true, string.Empty);
		resetProgressWhenShooting = true;
		startLevel();
		// Both factories are created after startLevel and set to spawn endlessly: NukeTanks with
		// an infinite-spawn value of 4 and a fifth of their health, Chinooks with 4.5.
		nukeTanksFactory = FlxNew.Create<EnemyFactory>(false);
		nukeTanksFactory.Construct(typeof(NukeTank), 1, 0.3f, false, false, 20f, null, -1000f, null);
		nukeTanksFactory.setupInfiniteSpawn(4f, true);
		nukeTanksFactory.healthMulti = 0.2f;
		enemyFactories.Add(nukeTanksFactory);
		nukeTanksFactory2 = FlxNew.Create<EnemyFactory>(false);
		nukeTanksFactory2.Construct(typeof(Chinook), 1, 0.3f, false, false, 20f, null, -1000f, null);
		nukeTanksFactory2.setupInfiniteSpawn(4.5f, true);
		enemyFactories.Add(nukeTanksFactory2);
		// Nuke targets spawn shields, and the spawner makes gas shields at spawn speed 1.4 until
		// startNextWaveInInfiniteLevels changes that speed.
		autonukeTargetSpawnsShields = true;
		nukeSpawner = FlxNew.Create<NukeSpawner>(false);
		nukeSpawner.Construct();
		nukeSpawner.nukeSpawnSpeed = 1.4f;
		nukeSpawner.spawnGasShields = true;
	}

	protected override void setStartDifficulty()
	{
		setStartShootSpeedMulti(0.25f);
		setNormalDifficulty();
		setStartLevelSpawningSpeed(1.1f);
		// Read after setNormalDifficulty, so the 0.8 factor applies to the speedMulti value it
		// leaves.
		setStartMovementSpeed(speedMulti * 0.8f);
		forcingEnemySpawnWithoutEntryTimerAllowed = false;
		addSpeedMultiPerWave = 0.01f;
		addSpawnMultiPerWave = 0.1f;
	}

	protected override void calculateDifficulty()
	{
		base.calculateDifficulty();
		// Runs only from survival level 3. Level 5 gives cameraCounter round(2 x 0.65) = 1 and
		// tankNumberCounter 10, and the assignment discards any increments spawnEnemyFinal made
		// since the last call. Below level 3 both keep their values.
		if (survivalLevel > 2)
		{
			cameraCounter = UMath.round((float)(survivalLevel - 3) * 0.65f);
			tankNumberCounter = (survivalLevel - 3) * 5;
		}
	}

	protected override void startNextWaveInInfiniteLevels(bool increaseGoalCount = true)
	{
		base.startNextWaveInInfiniteLevels(increaseGoalCount);
		// Level 1 switches to a 24 second survival goal that resets when overdrive is used rather
		// than when shooting.
		if (survivalLevel == 1)
		{
			setGoal(Level.GOAL_SURVIVE_X_SECONDS, 24f, true, string.Empty);
			nukeSpawner.nukeSpawnSpeed = 1.25f;
			resetProgressWhenUseOverdrive = true;
			resetProgressWhenShooting = false;
		}
		else
		{
			// Other levels below 3 retune nuke spawn speed from survivalLevel through scaleclamp;
			// from level 3 on the last value stays.
			if (survivalLevel < 3)
			{
				nukeSpawner.nukeSpawnSpeed = scaleclamp(survivalLevel, 0f, 5f, 0.4f, 3f);
			}
			resetProgressWhenUseOverdrive = false;
		}
		// Each wave shortens the pause between bullet walls by 10 percent: 2, then 1.8, then 1.62
		// seconds.
		timeBetweenShots *= 0.9f;
	}

	public override void update()
	{
		base.update();
	}

	private void spawnBullets()
	{
		// Volleys fire every 0.2 s. The first side gets 10 volleys. After each side change the
		// counter climbs from -1 to 10, giving 11 volleys. The next tick draws a new side and
		// waits timeBetweenShots instead of firing.
		shootBulletsTimer -= timeElapsed;
		if (!(shootBulletsTimer < 0f))
		{
			return;
		}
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
		// Bullets sit 20 units apart, starting 120 (halfRow x 0.5 x 20) past the player's
		// coordinate and stepping back. The break at i == halfRow ends the line at 13 bullets,
		// spanning +120 to -120 around the player.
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
			// Start points lie outside the play area: half a bullet width plus 8 beyond the left
			// or top edge, and 8 more than that beyond the right or bottom edge of gameSize.
			float offset = (float)soldierSideBullet.width * 0.5f + (float)margin;
			int leftX = (int)(0f - offset);
			int rightX = (int)(gameSize.x + (float)margin + offset);
			int topY = (int)(0f - offset);
			int bottomY = (int)(gameSize.y + (float)margin + offset);
			int extraOffset = 0;
			// Side 0 fires right from the left edge, 1 fires left, 2 fires from the top at 90
			// degrees and 3 from the bottom at 270, all at speed 210.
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
			soldierSideBullet.setVelocity(210f, soldierSideBullet.direction);
			if (i == halfRow)
			{
				break;
			}
		}
	}

	private void spawnNukeTanks()
	{
		spawnNukeTanksTimer -= timeElapsed;
		if (spawnNukeTanksTimer > 0f)
		{
			return;
		}
		// The next tank comes 4 to 7 seconds later. Each call sends one tank in from the edge
		// chosen by subState, heading straight across.
		spawnNukeTanksTimer = randomRange(4f, 7f);
		int edgeMargin = 100;
		NukeTank nukeTank;
		if (subState == 0)
		{
			nukeTank = level.spawnEnemy(typeof(NukeTank)) as NukeTank;
			nukeTank._x = randomRange(edgeMargin, FlxG.height - edgeMargin);
			nukeTank.y = 0f - nukeTank.height;
			nukeTank.setVelocity(nukeTank.speed, 90f);
			nukeTank.angle = nukeTank.getDirection();
		}
		else if (subState == 1)
		{
			nukeTank = level.spawnEnemy(typeof(NukeTank)) as NukeTank;
			nukeTank._x = randomRange(edgeMargin, FlxG.height - edgeMargin);
			nukeTank.y = FlxG.height;
			nukeTank.setVelocity(nukeTank.speed, 270f);
			nukeTank.angle = nukeTank.getDirection();
		}
		else if (subState == 2)
		{
			nukeTank = level.spawnEnemy(typeof(NukeTank)) as NukeTank;
			nukeTank.x = 0f - nukeTank.width;
			nukeTank._y = randomRange(edgeMargin, FlxG.height - edgeMargin);
			nukeTank.setVelocity(nukeTank.speed, 0f);
			nukeTank.angle = nukeTank.getDirection();
		}
		else
		{
			nukeTank = level.spawnEnemy(typeof(NukeTank)) as NukeTank;
			nukeTank.x = FlxG.height;
			nukeTank._y = randomRange(edgeMargin, FlxG.height - edgeMargin);
			nukeTank.setVelocity(nukeTank.speed, 180f);
			nukeTank.angle = nukeTank.getDirection();
		}
		// Speed is then scaled by a random 0.8 to 1.4 while the heading is kept, so tanks from the
		// same edge cross at different paces.
		nukeTank.expSizeMulti = 0.5f;
		nukeTank.setVelocity(nukeTank.totalVelocity() * randomRange(0.8f, 1.4f), nukeTank.getDirection());
		nukeTank.ammoSpawnNumber = 6;
		nukeTank.hurt(nukeTank.startHealth);
		subState++;
		if (subState > 3)
		{
			subState = 0;
		}
	}

	protected override void spawnEnemyFinal(System.Type enemyType2)
	{
		// One random angle per pack, so every camera in the group appears on the same side of the
		// player.
		float cameraAngle = UMath.random() * 360f;
		Enemy previousEnemy = null;
		int groupSize = 1;
		float healthMulti = 1f;
		// tankNumberCounter picks size and health. At 0 the pack is 2 + 2 = 4 at 0.75 x 0.75 =
		// 0.5625 health, and at 10 it is 7 + 2 = 9 at 0.225. Above 36 the size grows by one per 4
		// counts, so 45 gives 15 + 2 = 17.
		if (tankNumberCounter < 2)
		{
			groupSize = 2;
			healthMulti = 0.75f;
		}
		else if (tankNumberCounter < 4)
		{
			groupSize = 3;
			healthMulti = 0.5f;
		}
		else if (tankNumberCounter < 6)
		{
			groupSize = 4;
			healthMulti = 0.4f;
		}
		else if (tankNumberCounter < 9)
		{
			groupSize = 6;
			healthMulti = 0.3f;
		}
		else if (tankNumberCounter < 12)
		{
			groupSize = 7;
			healthMulti = 0.3f;
		}
		else if (tankNumberCounter < 15)
		{
			groupSize = 8;
			healthMulti = 0.3f;
		}
		else if (tankNumberCounter < 18)
		{
			groupSize = 9;
			healthMulti = 0.3f;
		}
		else if (tankNumberCounter < 22)
		{
			groupSize = 10;
			healthMulti = 0.3f;
		}
		else if (tankNumberCounter < 27)
		{
			groupSize = 11;
			healthMulti = 0.3f;
		}
		else if (tankNumberCounter < 32)
		{
			groupSize = 12;
			healthMulti = 0.3f;
		}
		else if (tankNumberCounter < 37)
		{
			groupSize = 13;
			healthMulti = 0.3f;
		}
		else
		{
			groupSize = 13 + UMath.floor((float)(tankNumberCounter - 37) / 4f);
			healthMulti = 0.3f;
		}
		groupSize += 2;
		healthMulti *= 0.75f;
		tankNumberCounter++;
		// All members share one group index, taken once per pack.
		int groupIndex = Enemy.increaseAndGetGroupEnemyIndex();
		for (int i = 0; i < groupSize; i++)
		{
			Enemy spawned = spawnEnemy(enemyType2, true);
			float spreadDistance = 70f;
			// Each spawn is pushed 70 units toward the screen centre from where spawnEnemy placed
			// it.
			float angle = spawned.angleTowards(FlxG.center, FlxG.center);
			spawned.x += lengthdir_x(spreadDistance, angle);
			spawned.y += lengthdir_y(spreadDistance, angle);
			bool isCamera = spawned is BasicCameraEnemy;
			// Cameras ignore the pack layout. Each is placed 0.64 x FlxG.height from the player at
			// the shared angle with up to 30 units of jitter, faces the player, has avoidance off
			// and gets fixed health 2.
			if (isCamera)
			{
				float cameraDistance = (float)FlxG.height * 0.64f;
				angle = cameraAngle;
				BasicCameraEnemy basicCameraEnemy = spawned as BasicCameraEnemy;
				basicCameraEnemy._x = player._x + lengthdir_x(cameraDistance, angle) + randomRange(30f, -30f);
				basicCameraEnemy._y = player._y + lengthdir_y(cameraDistance, angle) + randomRange(30f, -30f);
				basicCameraEnemy.faceTowardsPlayer();
				basicCameraEnemy.avoidMulti = 0f;
				basicCameraEnemy.avoidDistMulti = 0f;
			}
			spawned.health = 1f * spawned.startHealth * healthMulti;
			if (isCamera)
			{
				spawned.health = spawned.startHealth = 2f;
			}
			spawned.enemyGroupIndex = groupIndex;
			spawned.spawnPoint.zoneWidthAdd = spawned.spawnPoint.zoneHeightAdd = 100f;
			if (spawned != null)
			{
				// Every member counts toward the wave. If the wave completes partway through,
				// selectNextWave runs and the remaining members still spawn.
				waveFinished = wave.signalEnemySpawn(spawned);
				if (waveFinished)
				{
					selectNextWave();
				}
			}
			spawned.ammoSpawnNumber = 2;
			// Non-camera members after the first land within 63 units (0.9 x 70) of the previous
			// one and copy its angle and speed, so the pack travels as a cluster.
			if (previousEnemy != null && !isCamera)
			{
				spawned._x = previousEnemy._x + randomRange(spreadDistance * 0.9f, (0f - spreadDistance) * 0.9f);
				spawned._y = previousEnemy._y + randomRange(spreadDistance * 0.9f, (0f - spreadDistance) * 0.9f);
				spawned.angle = spawned.direction = previousEnemy.angle;
				spawned.setVelocity(previousEnemy.speed, spawned.direction);
			}
			previousEnemy = spawned;
		}
	}

	protected override void addWave(float goalValue, float maxEnemiesLimit, float startSpawnSpeed = 1f, float endSpawnSpeed = -1f, int spawnNumberAtOnce = 1, int goalType = 0, float pauseLength = 1f)
	{
		base.addWave(goalValue, maxEnemiesLimit, startSpawnSpeed, endSpawnSpeed, spawnNumberAtOnce, goalType, pauseLength);
	}

	public override void enemyKilledSignal(Enemy enemy)
	{
		base.enemyKilledSignal(enemy);
	}
}
