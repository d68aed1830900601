/// <summary>
/// Boss level built around a BigLaserSubmarine. Construct lays out four water strips in a ring,
/// registers endless swimmer and airplane factories plus scripted waves, and spawns the boss after
/// startLevel. Every frame, update shortens the swimmer factory's delay as the boss's health drops
/// below fixed fractions of its starting health, runs the base update, and respawns the boss once
/// it no longer exists. In infinite play, each new wave raises shootSpeedMulti and replaces the
/// boss through spawnBoss; on survival level 1 that gives an armored boss immune to bullets. The
/// swimmerFactory field links Construct and update.
/// </summary>
public class LevelJungleBossBigSubmarine : Level
{
	EnemyFactory swimmerFactory;

	public LevelJungleBossBigSubmarine()
	{
	}

	public override void Construct()
	{
		isBossLevel = true;
		bossIndex = 1;
		index = 1;
		base.Construct();
		indexName = 23;
		addBackground(Data.instance.SpriteLevelBackgroundGroundTemplate, Data.instance.SpriteLevelBackgroundWaterTemplate, 1f, 1f, false);
		soldiersShootSpeedMulti = 1.5f;
		float topStripShift = 16f;
		int sideStripOffset = 160;
		// The four strips form a ring. The top strip sits at y 18 (34 - 16) and is 512 wide. The
		// left (x 34) and right (x 484) columns start at y 194 (34 + 160) and are 352 tall (512 -
		// 160). The bottom strip sits at y 504.
		addWaterZone(34f, 34f - topStripShift, 512, 64, false, false, 0f, true);
		addWaterZone(34f, (float)(34 + sideStripOffset), 64, 512 - sideStripOffset, false, false, 0f, true);
		addWaterZone(34f, 504f, 512, 64, false, false, 0f, true);
		addWaterZone(484f, (float)(34 + sideStripOffset), 64, 512 - sideStripOffset, false, false, 0f, true);
		swimmerFactory = FlxNew.Create<EnemyFactory>(false);
		// Up to 25 swimmers, refilled endlessly after a 2 second delay that update later shortens
		// as the boss weakens.
		swimmerFactory.Construct(typeof(SoldierSwimmer), 25, 0f, true, false, 20f);
		swimmerFactory.infinite = true;
		swimmerFactory.infiniteFactoryDelay = 2f;
		enemyFactories.Add(swimmerFactory);
		EnemyFactory airPlaneFactory = FlxNew.Create<EnemyFactory>(false);
		airPlaneFactory.Construct(typeof(AirPlane), 1, 0.1f, false, false, 20f, null, -1000f, null);
		airPlaneFactory.infinite = true;
		airPlaneFactory.infiniteFactoryDelay = 4f;
		enemyFactories.Add(airPlaneFactory);
		addWave(3f, 1f, 1f, 1.6f, 1, 0, 1f);
		addWave(5f, 2f, 0.6f, 0.9f, 1, 0, 1f);
		addPeakWave(4, 6, 2f, 0.5f, true);
		addWave(3f, 3f, 1.5f, -1f, 1, 0, 1f);
		addWave(6f, 2f, 0.7f, 1f, 1, 0, 1f);
		addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
		addPeakWave(4, 1, 8f, 0.5f, false);
		addWave(7f, 2f, 0.9f, 1.2f, 1, 0, 1f);
		addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
		setWeather();
		setGoal(GOAL_KILL_BOSS, 1f, true, string.Empty);
		startLevel();
		// Applied after startLevel, cutting the level spawn speed to 40%.
		levelSpawnSpeedMulti *= 0.4f;
		boss = spawnEnemy(typeof(BigLaserSubmarine), false);
		(boss as BigLaserSubmarine).difficulty = 0f;
		(boss as BigLaserSubmarine).setStartHealth(150f);
		// On hard, the first boss gets 120 health instead of 150, along with the speed and global
		// spawn multipliers.
		if (isHardMode)
		{
			speedMulti = 1f;
			globalSpawnSpeedMulti = 1.4f;
			(boss as BigLaserSubmarine).setStartHealth(120f);
		}
		// Hard mode also adds an endless stream of single laser submarines at 40% health, with a 4
		// second delay between spawns.
		if (isHardMode)
		{
			EnemyFactory swimmerEnemyFactory = FlxNew.Create<EnemyFactory>(false);
			swimmerEnemyFactory.Construct(typeof(LaserSubmarine), 1, 0.1f, false, false, 20f);
			swimmerEnemyFactory.infinite = true;
			swimmerEnemyFactory.infiniteFactoryDelay = 4f;
			swimmerEnemyFactory.healthMulti = 0.4f;
			enemyFactories.Add(swimmerEnemyFactory);
		}
	}

