/*
 * Side mission with shielded enemies. Armored laser submarines are the only enemies in the
 * scripted waves, while an endless swimmer factory adds up to 40 soldiers. The first goal is
 * surviving 16 seconds, with shooting resetting progress. Round 1 of infinite play switches to
 * killing 16, counted by enemyKilledSignal from non-soldier kills only, with overdrive resetting
 * progress instead. Each new wave cuts the swimmer delay by 10%.
 */
using System.Collections.Generic;

public class LevelJungleSideMissionShieldSubmarinesAndShieldedSoldiers : Level
{
	private float wrathTimer;

	private FlxSprite nukeSprite;

	private EnemyFactory eneF;

	public LevelJungleSideMissionShieldSubmarinesAndShieldedSoldiers()
	{
	}

	public override void Construct()
	{
		addShieldsToEnemies = true;
		index = 1;
		base.Construct();
		indexName = 26;
		addBackground(Data.instance.SpriteLevelBackground2, Data.instance.SpriteLevelWaterBackground2, 1f, 1f, false);
		addWaterZone(59f, 61f, 462, 44, false, false, 0f, false);
		addWaterZone(62f, 466f, 459, 52, false, false, 0f, false);
		addWaterZone(59f, 61f, 45, 457, false, false, 0f, false);
		addWaterZone(468f, 61f, 53, 457, false, false, 0f, false);
		eneF = FlxNew.Create<EnemyFactory>(false);
		eneF.Construct(typeof(SoldierSwimmer), 40, 0.01f, true, false, 20f, null, -1000f, null);
		eneF.infinite = true;
		eneF.infiniteFactoryDelay = 3f;
		enemyFactories.Add(eneF);
		List<object> list = new List<object>();
		list.Add(typeof(LaserSubmarineArmored));
		list.Add(typeof(LaserSubmarineArmored));
		addEnemySet(list);
		addWave(6f, 2f, 0.7f, 1f, 1, 0, 1f);
		addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
		addWave(7f, 2f, 0.9f, 1.2f, 1, 0, 1f);
		addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
		setWeather();
		normalDifficultyGoal = 16f;
		setGoal(GOAL_SURVIVE_X_SECONDS, normalDifficultyGoal, true, string.Empty);
		resetProgressWhenShooting = true;
		nukeSprite = FlxNew.Create<FlxSprite>(false);
		nukeSprite.Construct(0f, 0f, null, false);
		nukeSprite.loadGraphic(Data.instance.SpriteWrathSprite, false, false, 0, 0);
		game.backgroundLayer.add(nukeSprite);
		nukeSprite._x = FlxG.center;
		nukeSprite._y = FlxG.center;
		// The wrath sprite is centred but starts at zero scale and zero alpha, so it is not
		// visible after construction.
		nukeSprite.scaleX = nukeSprite.scaleY = 0f;
		nukeSprite.alpha = 0f;
		startLevel();
		specialEnviromentChargeMultiplier = 2f;
		// Applied after startLevel, doubling the level spawn speed.
		levelSpawnSpeedMulti *= 2f;
	}

	public override void enemyKilledSignal(Enemy enemy)
	{
		if (!enemy.isSoldier)
		{
			enemiesKilled++;
		}
	}

	protected override void startNextWaveInInfiniteLevels(bool increaseGoalCount = true)
	{
		base.startNextWaveInInfiniteLevels(increaseGoalCount);
		// The cut compounds over successive waves: 3 seconds becomes 2.7, then 2.43.
		eneF.infiniteFactoryDelay *= 0.9f;
		resetProgressWhenShooting = false;
		resetProgressWhenUseOverdrive = false;
		if (survivalLevel == 1)
		{
			resetProgressWhenUseOverdrive = true;
			setGoal(GOAL_KILL_ALL, 16f, true, string.Empty);
		}
	}

	public override void update()
	{
		base.update();
	}

	public override void onGoalCompleted()
	{
	}
}