	protected override void startNextWaveInInfiniteLevels(bool increaseGoalCount = true)
	{
		base.startNextWaveInInfiniteLevels(increaseGoalCount);
		shootSpeedMulti += 0.25f;
		// Every new wave discards the current boss and spawns a fresh one; survival level 1 also
		// sets the goal to killing it.
		spawnBoss();
		if (survivalLevel == 1)
		{
			setGoal(GOAL_KILL_BOSS, 1f, true, string.Empty);
		}
	}

	private void spawnBoss()
	{
		boss.exists = false;
		boss = null;
		// Survival level 1 gets the armored variant with 120 health (70 on hard) and immunity to
		// bullets. Other levels get 150 (200 on hard) and take bullet damage.
		if (survivalLevel != 1)
		{
			boss = spawnEnemy(typeof(BigLaserSubmarine), false);
		}
		else
		{
			boss = spawnEnemy(typeof(BigLaserSubmarineArmored), false);
		}
		(boss as BigLaserSubmarine).difficulty = 0f;
		(boss as BigLaserSubmarine).setStartHealth(150f);
		if (isHardMode)
		{
			(boss as BigLaserSubmarine).setStartHealth(200f);
		}
		if (survivalLevel == 1)
		{
			(boss as BigLaserSubmarine).immortalToBullets = true;
			if (isHardMode)
			{
				(boss as BigLaserSubmarine).setStartHealth(70f);
			}
			else
			{
				(boss as BigLaserSubmarine).setStartHealth(120f);
			}
		}
		else
		{
			(boss as BigLaserSubmarine).immortalToBullets = false;
		}
	}

	public override void update()
	{
		if (isHardMode)
		{
			// The lowest threshold is tested first, so the first match wins. For example, with 150
			// start health and 50 health on hard, 50 < 60 (0.4 × 150) gives a 1.5 second delay.
			// Above 84% (85% on normal) the delay is left unchanged.
			if (boss.health < boss.startHealth * 0.165f)
			{
				swimmerFactory.infiniteFactoryDelay = 0.8f;
			}
			else if (boss.health < boss.startHealth * 0.4f)
			{
				swimmerFactory.infiniteFactoryDelay = 1.5f;
			}
			else if (boss.health < boss.startHealth * 0.65f)
			{
				swimmerFactory.infiniteFactoryDelay = 2.5f;
			}
			else if (boss.health < boss.startHealth * 0.84f)
			{
				swimmerFactory.infiniteFactoryDelay = 3.5f;
			}
		}
		else if (boss.health < boss.startHealth * 0.175f)
		{
			swimmerFactory.infiniteFactoryDelay = 1f;
		}
		else if (boss.health < boss.startHealth * 0.35f)
		{
			swimmerFactory.infiniteFactoryDelay = 2f;
		}
		else if (boss.health < boss.startHealth * 0.6f)
		{
			swimmerFactory.infiniteFactoryDelay = 3f;
		}
		else if (boss.health < boss.startHealth * 0.85f)
		{
			swimmerFactory.infiniteFactoryDelay = 4f;
		}
		base.update();
		// Spawns a replacement once the current boss's exists flag has been cleared.
		if (boss != null && !boss.exists)
		{
			spawnBoss();
		}
	}

	public override void onGoalCompleted()
	{
	}
}
