/*
 * Runs one level from setup to completion. Subclasses queue waves, enemy sets, per-type limits and
 * factories. startLevel then pulls the first wave and sets a goal. Each update measures progress
 * for the current goal type, sums the difficulty of living enemies and drains a spawn timer
 * through a chain of multipliers; when the timer runs out it spawns from recycled per-type pools.
 * Kills, score and combo arrive through enemyKilledSignal, addScore and addCombo and feed the
 * counters that checkGoal reads. A met goal either finishes a short level or advances an endless
 * survival level with a higher difficulty and a growing, leaderboard-linked score target, saving
 * the best level, target and crowns. Much state is static or read back through Level._level, so
 * callers and this class reach the current level through that shared field.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Flixel;

/// <summary>
/// Holds the state of the running level: waves and spawning, the current goal and its progress,
/// score, stars and crowns, and endless-mode leaderboard targets. The last constructed instance is
/// published through Level._level.
/// </summary>
public class Level : FlxGroup
{
	public int poisonNukeTrucksGasCountPerSpawn = 6;

	public bool explosionPushAwayGases = true;

	public float specialEnviromentChargeMultiplier = 1f;

	public float playerComboDropSpeed = 1f;

	public bool regenSpecialWhileNotShooting = true;

	private float _globalHealthMulti = 1f;

	public float damageMulti = 1f;

	public float tankHealthMulti = 1f;

	public float soldiersShootSpeedMulti = 1f;

	public float laserSubmarineHealthMulti = 1f;

	public bool releaseExplosionOnPlayersDeath = true;

	public int progressIconsCount = -1;

	public bool spawnPowerUpsEnabled = true;

	public bool showOverdriveEnergy;

	public float allyScoreMulti = 1f;

	public bool specifyZoneForBigLaserSubmarine = true;

	public int specifiedZoneIndexForBigLaserSubmarine = -1;

	/// <summary>
	/// Factor used by calculateScore. setNormalDifficulty sets it to 0.1 during Construct, so the 1
	/// here is replaced before play starts.
	/// </summary>
	public float scoreMulti = 1f;

	public float shootSpeedMulti = 1f;

	public int shieldsSpawnCount = 7;

	public float tempHealthMulti = 1f;

	public float nukeTankHealthMulti = 1f;

	public bool spawnAmmo = true;

	public bool MIGshoot = true;

	/// <summary>
	/// Extra factor in the spawn-timer drain in update; values above 1 shorten the time between
	/// spawns.
	/// </summary>
	public float extraSpawnSpeedMulti = 1f;

	/// <summary>
	/// Spawn-rate factor multiplied into the drain in update. setNormalDifficulty sets it to 0.6
	/// and SetHardDifficulty defaults it to 1.34.
	/// </summary>
	public float globalSpawnSpeedMulti = 1f;

	public bool fastKamikazeSoldiers;

	public bool isBossLevel;

	public bool setEnemyBoss2DifficultyToZero;

	/// <summary>
	/// When set, update spawns nothing while any enemy is alive, so enemies arrive only onto an
	/// empty screen.
	/// </summary>
	protected bool isTesting;

	public int nukeTankSpawnPositionIndex;

	public static string levelDataName;

	private float _healthMulti = 0.7f;

	public static LevelData levelData;

	public bool setFireSkinToAlarmTower;

	public LeaderboardData leaderboardData;

	public bool enabledShooting = true;

	public bool isTutorial;

	public static int tutorialIndex;

	public static bool isSurvivalStatic;

	public bool isSurvival;

	/// <summary>
	/// Counts addCombo calls since the last power-up release; addCombo sets it back to 0 when a
	/// power-up is sent out. Being static, it is shared across level instances.
	/// </summary>
	public static int combo;

	public int goalsCompletedCount;

	/// <summary>
	/// Floating score text shown most recently. addScore adds new points into it instead of
	/// creating a new text while the new hit is within 200 px of it.
	/// </summary>
	public FadeText lastScoreText;

	/// <summary>
	/// Set by addScore once the level score passes game.currentHighScore; checkIsStarWon needs it
	/// for the star awarded at a record of 3.
	/// </summary>
	public bool isNewHighscore;

	public bool isNewStarsRecord;

	/// <summary>
	/// Star count when the level began; checkIsStarWon raises isNewStarsRecord only when
	/// starsCollected ends above this value.
	/// </summary>
	public int starsCollectedOnStartOfLevel;

	/// <summary>
	/// Marks that checkIsStarWon has already run its high-score award, so that award is given once
	/// per level instance.
	/// </summary>
	private bool spawnedHighscoreStar;

	/// <summary>
	/// Sum of damage passed to increaseDifficultyByHealth; update compares it against 80, 100 and
	/// 200 when it balances spawning.
	/// </summary>
	protected float totalDamageReceivedInLevel;

	public float enemiesKillGoal = 50f;

	public string goalText = string.Empty;

	public float totalLevelTime = 60f;

	public int leaderboardsRankingTaskCompletedCount;

	public int tasksCompletedCount;

	/// <summary>
	/// History of every goal text built, appended by createTasksGroup each time a task panel is
	/// made.
	/// </summary>
	public List<string> goalsList;

	public bool disabledAmmoSpawning;

	public static System.Type nextLevelClass;

	public int totalStarsRecord;

	public int starsCollected;

	public static Sprite backgroundGroundSprite;

	public static Sprite backgroundWaterSprite;

	public static Sprite backgroundWavesSprite;

	public static int index;

	public static bool isScoreMode;

	public static System.Type levelClass;

	protected float lastProgressValue = 40000f;

	public bool forceShowSpawnPoints;

	public string goalTextFinal = string.Empty;

	public string forceGoalText = string.Empty;

	/// <summary>
	/// Score added per survival step in calculateCurrentSurvivalScore. It is static, so every level
	/// and mode share one step size.
	/// </summary>
	public static int scoreStep = 50000;

	/// <summary>
	/// Level score at the moment the current score goal was set. checkGoal subtracts it from both
	/// the score and the target, so the progress bar starts empty for each new target.
	/// </summary>
	public int goalScoreReduction;

	public int variationIndex;

	public static bool isHardMode;

	/// <summary>
	/// While false, update runs only its visual and cheat steps and holds timePassed at 0. setGoal
	/// and showGoalOnTop both clear it, so spawning stays off after a goal change until it is
	/// enabled again.
	/// </summary>
	public bool isSpawningEnabled;

	public bool isShortLevel;

	/// <summary>
	/// Suffix appended to every save key read here and used as the leaderboard name, so records are
	/// kept per level button.
	/// </summary>
	public static string buttonName = string.Empty;

	public static int indexName = -1;

	public float nukeTankDifficultyAdd;

	public bool nukeTargetAimsAllias;

	public bool addShieldsToEnemies;

	public int survivalModeTasksCompletedCount;

	public int survivalModeCrownsCompletedCount;

	public bool resetProgressWhenTowerDestroyed;

	private bool _resetProgressWhenUseOverdrive;

	private bool _resetProgressWhenHit;

	private bool _resetProgressWhenAllyDies;

	private bool _reduceProgressWhenAllyDies;

	private bool _resetProgressWhenShooting;

	private bool _resetProgressWhenNotShooting;

	public bool killingSoldiersOnlyCounts;

	/// <summary>
	/// Set per level and left for other code to read; nothing in this class changes it.
	/// </summary>
	public float comboSpeedMulti;

	public float comboLevelSpawnSpeedMulti;

	public bool allEnemiesImmortalToBullets;

	/// <summary>
	/// Number of endless steps reached. It drives calculateDifficulty, the score target, the boss
	/// goal text (1 picks the armored variants) and crowns (one per level above 3).
	/// </summary>
	public int survivalLevel;

	/// <summary>
	/// Wave that currently paces spawning. While it is null, update stops before the spawn logic.
	/// </summary>
	protected Wave wave;

	/// <summary>
	/// Queue consumed front-first by GetWave. It holds Wave objects plus one-shot entries (limits,
	/// factories, enemy lists) that nextWave applies as it passes them.
	/// </summary>
	protected List<FlxBasic> waves;

	/// <summary>
	/// Replay list holding only Wave objects. When the queue empties, these are reset and copied
	/// back in, so only waves repeat and one-shot entries apply once.
	/// </summary>
	protected List<FlxBasic> startWaves;

	protected bool isInfinite;

	/// <summary>
	/// Added to wave.maxEnemiesLimit in update's crowding check, so each extra loop allows one more
	/// unit of living difficulty before spawning slows.
	/// </summary>
	protected int waveLoopsCounter;

	/// <summary>
	/// Sum of difficulty over living enemies, recomputed every update by countTotalDifficulty;
	/// spawning slows when it reaches the wave's limit.
	/// </summary>
	public float currentDifficulty;

	/// <summary>
	/// Active per-type caps, at most one entry per type: nextWave overwrites the cap of a type it
	/// has seen before instead of adding a duplicate.
	/// </summary>
	protected List<EnemyLimit> enemyLimits;

	/// <summary>
	/// Picks the crowding slowdown in update (0.4 when set, 0.24 when not). setGoal and
	/// ConstructGoalText only ever set it to true.
	/// </summary>
	public bool isTimedLevel;

	protected NukeSpawner nukeSpawner;

	protected NukeSpawner nukeSpawner2;

	protected NukeSpawner nukeSpawner3;

	public int poisonGasesBlownOffCount;

	public int deflectedBullets;

	public bool isTowersDestroyingLevel;

	public Intensity lowIntensity;

	public Intensity medIntensity;

	public Intensity highIntensity;

	public static int starScore1;

	public static int starScore2;

	/// <summary>
	/// starScore3 becomes the score goal at survival level 2, and the score cheat adds a quarter of
	/// it each frame.
	/// </summary>
	public static int starScore3;

	/// <summary>
	/// Counts down toward zero in update; at or below zero a burst spawns, and spawnEnemies puts it
	/// back to 1. Setting it slightly negative forces a spawn on the next update.
	/// </summary>
	protected float spawnTimer;

	protected float pauseTimer;

	/// <summary>
	/// When false, kills of bullet enemies are ignored by enemyKilledSignal.
	/// </summary>
	public bool countAnyKillForProgress;

	public FlxSprite background;

	private FlxSprite background2;

	public FlxSprite waterBKG;

	protected List<EnemyFactory> enemyFactories;

	protected FlxSprite boss;

	public bool kamikazeSoldiersReleaseBullets;

	public bool autonukeTargetSpawnsShields;

	public bool autonukeTargetSpawnsSoldiers;

	public bool autonukeTargetSpawnsBullets;

	public bool autonukeTargetSpawnsGasBullets;

	public bool autonukeTargetSpawnsFire;

	public static AudioSource voice;

	/// <summary>
	/// Goal type codes matched against goalType by checkGoal, enemyKilledSignal, setGoal and
	/// ConstructGoalText. They are static fields, not constants, so they can be reassigned at run
	/// time.
	/// </summary>
	public static int GOAL_SURVIVE_X_SECONDS = 1;

	/// <summary>
	/// Has no initializer, so it is 0. That is also the default of goalType, so a level that never
	/// sets a goal type gets a kill-all goal.
	/// </summary>
	public static int GOAL_KILL_ALL;

	public static int GOAL_KILL_BEFORE_TIME_RUNS_OUT = 2;

	public static int GOAL_SURVIVE_X_SECS_IN_MIDDLE = 3;

	public static int GOAL_COLLECT_POWERUPS = 4;

	public static int GOAL_STEAL_POWERUPS = 5;

	public static int GOAL_SAVE_PUSSIES = 6;

	public static int GOAL_KILL_BOSS = 7;

	public static int GOAL_SCORE = 8;

	public static int GOAL_BLOW_OFF_POISON = 9;

	public static int GOAL_DEFLECT_BULLETS = 10;

	public static int GOAL_GATHER_ENERGY_FROM_TOWERS = 11;

	public static int GOAL_PROTECT_X_TOWERS = 12;

	public static int GOAL_USE_SPECIAL = 13;

	public static int GOAL_GRIND_EDGES = 14;

	public static int GOAL_KILL_WITH_PROPELLERS = 25;

	public static int GOAL_RAISE_COMBO = 26;

	public static int GOAL_REDUCE_COMBO_WITH_GODMODE = 27;

	public static int GOAL_FILL_SPECIAL = 28;

	public static int GOAL_KILL_WITH_GUN = 32;

	public static int GOAL_KILL_WITH_OVERDRIVE = 33;

	public static int GOAL_KILL_SOLDIERS_WITH_PROPELLERS = 35;

	/// <summary>
	/// One of the GOAL_ codes; it decides which counter checkGoal copies into
	/// currentProgressOfGoal.
	/// </summary>
	public int goalType;

	public float currentProgressOfGoal;

	/// <summary>
	/// Target that currentProgressOfGoal must reach. For score goals checkGoal lowers it by
	/// goalScoreReduction before comparing.
	/// </summary>
	public float goalCondition;

	public int bossIndex;

	/// <summary>
	/// Float, because soldier-only goals add 0.1 per soldier. A goalCondition of 2 on such a goal
	/// therefore needs twenty soldier kills.
	/// </summary>
	public float enemiesKilled;

	public float timePassed;

	public float grindEdgesTime;

	public float energyCollected;

	public bool isSoldiersSavingLevel;

	public float powerupsCollected;

	/// <summary>
	/// Ally deaths not yet handled. update consumes it: it resets progress or lowers catsSaved,
	/// then sets it back to 0.
	/// </summary>
	public int alliasDied;

	public int MIGpassed;

	protected float timePassedInMiddle;

	/// <summary>
	/// Zone for the survive-in-middle goals; while it is null, update neither counts time in the
	/// middle nor gives middle-zone score.
	/// </summary>
	protected FlxSprite middleZone;

	/// <summary>
	/// Last result of checkGoal: progress divided by target while the goal is unmet, and 1 once it
	/// is met.
	/// </summary>
	public float percentageComplete;

	public bool levelCompleted;

	public int catsSaved;

	private float showPropelerInfoTextCountdown = -1f;

	private float lastmx = -1000f;

	private float lastmy = -1000f;

	/// <summary>
	/// Font size of the last floating score text. A merged text takes this plus 1, capped at 52.
	/// </summary>
	private float lastSize = 20f;

	protected float balanceSpawnSpeedMulti = 1f;

	protected int waveCounter = 1;

	/// <summary>
	/// Time until the next ammo drop. spawnAmmoUpdate drains it at twice real time.
	/// </summary>
	protected float spawnAmmoTimer = 2f;

	/// <summary>
	/// Cool-down before update may force instant spawns when the screen is nearly empty; it starts
	/// at 3 seconds.
	/// </summary>
	protected float sinceLastInstantSpawnWhenEmptyScreenTimer = 3f;

	/// <summary>
	/// Progress value seen when the goal voice timer was last reset. A change of at least 1 from it
	/// counts as progress for updateGoalVoiceReplay.
	/// </summary>
	private float lastProgressValueForReplayVoiceCheck = 4000f;

	private string DCTforceGoalText = string.Empty;

	/// <summary>
	/// Panel settings stored by showGoalOnTop and read by createTasksGroup when it builds the next
	/// task panel.
	/// </summary>
	private bool DCTmoveToHud = true;

	private GoalType DCTgoalType = GoalType.TASKS;

	/// <summary>
	/// Leaderboard row just below the current score target, with its score overwritten by the
	/// target in getLeaderboardsGoalTargetText.
	/// </summary>
	public LeaderboardResult targetLeaderboardResultData;

	public string targetLeaderboardResultText;

	public int targetLeaderboardScore;

	/// <summary>
	/// Score target last used for the leaderboard goal text.
	/// </summary>
	public int wantedTargetScore;

	/// <summary>
	/// Crowns added to the saved totals during this run by startNextWaveInInfiniteLevels.
	/// </summary>
	public int starsGainedInThisRun;

	public int crownsGainedInThisRun;

	public int totalTasksFinishedInRowThisPlay;

	/// <summary>
	/// Each resetProgressWhen flag below is checked every frame in update, where it calls
	/// resetProgress. ConstructGoalText appends a matching condition line to the goal text.
	/// </summary>
	public bool resetProgressWhenUseOverdrive
	{
		get
		{
			return this._resetProgressWhenUseOverdrive;
		}
		set
		{
			this._resetProgressWhenUseOverdrive = value;
		}
	}

	public bool resetProgressWhenHit
	{
		get
		{
			return this._resetProgressWhenHit;
		}
		set
		{
			this._resetProgressWhenHit = value;
		}
	}

	public bool resetProgressWhenAllyDies
	{
		get
		{
			return this._resetProgressWhenAllyDies;
		}
		set
		{
			this._resetProgressWhenAllyDies = value;
		}
	}

	public bool reduceProgressWhenAllyDies
	{
		get
		{
			return this._reduceProgressWhenAllyDies;
		}
		set
		{
			this._reduceProgressWhenAllyDies = value;
		}
	}

	public bool resetProgressWhenShooting
	{
		get
		{
			return this._resetProgressWhenShooting;
		}
		set
		{
			this._resetProgressWhenShooting = value;
		}
	}

	public bool resetProgressWhenNotShooting
	{
		get
		{
			return this._resetProgressWhenNotShooting;
		}
		set
		{
			this._resetProgressWhenNotShooting = value;
		}
	}

	public float healthMulti
	{
		get
		{
			return this._healthMulti;
		}
		set {}
	}

	public float globalHealthMulti
	{
		get
		{
			return this._globalHealthMulti;
		}
		set
		{
			this._globalHealthMulti = 1f;
		}
	}

	/// <summary>
	/// Resets shared water-zone and task state and publishes this instance as Level._level before
	/// the lists are created. Normal difficulty is then applied as the baseline.
	/// </summary>
	public virtual void Construct()
	{
		TasksGroup.showingNewTasks = false;
		// Copies the static survival flag set before construction, so later changes to the static
		// do not affect a level already built.
		this.isSurvival = Level.isSurvivalStatic;
		WaterZone.waterZonesCounter = 0;
		WaterZone.zonesIndexes = new ChanceStruct<int>(new List<int>(), true);
		this.goalsList = new List<string>();
		base.Construct(0);
		Level._level = this;
		this.waves = new List<FlxBasic>();
		this.startWaves = new List<FlxBasic>();
		this.staticEnemiesSpawnTypes = new List<List<object>>();
		this.enemyLimits = new List<EnemyLimit>();
		this.enemyFactories = new List<EnemyFactory>();
		this.enemiesSpawnTypes = new List<List<object>>();
		this.currentEnemySpawnTypes = new Chance<object>(new List<object>(), true);
		this.setNormalDifficulty();
	}

	public virtual void OnStarted() {}

	/// <summary>
	/// Releases queued and replay entries before the base teardown, then drops the level's own
	/// references; the Wave objects are only dereferenced here.
	/// </summary>
	public override void destroy()
	{
		if (this.waves != null)
		{
			for (int i = 0; i < this.waves.Count; i++)
			{
				this.waves[i] = null;
			}
		}
		if (this.startWaves != null)
		{
			for (int j = 0; j < this.startWaves.Count; j++)
			{
				this.startWaves[j] = null;
			}
		}
		base.destroy();
		this.boss = null;
		this.background = null;
		this.wave = null;
		this.waves = null;
		this.startWaves = null;
		this.enemyFactories = null;
		this.staticEnemiesSpawnTypes = null;
		this.enemiesSpawnTypes = null;
		this.currentEnemySpawnTypes = null;
	}

	public void PlayStoryVoice(AudioSource s)
	{
		if (Level.voice != null)
		{
			Level.voice.stop();
			Level.voice = null;
		}
	}

	/// <summary>
	/// Counts one combo step for a hit at (_x, _y). The position parameters are not read here;
	/// amount is passed to the player's combo.
	/// </summary>
	public void addCombo(float _x, float _y, float amount = 1f)
	{
		Level.combo++;
		// player.combo grows only while below MAX_COMBO, but Level.combo counts every call.
		if (player.combo < player.MAX_COMBO)
		{
			player.addComboNew(amount);
		}
		float comboThreshold = 12f;
		// A power-up is released only if the cooldown is below zero, more than 12 steps have been
		// counted (so the 13th call since the last reset is the first that can trigger), at least
		// one power-up is unlocked and power-up spawning is enabled.
		if (game.timeSinceLastPowerUpSpawned < 0f && Level.combo > comboThreshold && player.unlockedPowerupsList.Count > 0 && Level._level.spawnPowerUpsEnabled)
		{
			Level.combo = 0;
			// The cooldown of 1 blocks further releases until it is below zero again, and the
			// count restarts at 0.
			game.timeSinceLastPowerUpSpawned = 1f;
			player.nextPowerUp.startFlyingToArena();
			player.createPowerUp(null);
			game.menu.comboShardsGroup.activate();
		}
		game.ammoCombo++;
		// Every combo step also counts toward GOAL_COLLECT_POWERUPS, because checkGoal reads
		// powerupsCollected for that goal.
		Level._level.powerupsCollected += 1f;
		game.menu.comboShardsGroup.notify(Level.combo);
	}

	/// <summary>
	/// Maps a button index to a compacted level index by subtracting more the higher it is. For
	/// example 2 stays 2, 3 becomes 2, 6 becomes 4, 10 becomes 8 and 11 becomes 8.
	/// </summary>
	public static int GetLevelIndex(int i)
	{
		int compactedIndex = i;
		if (compactedIndex > 10)
		{
			compactedIndex -= 3;
		}
		else if (compactedIndex >= 6)
		{
			compactedIndex -= 2;
		}
		else if (compactedIndex > 2)
		{
			compactedIndex--;
		}
		return compactedIndex;
	}

	/// <summary>
	/// Sets the live star count and the record to the same value.
	/// </summary>
	public void addGameStar(int starsCount)
	{
		this.starsCollected = (this.totalStarsRecord = starsCount);
	}

	/// <summary>
	/// Raises the star record by at most one step per call, based on completed goals. 0 becomes 1
	/// after one goal, 1 becomes 2 after more than one, and 2 becomes 3 after more than two. At 3,
	/// the award branch runs once when a new high score exists. starsCollected then mirrors the
	/// record.
	/// </summary>
	public void checkIsStarWon()
	{
		// Short levels skip the ladder, so their record only changes through addGameStar or the
		// leaderboard start.
		if (!this.isShortLevel)
		{
			if (this.totalStarsRecord == 3)
			{
				if (this.isNewHighscore && !this.spawnedHighscoreStar)
				{
					this.totalStarsRecord = 3;
					this.addGameStar(3);
					this.spawnedHighscoreStar = true;
				}
			}
			else if (this.totalStarsRecord == 2)
			{
				if (this.goalsCompletedCount > 2)
				{
					this.totalStarsRecord = 3;
					this.addGameStar(3);
					this.spawnedHighscoreStar = true;
				}
			}
			else if (this.totalStarsRecord == 1)
			{
				if (this.goalsCompletedCount > 1)
				{
					this.totalStarsRecord = 2;
					this.addGameStar(2);
					this.spawnedHighscoreStar = true;
				}
			}
			else if (this.totalStarsRecord == 0 && this.goalsCompletedCount > 0)
			{
				this.totalStarsRecord = 1;
				this.addGameStar(1);
				this.spawnedHighscoreStar = true;
			}
		}
		this.starsCollected = this.totalStarsRecord;
		// A new star record is one above the count held when the level started, not above the
		// previous call.
		if (this.starsCollectedOnStartOfLevel < this.starsCollected)
		{
			this.isNewStarsRecord = true;
		}
	}

	/// <summary>
	/// Adds points to the saved level score and shows them as floating text, merging with a nearby
	/// text when there is one. It returns the text shown, or null when nothing is shown.
	/// </summary>
	public GameText addScore(float totalPoints, float mx, float my, bool showText = true, bool isPropelerKill = false, bool isOnTopOfHUD = false)
	{
		// When scoring is off, no score is added and no text appears;
		// startNextWaveInInfiniteLevels turns scoring off while its clearing explosion runs.
		if (!game.scoringEnabled)
		{
			return null;
		}
		if (!game.addScore)
		{
			return null;
		}
		totalPoints *= 1f;
		// The cast drops the fraction, so 12.7 points adds 12.
		saveData.levelScore += (int)totalPoints;
		if (saveData.levelScore > game.currentHighScore)
		{
			this.isNewHighscore = true;
		}
		this.checkIsStarWon();
		// Past this point the score and star state are already updated; the remaining exits only
		// skip the floating text.
		if (Const.DISABLE_HUD_WHEN_TAKING_SCREENSHOTS)
		{
			return null;
		}
		if (!showText)
		{
			return null;
		}
		bool mergesIntoLastText = false;
		float velocityY = 0f;
		float startX = mx;
		float startY = my;
		// The start point is clamped to FadeText's minimum coordinates, so text near the top-left
		// edge starts inside the allowed area.
		if (startX < FadeText.MIN_START_X)
		{
			startX = FadeText.MIN_START_X;
		}
		if (startY < FadeText.MIN_START_Y)
		{
			startY = FadeText.MIN_START_Y;
		}
		float mergedTextX = startX;
		float mergedTextY = startY;
		// Takes the first live text within 200 px of the start point as the merge candidate. When
		// none is found, the text kept from the previous call stays the candidate.
		foreach (FadeText fadeText in game.fadeTextEffects.members)
		{
			if (fadeText != null && fadeText.exists && fadeText.distanceTo(startX, startY) < 200f)
			{
				this.lastScoreText = fadeText;
				break;
			}
		}
		FadeText scoreText;
		// A new pooled text is used when there is no candidate, the candidate no longer exists, or
		// it is more than 200 px away.
		if (this.lastScoreText == null || !this.lastScoreText.exists || this.lastScoreText.distanceTo(startX, startY) > 200f)
		{
			scoreText = game.fadeTextEffects.recycleFromThis(Tags.CREATE_TEXT);
			this.lastScoreText = null;
		}
		else
		{
			// Velocity and position are read before scoreText.reset() runs and are written back
			// after it, so a merged text keeps drifting from where it was.
			velocityY = this.lastScoreText.velocity.y;
			mergedTextX = this.lastScoreText._x;
			mergedTextY = this.lastScoreText._y;
			scoreText = this.lastScoreText;
			mergesIntoLastText = true;
		}
		if (mergedTextX < FadeText.MIN_START_X)
		{
			mergedTextX = FadeText.MIN_START_X;
		}
		if (mergedTextY < FadeText.MIN_START_Y)
		{
			mergedTextY = FadeText.MIN_START_Y;
		}
		if (!scoreText._constructed)
		{
			scoreText.Construct();
		}
		scoreText.reset();
		scoreText.width = 400f;
		// A fresh text shows the points alone, for example "+120" at size 40.
		if (!mergesIntoLastText)
		{
			scoreText.text = ("+" + totalPoints.ToString() + string.Empty);
			scoreText.size = 40f;
			scoreText._x = startX;
			scoreText._y = startY;
		}
		else
		{
			float shownPoints = 0f;
			// The shown text starts with "+", which float.TryParse accepts as a sign. So after
			// "+200", a further 300 points shows "+500".
			bool shownIsNumber = float.TryParse(this.lastScoreText.text, out shownPoints);
			if (shownIsNumber)
			{
				float mergedPoints = totalPoints + shownPoints;
				scoreText.text = "+" + mergedPoints.ToString();
			}
			else
			{
				scoreText.text = ("+" + totalPoints.ToString() + string.Empty);
			}
			scoreText.velocity.y = velocityY;
			// Each merge grows the text by 1 from the previous size, up to 52: 40, 41, 42 and so
			// on.
			scoreText.size = this.lastSize + 1f;
			if (scoreText.size > 52f)
			{
				scoreText.size = 52f;
			}
			scoreText._x = mergedTextX;
			scoreText._y = mergedTextY;
		}
		this.lastScoreText = null;
		// The text becomes the merge candidate for the next call.
		this.lastScoreText = scoreText;
		this.lastSize = scoreText.size;
		if (scoreText.renderedLeftX < FadeText.MIN_START_X)
		{
			scoreText.renderedLeftX = FadeText.MIN_START_X;
		}
		if (scoreText.renderedRightX > FlxG.height - 4f)
		{
			scoreText.renderedRightX = FlxG.height - 4f;
		}
		return scoreText;
	}

	/// <summary>
	/// Score is points × scoreMulti × 100 × player combo, rounded, and then made even. With
	/// scoreMulti 0.1 and combo 3, 2 points gives 60 and 2.5 points gives 75, which becomes 76.
	/// </summary>
	public int calculateScore(float points)
	{
		int score = 0;
		score = UMath.round(points * this.scoreMulti * 100f * player.combo);
		if (equal(score % 2, 1f, 0.0001f))
		{
			score++;
		}
		return score;
	}

	/// <summary>
	/// Only adds to totalDamageReceivedInLevel.
	/// </summary>
	public void increaseDifficultyByHealth(float damage)
	{
		this.totalDamageReceivedInLevel += damage;
	}

	/// <summary>
	/// Queues a normal wave. It goes into both the queue and the replay list, so it repeats when
	/// the queue runs out.
	/// </summary>
	protected virtual void addWave(float goalValue, float maxEnemiesLimit, float startSpawnSpeed = 1f, float endSpawnSpeed = -1f, int spawnNumberAtOnce = 1, int goalType = 0, float pauseLength = 1f)
	{
		Wave wave = FlxNew.Create<Wave>(false);
		wave.Construct(goalValue, maxEnemiesLimit, startSpawnSpeed, spawnNumberAtOnce, endSpawnSpeed, goalType, pauseLength);
		this.waves.Add(wave);
		this.startWaves.Add(wave);
	}

	/// <summary>
	/// Queues a peak wave defined by a spawn count and a threshold; like addWave it also goes into
	/// the replay list.
	/// </summary>
	protected virtual void addPeakWave(int enemiesToSpawn, int nextWaveWhenLessThan, float forceNextSpawnTime, float healthMulti = 0f, bool spawnFromSameSpot = false)
	{
		Wave wave = FlxNew.Create<Wave>(false);
		wave.Construct(enemiesToSpawn, nextWaveWhenLessThan, forceNextSpawnTime, healthMulti, spawnFromSameSpot);
		this.waves.Add(wave);
		this.startWaves.Add(wave);
	}

	/// <summary>
	/// The entries added by the next three methods go only into the queue. nextWave applies them
	/// once when it reaches them, and they are not replayed.
	/// </summary>
	protected void addEnemyFactory(EnemyFactory enemyFactory)
	{
		this.waves.Add(enemyFactory);
	}

	protected void addDelayedEnemySet(EnemyList enemyTypesList)
	{
		this.waves.Add(enemyTypesList);
	}

	protected void addEnemyLimit(EnemyLimit enemyLimit)
	{
		this.waves.Add(enemyLimit);
	}

	/// <summary>
	/// Takes the next queued entry. When the queue is empty, it resets every replay wave and
	/// refills the queue from a copy of the replay list first.
	/// </summary>
	protected FlxBasic GetWave()
	{
		if (this.waves.Count == 0)
		{
			for (int i = 0; i < this.startWaves.Count; i++)
			{
				FlxBasic startWave = this.startWaves[i];
				startWave.reset();
			}
			this.waves = this.startWaves.copy<FlxBasic>();
		}
		FlxBasic nextEntry = this.waves.shift<FlxBasic>();
		return nextEntry;
	}

	/// <summary>
	/// Pulls entries until a Wave comes up, applying each non-wave entry on the way. A limit
	/// updates or adds a per-type cap, a factory starts running, and an enemy list joins the spawn
	/// sets. Entries placed before a wave therefore take effect when that wave starts.
	/// </summary>
	protected virtual FlxBasic nextWave()
	{
		FlxBasic entry = this.GetWave();
		while (!(entry is Wave))
		{
			if (entry is EnemyLimit)
			{
				bool typeAlreadyLimited = false;
				for (int i = 0; i < this.enemyLimits.Count; i++)
				{
					EnemyLimit enemyLimit = this.enemyLimits[i];
					EnemyLimit newLimit = entry as EnemyLimit;
					if (enemyLimit.type == newLimit.type)
					{
						typeAlreadyLimited = true;
						enemyLimit.maxLimit = newLimit.maxLimit;
					}
				}
				if (!typeAlreadyLimited)
				{
					this.enemyLimits.Add(entry as EnemyLimit);
				}
			}
			else if (entry is EnemyFactory)
			{
				this.enemyFactories.Add(entry as EnemyFactory);
				EnemyFactory enemyFactory = entry as EnemyFactory;
				enemyFactory.reset();
				// A factory that does not stop normal spawning sets both timers just below zero,
				// so normal spawning fires on the next update.
				if (!enemyFactory.stopNormalSpawn)
				{
					this.pauseTimer = -0.01f;
					this.spawnTimer = -0.01f;
				}
			}
			else
			{
				if (entry is EnemyList)
				{
					EnemyList enemyList = entry as EnemyList;
					this.addEnemySet(enemyList.list);
				}
				else
				{
					this.addEnemySet((List<object>)(object)entry);
				}
			}
			entry = this.GetWave();
		}
		return entry;
	}

	/// <summary>
	/// Turns a kill into goal progress according to the goal type; goal types not listed here
	/// ignore kills.
	/// </summary>
	public virtual void enemyKilledSignal(Enemy enemy)
	{
		// Bullet enemies count only when countAnyKillForProgress is set.
		if (enemy.isBulletEnemy && !Level._level.countAnyKillForProgress)
		{
			return;
		}
		if (this.goalType == Level.GOAL_KILL_WITH_GUN)
		{
			if (enemy.deathType != Tags.PROPELER)
			{
				this.enemiesKilled += enemy.killValue;
			}
		}
		else if (this.goalType == Level.GOAL_KILL_ALL)
		{
			// In a kill-all goal, the tower-only mode counts one per enemy tagged "TESLA TOWER",
			// the soldier-only mode counts 0.1 per soldier, and otherwise each enemy adds its own
			// killValue.
			if (this.killingTowersOnlyCounts)
			{
				if (enemy.tag == "TESLA TOWER")
				{
					this.enemiesKilled += 1f;
				}
			}
			else if (this.killingSoldiersOnlyCounts)
			{
				if (enemy.isSoldier)
				{
					this.enemiesKilled += 0.1f;
				}
			}
			else
			{
				this.enemiesKilled += enemy.killValue;
			}
		}
		else if (this.goalType == Level.GOAL_KILL_WITH_OVERDRIVE)
		{
			// Overdrive kills are propeller kills made while the propeller is in fury mode.
			if (enemy.deathType == Tags.PROPELER && player.propeler.isInFuryMode)
			{
				this.enemiesKilled += enemy.killValue;
			}
		}
		else if (this.goalType == Level.GOAL_KILL_WITH_PROPELLERS)
		{
			if (enemy.deathType == Tags.PROPELER)
			{
				this.enemiesKilled += enemy.killValue;
			}
		}
		else if (this.goalType == Level.GOAL_KILL_SOLDIERS_WITH_PROPELLERS && enemy.isSoldier && enemy.deathType == Tags.PROPELER)
		{
			this.enemiesKilled += 0.1f;
		}
	}

	/// <summary>
	/// Drains the ammo timer at twice real time and refills it with 2 plus a random value up to 2.
	/// Drops therefore come 1 to 2 seconds apart.
	/// </summary>
	protected virtual void spawnAmmoUpdate()
	{
		this.spawnAmmoTimer -= 2f * timeElapsed;
		if (this.spawnAmmoTimer < 0f)
		{
			this.spawnAmmoTimer = 2f + randomRange(0f, 2f);
			float ringAngle = UMath.random() * 360f;
			int ammoCount = 3;
			float boxDistance = 10f;
			// The drop point lies at a random angle on a ring 40 px inside the distance from
			// centre to edge; three boxes spread 120° apart around it.
			float ringPointX = FlxG.center + lengthdir_x(FlxG.center - 40f, ringAngle);
			float ringPointY = FlxG.center + lengthdir_y(FlxG.center - 40f, ringAngle);
			for (int i = 0; i < ammoCount; i++)
			{
				Ammo ammo = game.ammoBoxes.recycleFromThis(0);
				if (!ammo._constructed)
				{
					ammo.Construct();
				}
				ammo.reset();
				ammo.setPositionOfAmmo(ringPointX + lengthdir_x(boxDistance, ringAngle + (float)i * (360f / (float)ammoCount)), ringPointY + lengthdir_y(boxDistance, ringAngle + (float)i * (360f / (float)ammoCount)));
				// Each following box sits up to 5 px farther from the drop point than the previous
				// one.
				boxDistance += UMath.random() * 5f;
			}
		}
	}

	private bool allowEnemySpawning()
	{
		return true;
	}

	/// <summary>
	/// Debug keys that swap the background; addBackground also removes the previous background and
	/// water layer.
	/// </summary>
	private void changeBackgroundCheat()
	{
		if (Controls.SETBACKGROUND1)
		{
			if (this.background != null)
			{
				game.backgroundLayer.remove(this.background, false);
			}
			if (this.waterBKG != null)
			{
				game.waterTiles.remove(this.waterBKG, false);
			}
			this.addBackground(Data.instance.SpriteLevelBackgroundNight, null, 1f, 1f, false);
		}
		else if (Controls.SETBACKGROUND2)
		{
			if (this.background != null)
			{
				game.backgroundLayer.remove(this.background, false);
			}
			if (this.waterBKG != null)
			{
				game.waterTiles.remove(this.waterBKG, false);
			}
			this.addBackground(Data.instance.SpriteLevelBackgroundGreen, null, 1f, 1f, false);
		}
	}

	/// <summary>
	/// Replays the goal voices when progress stalls. After 2 seconds without progress, the timer
	/// rises by elapsed time; while progress moves, it falls three times as fast, down to -4. From
	/// -4 it needs 10 more seconds past the 2-second stall, about 12 seconds in all, to pass 6.
	/// </summary>
	private void updateGoalVoiceReplay()
	{
		this.timeSinceLastProgressIncreased += timeElapsed;
		// Boss goals never count as stalled, so their voices are not replayed here.
		if (this.goalType == Level.GOAL_KILL_BOSS)
		{
			this.timeSinceLastProgressIncreased = 0f;
		}
		else if (UMath.abs(this.currentProgressOfGoal - this.lastProgressValueForReplayVoiceCheck) >= 1f)
		{
			this.lastProgressValueForReplayVoiceCheck = this.currentProgressOfGoal;
			this.timeSinceLastProgressIncreased = 0f;
		}
		if (this.timeSinceLastProgressIncreased > 2f)
		{
			this.repeatGoalVoiceTimer += timeElapsed;
		}
		else
		{
			this.repeatGoalVoiceTimer -= 3f * timeElapsed;
			if (this.repeatGoalVoiceTimer < -4f)
			{
				this.repeatGoalVoiceTimer = -4f;
			}
		}
		if (this.repeatGoalVoiceTimer > 6f)
		{
			this.playGoalVoices();
		}
	}

	/// <summary>
	/// Clears every progress-reset condition, so a level can set only the ones its next goal needs.
	/// </summary>
	protected void resetAllGoalConditions()
	{
		this.reduceProgressWhenAllyDies = false;
		this.resetProgressWhenAllyDies = false;
		this.resetProgressWhenUseOverdrive = false;
		this.resetProgressWhenTowerDestroyed = false;
		this.resetProgressWhenShooting = false;
		this.resetProgressWhenNotShooting = false;
		this.resetProgressWhenHit = false;
		this.resetProgressWhenAllyDies = false;
	}

	/// <summary>
	/// Plays each goal voice in order and puts the timer back to -4. If the player is gone, the
	/// level is completed or an end screen is up, it returns without resetting the timer, so it
	/// runs again on every call while the timer stays above 6.
	/// </summary>
	private void playGoalVoices()
	{
		if (!player.exists)
		{
			return;
		}
		if (Level._level.levelCompleted)
		{
			return;
		}
		if (game.endScreen != null)
		{
			return;
		}
		foreach (Func<AudioSource> func in Level._level.goalVoices)
		{
			Voices.playVoice(func);
		}
		this.repeatGoalVoiceTimer = -4f;
	}

	/// <summary>
	/// Per-frame level logic: visuals and cheats first, then progress-reset conditions, timers,
	/// goal check, wave changes, factories, and finally timed spawning.
	/// </summary>
	public override void update()
	{
		// In motorbike mode the background moves left at 3000 px per second with its copy attached
		// to its right edge, and it jumps back one width once it is fully off screen.
		if (Const.MOTORBIKE_MODE)
		{
			this.background.x -= timeElapsed * 3000f;
			this.background2.x = this.background.x + this.background.width;
			if (this.background.x < -this.background.width)
			{
				this.background.x += this.background.width;
			}
		}
		// The water layer circles the background by 2 px at 2 radians per second, one turn about
		// every 3.14 seconds. It uses real time, so it keeps moving independently of game time.
		if (this.waterBKG)
		{
			this.waterBKG.x = this.background.x + Mathf.Cos(Time.realtimeSinceStartup * 2f) * 2f;
			this.waterBKG.y = this.background.y + Mathf.Sin(Time.realtimeSinceStartup * 2f) * 2f;
		}
		// Score cheat: adds a quarter of starScore3 on every frame the key state holds.
		if (Controls.SCORECHEAT)
		{
			Level._level.addScore((float)Level.starScore3 * 0.25f, 200f, 200f, true, false, false);
		}
		if (this.speedMulti > 1f)
		{
			this.speedMulti = 1f;
		}
		this.changeBackgroundCheat();
		// Either gate stops the frame and zeroes timePassed. Survive goals therefore count only
		// while gameplay runs, spawning is enabled, the level has started, it is not completed and
		// the player exists. Because setGoal disables spawning, each new goal's timer starts over
		// when spawning resumes.
		if (!game.isGameplayEnabled || !this.isSpawningEnabled)
		{
			this.timePassed = 0f;
			return;
		}
		if (!game.levelStarted || this.levelCompleted || !player.exists)
		{
			this.timePassed = 0f;
			return;
		}
		if (this.resetProgressWhenUseOverdrive && player.propeler.isInFuryMode)
		{
			this.resetProgress();
		}
		// With both ally-death flags set, this reset consumes the death count first, so the
		// catsSaved reduction below sees zero.
		if (this.resetProgressWhenAllyDies && Level._level.alliasDied > 0)
		{
			Level._level.alliasDied = 0;
			this.resetProgress();
		}
		// Each ally death removes one saved cat, never going below zero, and the count is
		// consumed.
		if (this.reduceProgressWhenAllyDies && Level._level.alliasDied > 0)
		{
			this.catsSaved -= Level._level.alliasDied;
			if (this.catsSaved < 0)
			{
				this.catsSaved = 0;
			}
			Level._level.alliasDied = 0;
		}
		// These run every frame, so a non-stop-shooting goal sits at zero for as long as the
		// player is not firing.
		if (this.resetProgressWhenNotShooting && !player.isShooting)
		{
			this.resetProgress();
		}
		if (this.resetProgressWhenShooting && player.isShooting)
		{
			this.resetProgress();
		}
		this.updateGoalVoiceReplay();
		this.timeSinceLevelStarted += timeElapsed;
		// During the first second of active play only timePassed advances; goals, difficulty and
		// spawning wait.
		if (this.timeSinceLevelStarted < 1f)
		{
			if (game.endScreen == null)
			{
				this.timePassed += timeElapsed;
			}
			return;
		}
		if (game.endScreen == null)
		{
			this.timePassed += timeElapsed;
			// Time in the middle zone counts toward its goal and pays calculateScore(2) once per
			// full second; with scoreMulti 0.1 and combo 1 that is 20 points.
			if (this.middleZone != null && player.overlaps(this.middleZone, false, null))
			{
				this.timePassedInMiddle += timeElapsed;
				this.middleTimeScoring += timeElapsed;
				if (this.middleTimeScoring > 1f)
				{
					this.middleTimeScoring -= 1f;
					this.addScore((float)this.calculateScore(2f), player._x, player._y, true, false, false);
				}
			}
			if (player.hittingEdge)
			{
				this.grindEdgesTime += timeElapsed;
			}
		}
		// checkGoal may end the goal here, before spawning, so a goal met this frame can already
		// have reset progress or completed the level.
		this.percentageComplete = this.checkGoal();
		this.currentDifficulty = this.countTotalDifficulty();
		game.menu.NotifyProgress();
		this.sinceLastInstantSpawnWhenEmptyScreenTimer -= timeElapsed;
		// Once the 3-second cool-down has run out, any frame where living difficulty is under 0.9
		// forces a spawn, with the short entry marker if that is allowed.
		if (this.sinceLastInstantSpawnWhenEmptyScreenTimer < 0f && this.currentDifficulty < 0.9f)
		{
			this.spawnTimer = -0.1f;
			this.forceEnemySpawnWithoutEntryTimer = true;
		}
		if (this.wave == null)
		{
			return;
		}
		// A wave that reports its time is up is replaced before this frame's spawning.
		if (this.wave.signalTimePassed())
		{
			this.selectNextWave();
		}
		if (this.nukeSpawner != null)
		{
			this.nukeSpawner.update();
		}
		if (this.nukeSpawner2 != null)
		{
			this.nukeSpawner2.update();
		}
		if (this.nukeSpawner3 != null)
		{
			this.nukeSpawner3.update();
		}
		// Factories that no longer exist are set to null rather than removed, so the list keeps
		// its indices during the loop.
		for (int i = 0; i < this.enemyFactories.Count; i++)
		{
			EnemyFactory enemyFactory = this.enemyFactories[i];
			if (enemyFactory != null)
			{
				if (enemyFactory.exists && this.allowEnemySpawning())
				{
					enemyFactory.update();
					// A running factory that stops normal spawning puts the timer back to 1 on
					// each frame, which holds back regular spawns while it lasts.
					if (enemyFactory.stopNormalSpawn)
					{
						this.spawnTimer = 1f;
					}
				}
				else
				{
					this.enemyFactories[i] = null;
				}
			}
		}
		// Wave spawn rate before crowding slowdowns.
		float waveSpawnSpeed = this.wave.spawnSpeed;
		if (!this.wave.isPeak)
		{
			this.balanceSpawnSpeedMulti = scaleclamp(player.health, 0f, player.MAX_HEALTH, 0.7f, 1f);
			this.balanceSpawnSpeedMulti *= scaleclamp(this.totalDamageReceivedInLevel, 0f, 200f, 1f, 0.8f);
			float aheadOfScheduleMultiplier = scaleclamp(this.percentageComplete / (this.timePassed / this.totalLevelTime), 0.8f, 1.25f, 1f, 1.25f);
			this.balanceSpawnSpeedMulti *= aheadOfScheduleMultiplier;
			int enemyCapReduction = 0;
			if (aheadOfScheduleMultiplier > 1.2f)
			{
				enemyCapReduction--;
			}
			if (player.health < 33f || this.totalDamageReceivedInLevel > 100f)
			{
				enemyCapReduction++;
			}
			enemyCapReduction = 0;
			// Crowding check: once living difficulty reaches the wave's limit plus loop count, the
			// rate drops to 0.24 of its value, or 0.4 in timed levels. With a limit of 6 and no
			// loops, a difficulty sum of 6 triggers it.
			if (this.currentDifficulty >= this.wave.maxEnemiesLimit + (float)this.waveLoopsCounter - (float)enemyCapReduction)
			{
				if (!this.isTimedLevel)
				{
					waveSpawnSpeed *= 0.24f;
				}
				else
				{
					waveSpawnSpeed *= 0.4f;
				}
			}
		}
		else
		{
			int enemyCapReduction = 0;
			if (player.health < 33f)
			{
				enemyCapReduction++;
			}
			if (this.totalDamageReceivedInLevel > 80f)
			{
				enemyCapReduction++;
			}
			enemyCapReduction = 0;
			// Peak waves slow to a quarter once living difficulty reaches the same limit.
			if (this.currentDifficulty >= this.wave.maxEnemiesLimit + (float)this.waveLoopsCounter - (float)enemyCapReduction)
			{
				waveSpawnSpeed *= 0.25f;
			}
		}
		bool canSpawn = true;
		if (this.isTesting && enemies.countLiving() > 0)
		{
			canSpawn = false;
		}
		if (!canSpawn)
		{
			return;
		}
		// Waves that count living enemies spawn their whole enemiesToSpawn in one frame, once, and
		// then leave all further spawning to the wave itself.
		if (this.wave != null && this.wave.goalType == Wave.GOAL_ENEMIES_LIVING)
		{
			if (!this.wave.spawnedAll)
			{
				for (int j = 0; j < this.wave.enemiesToSpawn; j++)
				{
					this.spawnEnemies();
				}
				this.wave.spawnedAll = true;
			}
			return;
		}
		float num5 = 1f;
		this.balanceSpawnSpeedMulti = 1f;
		if (!player.isAlive)
		{
			this.balanceSpawnSpeedMulti *= 0.25f;
		}
		if (player.isAlive)
		{
			if (this.allowEnemySpawning())
			{
				// The timer only drains while the player is alive. The final rate is the product
				// of all the speed multipliers, including the wave rate waveSpawnSpeed.
				this.spawnTimer -= 0.8f * player.upgradeSpawningMulti * this.balanceSpawnSpeedMulti * this.extraSpawnSpeedMulti * this.globalSpawnSpeedMulti * (this.levelSpawnSpeedMulti + this.comboLevelSpawnSpeedMulti) * waveSpawnSpeed * num5 * timeElapsed;
			}
		}
		// When the timer runs out, the wave's burst size is spawned in this frame. spawnEnemies
		// puts the timer back to 1, or just below zero when a type cap blocks it.
		if (this.spawnTimer <= 0f)
		{
			for (int k = 0; k < this.wave.spawnNumberAtOnce; k++)
			{
				this.spawnEnemies();
			}
			this.forceEnemySpawnWithoutEntryTimer = false;
		}
	}

	/// <summary>
	/// Installs a new goal type and target and restarts the voice timers. Spawning is switched off
	/// here and must be enabled again before play resumes. With resetMenuProgress and a menu
	/// present, it also stores the panel settings for the next task panel.
	/// </summary>
	protected virtual void setGoal(int goalType, float goalCondition, bool resetMenuProgress = true, string forceGoalText = "")
	{
		this.timeSinceLastProgressIncreased = 0f;
		this.repeatGoalVoiceTimer = -4f;
		this.isSpawningEnabled = false;
		this.goalType = goalType;
		this.goalCondition = goalCondition;
		// Survive, middle-zone, tower-energy, tower-protection and edge-grinding goals make the
		// level timed; no goal type clears the flag here.
		if (goalType == Level.GOAL_SURVIVE_X_SECS_IN_MIDDLE)
		{
			this.isTimedLevel = true;
		}
		else if (goalType == Level.GOAL_SURVIVE_X_SECONDS || goalType == Level.GOAL_GATHER_ENERGY_FROM_TOWERS)
		{
			this.isTimedLevel = true;
		}
		else if (goalType == Level.GOAL_PROTECT_X_TOWERS)
		{
			this.isTimedLevel = true;
		}
		else if (goalType == Level.GOAL_GRIND_EDGES)
		{
			this.isTimedLevel = true;
		}
		this.forceGoalText = forceGoalText;
		if (resetMenuProgress && game.menu != null)
		{
			GoalType panelGoalType = GoalType.TASKS;
			if (!this.isTutorial)
			{
				// After three completed tasks outside the tutorial, score mode shows the
				// leaderboard panel instead of the task list.
				if (this.tasksCompletedCount >= 3)
				{
					if (Level.isScoreMode)
					{
						panelGoalType = GoalType.CLIMB_LEADERBOARDS;
					}
				}
			}
			this.showGoalOnTop(true, resetMenuProgress, panelGoalType);
		}
		this.DCTforceGoalText = forceGoalText;
		this.sinceSetGoalTextWasSetLastTimeTimer = 0f;
		this.setGoalTextAfterTimerComplete = true;
		this.callLeaderboards = true;
	}

	public virtual void onGoalCompleted() {}

	/// <summary>
	/// The next checkGoal treats the current goal as met and runs the end-of-progress handling.
	/// </summary>
	public void autoCompleteCheat()
	{
		this.autoCompleteFlag = true;
	}

	/// <summary>
	/// Boss progress is the share of health lost: a boss at 300 of 1000 health gives 0.7. With no
	/// boss it stays 0.
	/// </summary>
	protected virtual void calculateBossProgression()
	{
		if (this.boss != null)
		{
			this.currentProgressOfGoal = 1f - this.boss.health / this.boss.startHealth;
		}
		else
		{
			this.currentProgressOfGoal = 0f;
		}
	}

	/// <summary>
	/// Copies the counter that matches the goal type into currentProgressOfGoal, runs the
	/// end-of-progress handling when it reaches the target, and returns the progress ratio, or 1
	/// once the target is met.
	/// </summary>
	protected virtual float checkGoal()
	{
		if (UMath.abs(this.currentProgressOfGoal - this.lastProgressValue) >= 1f)
		{
			this.lastProgressValue = this.currentProgressOfGoal;
		}
		float goalTarget = this.goalCondition;
		if (this.goalType == Level.GOAL_KILL_ALL)
		{
			this.currentProgressOfGoal = this.enemiesKilled;
		}
		else if (this.goalType == Level.GOAL_KILL_WITH_PROPELLERS || this.goalType == Level.GOAL_KILL_SOLDIERS_WITH_PROPELLERS)
		{
			this.currentProgressOfGoal = this.enemiesKilled;
		}
		else if (this.goalType == Level.GOAL_KILL_WITH_GUN)
		{
			this.currentProgressOfGoal = this.enemiesKilled;
		}
		else if (this.goalType == Level.GOAL_SURVIVE_X_SECS_IN_MIDDLE || this.goalType == Level.GOAL_STEAL_POWERUPS)
		{
			this.currentProgressOfGoal = this.timePassedInMiddle;
		}
		else if (this.goalType == Level.GOAL_SURVIVE_X_SECONDS)
		{
			this.currentProgressOfGoal = this.timePassed;
		}
		else if (this.goalType == Level.GOAL_GATHER_ENERGY_FROM_TOWERS)
		{
			this.currentProgressOfGoal = this.energyCollected;
		}
		else if (this.goalType == Level.GOAL_RAISE_COMBO)
		{
			this.currentProgressOfGoal = player.combo;
		}
		else if (this.goalType == Level.GOAL_REDUCE_COMBO_WITH_GODMODE)
		{
			this.currentProgressOfGoal = player.totalComboReducedWithGodMode;
		}
		else if (this.goalType == Level.GOAL_PROTECT_X_TOWERS)
		{
			// Tower protection reads the number of living towers, so progress drops whenever one
			// is destroyed.
			this.currentProgressOfGoal = (float)game.teslaTowers.countLiving();
		}
		else if (this.goalType == Level.GOAL_COLLECT_POWERUPS)
		{
			this.currentProgressOfGoal = this.powerupsCollected;
		}
		else if (this.goalType == Level.GOAL_SAVE_PUSSIES)
		{
			this.currentProgressOfGoal = (float)this.catsSaved;
		}
		else if (this.goalType == Level.GOAL_KILL_BOSS)
		{
			this.calculateBossProgression();
		}
		else if (this.goalType == Level.GOAL_SCORE)
		{
			// Score goals measure only score gained since the goal was set. With a reduction of
			// 120000 and a target of 170000, a score of 145000 gives 25000 of 50000, a ratio of
			// 0.5.
			this.currentProgressOfGoal = (float)(saveData.levelScore - this.goalScoreReduction);
			goalTarget -= (float)this.goalScoreReduction;
		}
		else if (this.goalType == Level.GOAL_BLOW_OFF_POISON)
		{
			this.currentProgressOfGoal = (float)this.poisonGasesBlownOffCount;
		}
		else if (this.goalType == Level.GOAL_DEFLECT_BULLETS)
		{
			this.currentProgressOfGoal = (float)this.deflectedBullets;
		}
		else if (this.goalType == Level.GOAL_USE_SPECIAL)
		{
			this.currentProgressOfGoal = game.player.propeler.totalSpecialUsed;
		}
		else if (this.goalType == Level.GOAL_FILL_SPECIAL)
		{
			// Filling the special meter gives a fraction from 0 to 1, so this goal's target is
			// also a fraction.
			this.currentProgressOfGoal = game.player.special / game.player.MAX_SPECIAL;
		}
		else if (this.goalType == Level.GOAL_GRIND_EDGES)
		{
			this.currentProgressOfGoal = this.grindEdgesTime;
		}
		else if (this.goalType == Level.GOAL_KILL_WITH_OVERDRIVE)
		{
			this.currentProgressOfGoal = this.enemiesKilled;
		}
		if (this.autoCompleteFlag)
		{
			this.currentProgressOfGoal = goalTarget;
			this.autoCompleteFlag = false;
		}
		// Runs on every frame while progress is at or above the target. For endless levels the
		// handler resets progress, which stops the repeat.
		if (this.currentProgressOfGoal >= goalTarget)
		{
			this.endOfProgressHandler();
		}
		else
		{
			 return this.currentProgressOfGoal / goalTarget;
		}
		return 1f;
	}

	/// <summary>
	/// Short levels finish only when the collect-star win mode is on. All other levels advance to
	/// the next endless step.
	/// </summary>
	protected virtual void endOfProgressHandler()
	{
		if (this.isShortLevel)
		{
			if (Const.IS_COLLECT_STAR_TO_WIN)
			{
				this.levelCompleted = true;
				this.onGoalCompleted();
			}
		}
		else
		{
			this.startNextWaveInInfiniteLevels(true);
		}
	}

	/// <summary>
	/// Starts a run directly in the leaderboard phase. Stars are taken as 3; the survival level and
	/// score are restored from save; difficulty is recomputed; and a score goal is set above the
	/// saved target. For example, a saved level of 5 and a saved target of 400000 with a step of
	/// 50000 give a goal of 550000, measured as 0 to 150000.
	/// </summary>
	public void InitWhenStartingWithLeaderboards()
	{
		this.starsCollectedOnStartOfLevel = 3;
		this.starsCollected = 3;
		this.totalStarsRecord = 3;

		int startSurvivalLevel = saveData.read<int>(SaveData.MAX_SURVIVAL_LEVEL_REACHED + Level.buttonName);
		// This setting always starts from level 3, the first level that earns crowns.
		if (Const.SCORE_MODE_ALWAYS_STARTS_FROM_FIRST_CROWN)
		{
			startSurvivalLevel = 3;
		}
		this.survivalLevel = (this.goalsCompletedCount = (this.tasksCompletedCount = startSurvivalLevel));
		int savedScoreTarget = saveData.read<int>(SaveData.MAX_SURVIVAL_SCORETARGET_ACHIEVED + Level.buttonName);
		// The saved target becomes both the shown score and the base for the first new target.
		saveData.levelScore = (this.lastSurvivalScore = savedScoreTarget);
		game.menu.scoreText.text = Convert.ToString(saveData.levelScore);
		log(new object[]
		{
			savedScoreTarget,
			"maxsurvival reached"
		});
		this.calculateDifficulty();
		game.menu.setLawSprite(null);
		if (this.leaderboardData == null)
		{
			// The leaderboard must exist before the goal text is built, because
			// getLeaderboardsGoalTargetText reads it.
			this.createLeaderboard();
		}
		int scoreTarget = this.calculateCurrentSurvivalScore(0, 0);
		this.setGoal(Level.GOAL_SCORE, (float)scoreTarget, false, this.getLeaderboardsGoalTargetText());
		game.menu.ResetProgress(TXT.Get(TXT.CLIMB_THE_LEADERBOARDS), 12);
		this.lastSurvivalScore = scoreTarget;
		// The bar starts empty: checkGoal subtracts the restored score from both score and target.
		this.goalScoreReduction = saveData.levelScore;
	}

	/// <summary>
	/// Builds the leaderboard with a score seven steps ahead; in tutorials leaderboardData is left
	/// null.
	/// </summary>
	public void createLeaderboard()
	{
		if (Level._level.isTutorial)
		{
			return;
		}
		this.leaderboardData = new LeaderboardData(Level.buttonName, this.calculateCurrentSurvivalScore(7, 0));
	}

	/// <summary>
	/// Target = lastSurvivalScore + scoreStep × (survivalLevel + fix − 2). A positive add forces
	/// the step to 3 and adds add more growing steps. With a last target of 250000 and level 4, the
	/// result is 350000. With add 7, the result is the last target plus 29 × 50000, that is
	/// 1,450,000 more.
	/// </summary>
	private int calculateCurrentSurvivalScore(int add = 0, int fix = 0)
	{
		int step = this.survivalLevel + fix;
		if (add > 0)
		{
			step = 3;
		}
		int targetScore = this.lastSurvivalScore + Level.scoreStep * (step - 2);
		if (add > 0)
		{
			for (int i = 0; i < add; i++)
			{
				targetScore += Level.scoreStep * (step + i - 2);
			}
		}
		log(new object[]
		{
			"TESTING SURVIVAL MAX SCORE",
			this.survivalLevel,
			this.lastSurvivalScore,
			targetScore,
			Level.scoreStep
		});
		return targetScore;
	}

	/// <summary>
	/// Computes the current score target and picks the leaderboard row just below it, overwriting
	/// that row's score with the target. It then chooses text: climb to that rank when it beats the
	/// user's rank, a plain score goal otherwise, or beat your own record when the user is already
	/// first or unranked. It requires leaderboardData to exist.
	/// </summary>
	public string getLeaderboardsGoalTargetText()
	{
		int targetScore = this.calculateCurrentSurvivalScore(0, 0);
		this.targetLeaderboardScore = targetScore;
		this.targetLeaderboardResultData = this.leaderboardData.GetResultDataByRankBelowTargetScore(targetScore);
		this.targetLeaderboardResultData.score = targetScore;
		log(new object[]
		{
			" leaderboard data ",
			this.leaderboardData,
			this.leaderboardData.leaderboardName
		});
		if (this.leaderboardData.GetUsersResultData().rank > 1)
		{
			if (this.targetLeaderboardResultData.rank < this.leaderboardData.GetUsersResultData().rank)
			{
				this.targetLeaderboardResultText = string.Concat(new string[]
				{
					TXT.Get(TXT.CLIMB_LEADERBOARDS_GOAL_TEXT_PART_1),
					" #",
					this.targetLeaderboardResultData.rank.ToString(),
					"\n",
					TXT.Get(TXT.CLIMB_LEADERBOARDS_GOAL_TEXT_PART_2),
					"\n",
					targetScore.ToString(),
					" ",
					TXT.Get(TXT.CLIMB_LEADERBOARDS_GOAL_TEXT_PART_3)
				});
			}
			else
			{
				this.targetLeaderboardResultText = string.Concat(new string[]
				{
					TXT.Get(TXT.GOAL_TEXT_GET_SCORE_PART_1),
					" ",
					targetScore.ToString(),
					" ",
					TXT.Get(TXT.GOAL_TEXT_GET_SCORE_PART_2)
				});
			}
		}
		else
		{
			this.targetLeaderboardResultText = string.Concat(new string[]
			{
				TXT.Get(TXT.CLIMB_LEADERBOARDS_GOAL_TEXT_BEAT_OWN_RECORD_PART_1),
				"\n",
				targetScore.ToString(),
				" ",
				TXT.Get(TXT.CLIMB_LEADERBOARDS_GOAL_TEXT_BEAT_OWN_RECORD_PART_2)
			});
		}
		this.wantedTargetScore = targetScore;
		return this.targetLeaderboardResultText;
	}

	public string lastTargetLeaderboardResultText = string.Empty;

	public string lastCompletedLeaderboardResultText = string.Empty;

	public virtual void onGoalTextClicked() {}

	protected void setStartHealthMulti(float amount)
	{
		this.healthMulti = amount;
	}

	protected float startNukeTankHealthMulti = 1f;

	protected float startShootSpeedMulti = 1f;

	/// <summary>
	/// Enemy movement factor. update caps it at 1 on every frame, so calculateDifficulty can raise
	/// it above 1 only until the next update.
	/// </summary>
	public float speedMulti = 1f;

	/// <summary>
	/// Base spawn-rate factor in update, added to comboLevelSpawnSpeedMulti. calculateDifficulty
	/// rebuilds it from startLevelSpawnSpeed.
	/// </summary>
	public float levelSpawnSpeedMulti = 1f;

	/// <summary>
	/// Added to the spawn factor once per survival level in calculateDifficulty.
	/// </summary>
	protected float addSpawnMultiPerWave = 0.4f;

	/// <summary>
	/// Added to speedMulti once per survival level in calculateDifficulty.
	/// </summary>
	protected float addSpeedMultiPerWave = 0.1f;

	/// <summary>
	/// Appended to the built goal text, unless a forced text replaces the whole text.
	/// </summary>
	public string addAtEndOfGoalText = string.Empty;

	/// <summary>
	/// Lets spawnEnemyFinal shorten the spawn marker to 0.2 when update forces a spawn on a nearly
	/// empty screen.
	/// </summary>
	public bool forcingEnemySpawnWithoutEntryTimerAllowed = true;

	/// <summary>
	/// The setStart methods set both the current and the start value; calculateDifficulty later
	/// rebuilds speed and spawn rate from the start values.
	/// </summary>
	protected void setStartNukeTankHealthMulti(float amount)
	{
		this.startNukeTankHealthMulti = (this.nukeTankHealthMulti = amount);
	}

	protected void setStartShootSpeedMulti(float amount)
	{
		this.startShootSpeedMulti = (this.shootSpeedMulti = amount);
	}

	protected void setStartMovementSpeed(float amount)
	{
		this.speedMulti = (this.startSpeedMulti = amount);
	}

	protected void setStartLevelSpawningSpeed(float amount)
	{
		this.levelSpawnSpeedMulti = (this.startLevelSpawnSpeed = amount);
	}

	/// <summary>
	/// Baseline applied during Construct. Movement is 0.8, global spawn rate 0.6 and score factor
	/// 0.1; subclasses override these afterwards.
	/// </summary>
	protected void setNormalDifficulty()
	{
		this.startSpeedMulti = (this.speedMulti = 0.8f);
		this.globalSpawnSpeedMulti = 0.6f;
		this.scoreMulti = 0.1f;
	}

	/// <summary>
	/// Harder preset. It changes the current speedMulti but not startSpeedMulti, so the next
	/// calculateDifficulty rebuilds speed from the start value.
	/// </summary>
	protected void SetHardDifficulty(float _globalHealthMulti = 1.1f, float _speedMulti = 0.95f, float _globalSpawnSpeedMulti = 1.34f, float _damageMulti = 2f)
	{
		this.globalHealthMulti = _globalHealthMulti;
		this.speedMulti = _speedMulti;
		this.globalSpawnSpeedMulti = _globalSpawnSpeedMulti;
		this.damageMulti = _damageMulti;
	}

	/// <summary>
	/// Hook run first in startLevel, before the first wave and goal are set up.
	/// </summary>
	protected virtual void setStartDifficulty() {}

	/// <summary>
	/// Scales with survival level from the start values. With a start spawn rate of 1 at level 2,
	/// spawning becomes 1.8 and speed 0.8 + 0.2 = 1.0; update caps speed at 1.
	/// </summary>
	protected virtual void calculateDifficulty()
	{
		this.levelSpawnSpeedMulti = this.startLevelSpawnSpeed + this.addSpawnMultiPerWave * (float)this.survivalLevel;
		this.speedMulti = this.startSpeedMulti + (float)this.survivalLevel * this.addSpeedMultiPerWave;
		log(new object[]
		{
			"calculating difficulty"
		});
	}

	/// <summary>
	/// Advances an endless level after a goal is met. It saves the score, raises the task and
	/// survival counters and the difficulty, and clears the arena with an explosion that gives no
	/// score. It then either completes the level at the third task or sets the next score goal and
	/// awards crowns.
	/// </summary>
	protected virtual void startNextWaveInInfiniteLevels(bool increaseGoalCount = true)
	{
		log(new object[]
		{
			"SET START NEXT WAVE IN INFINITE LEVELS"
		});
		this.bossDestroyedPercentage = 0f;
		game.menu.setLawSprite(null);
		game.saveScore();
		this.tasksCompletedCount++;
		this.survivalLevel++;
		this.totalTasksFinishedInRowThisPlay++;
		this.calculateDifficulty();
		// Scoring stays off from here; the explosion also has giveScore cleared, so clearing the
		// arena adds nothing.
		game.scoringEnabled = false;
		StartEndNukeExplosion startEndNukeExplosion = game.startEndNukeExplosions.recycleFromThis(0);
		if (!startEndNukeExplosion._constructed)
		{
			startEndNukeExplosion.Construct();
		}
		startEndNukeExplosion.reset();
		FlxG.camera.shake(0.01f, 0.3f, null, true, 0);
		game.createWaterSplash(startEndNukeExplosion, 2.4f);
		startEndNukeExplosion.killAllAtEndOfExplosion = true;
		startEndNukeExplosion.giveScore = false;
		this.goalsCompletedCount++;
		this.checkIsStarWon();
		// At exactly three completed tasks the level ends here, and no new goal is set. A run
		// started from the leaderboard phase begins at the saved level, so when that is 3 or more
		// its count passes 3 and play continues.
		if (Level._level.tasksCompletedCount == 3)
		{
			int maxSurvivalLevelReached = saveData.read<int>(SaveData.MAX_SURVIVAL_LEVEL_REACHED + Level.buttonName);
			int maxScoreTargetAchieved = saveData.read<int>(SaveData.MAX_SURVIVAL_SCORETARGET_ACHIEVED + Level.buttonName);
			if (this.survivalLevel > maxSurvivalLevelReached)
			{
				saveData.save<int>(SaveData.MAX_SURVIVAL_LEVEL_REACHED + Level.buttonName, this.survivalLevel);
				// goalCondition still holds the target just met, because the new goal is set
				// below; that finished target is what gets saved.
				saveData.save<int>(SaveData.MAX_SURVIVAL_SCORETARGET_ACHIEVED + Level.buttonName, UMath.round(this.goalCondition));
			}
			Level._level.levelCompleted = true;
			return;
		}
		if (!increaseGoalCount)
		{
			return;
		}
		this.scoreAtStartOfWave = saveData.levelScore;
		this.resetProgress();
		// Survival level 2 aims at the third-star score, and it is saved as the best target when
		// it is higher.
		if (this.survivalLevel == 2)
		{
			this.setGoal(Level.GOAL_SCORE, (float)Level.starScore3, true, string.Empty);
			int maxScoreTargetAchieved = saveData.read<int>(SaveData.MAX_SURVIVAL_SCORETARGET_ACHIEVED + Level.buttonName);
			if (Level.starScore3 > maxScoreTargetAchieved)
			{
				saveData.save<int>(SaveData.MAX_SURVIVAL_SCORETARGET_ACHIEVED + Level.buttonName, Level.starScore3);
			}
		}
		else if (this.survivalLevel > 2)
		{
			// From level 3 on, each step chases a leaderboard target built on the previous one and
			// records a new best level with the target just met.
			Level._level.leaderboardsRankingTaskCompletedCount++;
			int maxSurvivalLevelReached = saveData.read<int>(SaveData.MAX_SURVIVAL_LEVEL_REACHED + Level.buttonName);
			int maxScoreTargetAchieved = saveData.read<int>(SaveData.MAX_SURVIVAL_SCORETARGET_ACHIEVED + Level.buttonName);
			if (this.survivalLevel > maxSurvivalLevelReached)
			{
				saveData.save<int>(SaveData.MAX_SURVIVAL_LEVEL_REACHED + Level.buttonName, this.survivalLevel);
				saveData.save<int>(SaveData.MAX_SURVIVAL_SCORETARGET_ACHIEVED + Level.buttonName, UMath.round(this.goalCondition));
			}
			int scoreTarget = this.calculateCurrentSurvivalScore(0, 0);
			this.setGoal(Level.GOAL_SCORE, (float)scoreTarget, true, this.getLeaderboardsGoalTargetText());
			this.lastSurvivalScore = scoreTarget;
			this.goalScoreReduction = saveData.levelScore;
			game.menu.ResetProgress(TXT.Get(TXT.CLIMB_THE_LEADERBOARDS), 12);
			if (this.survivalLevel == 3)
			{
				this.showNextWaveTransitionEffects("ENDLESS MODE\nGO FOR THE BEST HIGH SCORE!");
			}
			else
			{
				// The multiplier in the banner is level + 1, so level 4 shows "SCORE X5".
				this.showNextWaveTransitionEffects(TXT.Get(TXT.ENEMIES_RANK_UP) + "\nSCORE X" + Convert.ToString(this.survivalLevel + 1));
			}
			int storedCrowns = saveData.read<int>(SaveData.HIGHSCORE_STARS_COUNT + Level.buttonName);
			// Crowns are survival level minus 3. At level 5 with 1 crown saved, 1 crown is gained
			// and added to the totals.
			int earnedCrowns = this.survivalLevel - 3;
			int crownsGained = earnedCrowns - storedCrowns;
			if (earnedCrowns > Const.MAX_STARS_PER_LEVEL)
			{
				earnedCrowns = Const.MAX_STARS_PER_LEVEL;
			}
			int totalStars = saveData.read<int>(SaveData.TOTAL_STARS);
			if (earnedCrowns > storedCrowns)
			{
				this.starsGainedInThisRun += crownsGained;
				saveData.save<int>(SaveData.HIGHSCORE_STARS_COUNT + Level.buttonName, earnedCrowns);
				saveData.save<int>(SaveData.TOTAL_STARS, totalStars + crownsGained);
			}
			if (earnedCrowns >= 5)
			{
				Achievements.SendAchievement(Achievements.ACHIEVEMENT_CROWNS_5_ANY);
			}
			if (totalStars + crownsGained >= 25)
			{
				Achievements.SendAchievement(Achievements.ACHIEVEMENT_CROWNS_25);
			}
		}
	}

	/// <summary>
	/// Only stores the panel settings and stops spawning; the panel itself is built later by
	/// createTasksGroup from these settings.
	/// </summary>
	public void showGoalOnTop(bool moveToHud = true, bool resetMenuProgress = true, GoalType goalType = GoalType.TASKS)
	{
		this.isSpawningEnabled = false;
		this.DCTmoveToHud = moveToHud;
		this.DCTresetMenuProgress = resetMenuProgress;
		this.DCTgoalType = goalType;
	}

	/// <summary>
	/// Seconds spent in the middle zone that have not yet been paid out; each full second pays one
	/// score award and one second is removed.
	/// </summary>
	protected float middleTimeScoring;

	/// <summary>
	/// Seconds of active play. During the first second only timePassed advances; goal checks and
	/// spawning wait.
	/// </summary>
	private float timeSinceLevelStarted;

	private bool xx;

	/// <summary>
	/// Replays the goal voices when it passes 6. It is held at -4 after each play and after
	/// setGoal, so a replay needs a long stall.
	/// </summary>
	public float repeatGoalVoiceTimer;

	/// <summary>
	/// Seconds since goal progress last moved by at least 1; boss goals keep it at 0.
	/// </summary>
	private float timeSinceLastProgressIncreased;

	protected bool halfOfLevelFinished;

	protected int totalWaterZones;

	public void SetEnemySetIndex(int enemySetType) {}

	protected bool dontAutoSetGoalText;

	public bool callLeaderboards;

	public bool setGoalTextAfterTimerComplete;

	public float sinceSetGoalTextWasSetLastTimeTimer;

	private bool DCTresetMenuProgress;

	protected float normalDifficultyGoal;

	/// <summary>
	/// Set by autoCompleteCheat and consumed by the next checkGoal, which then treats the goal as
	/// met.
	/// </summary>
	private bool autoCompleteFlag;

	/// <summary>
	/// Score target of the last endless step; calculateCurrentSurvivalScore builds the next target
	/// on top of it.
	/// </summary>
	private int lastSurvivalScore;

	/// <summary>
	/// Builds the goal text and its voice list from the goal type, boss index and condition flags.
	/// A forced text replaces the whole result and skips the condition lines and their voices. Boss
	/// goals at survival level 1 use the armored texts.
	/// </summary>
	private string ConstructGoalText()
	{
		this.repeatGoalVoiceTimer = -2f;
		this.goalVoices = new List<Func<AudioSource>>();
		if (this.goalType == Level.GOAL_KILL_ALL)
		{
			this.goalText = TXT.Get(TXT.GOAL_TEXT_KILL_ALL);
			if (this.killingSoldiersOnlyCounts)
			{
				this.goalText = TXT.Get(TXT.GOAL_TEXT_KILL_SOLDIERS);
				this.goalVoices.Add(new Func<AudioSource>(Voices.PlayVoiceGoalSliceSoldiers));
			}
			else if (this.killingTowersOnlyCounts)
			{
				if (this.setFireSkinToAlarmTower)
				{
					this.goalText = TXT.Get(TXT.GOAL_TEXT_KILL_FIRE_TOWERS);
				}
				else
				{
					this.goalText = TXT.Get(TXT.GOAL_TEXT_KILL_SIGNAL_TOWERS);
				}
			}
			else
			{
				this.goalVoices.Add(new Func<AudioSource>(Voices.PlayVoiceGoalDestroyEnemies));
			}
		}
		else if (this.goalType == Level.GOAL_KILL_WITH_PROPELLERS)
		{
			this.goalText = TXT.Get(TXT.GOAL_TEXT_KILL_WITH_PROPELLERS);
			this.goalVoices.Add(new Func<AudioSource>(Voices.PlayVoiceGoalDestroyEnemies));
			this.goalVoices.Add(new Func<AudioSource>(Voices.PlayVoiceGoalWithPropellers));
		}
		else if (this.goalType == Level.GOAL_KILL_SOLDIERS_WITH_PROPELLERS)
		{
			this.goalText = TXT.Get(TXT.GOAL_TEXT_KILL_SOLDIERS_WITH_PROPELLERS);
			this.goalVoices.Add(new Func<AudioSource>(Voices.PlayVoiceGoalSliceSoldiers));
			this.goalVoices.Add(new Func<AudioSource>(Voices.PlayVoiceGoalWithPropellers));
		}
		else if (this.goalType == Level.GOAL_KILL_WITH_GUN)
		{
			this.goalText = TXT.Get(TXT.GOAL_TEXT_KILL_BY_SHOOTING);
			this.goalVoices.Add(new Func<AudioSource>(Voices.PlayVoiceDestroyEnemiesByShooting));
		}
		else if (this.goalType == Level.GOAL_SURVIVE_X_SECS_IN_MIDDLE)
		{
			this.goalText = TXT.Get(TXT.GOAL_TEXT_SURVIVE_IN_MIDDLE);
			this.isTimedLevel = true;
		}
		else if (this.goalType == Level.GOAL_SURVIVE_X_SECONDS || this.goalType == Level.GOAL_GATHER_ENERGY_FROM_TOWERS)
		{
			this.goalText = TXT.Get(TXT.GOAL_TEXT_SURVIVE);
			this.isTimedLevel = true;
			this.goalVoices.Add(new Func<AudioSource>(Voices.PlayVoiceGoalSurvive));
		}
		else if (this.goalType == Level.GOAL_PROTECT_X_TOWERS)
		{
			this.goalText = TXT.Get(TXT.GOAL_TEXT_PROTECT_TOWERS_PART_1) + " " + Convert.ToString(this.goalCondition) + " " + TXT.Get(TXT.GOAL_TEXT_PROTECT_TOWERS_PART_2);
			this.isTimedLevel = true;
		}
		else if (this.goalType == Level.GOAL_COLLECT_POWERUPS)
		{
			this.goalText = TXT.Get(TXT.GOAL_TEXT_COLLECT_PICKUPS);
			this.goalVoices.Add(new Func<AudioSource>(Voices.PlayVoiceGoalCollectPickups));
		}
		else if (this.goalType == Level.GOAL_BLOW_OFF_POISON)
		{
			this.goalText = TXT.Get(TXT.GOAL_TEXT_BLOW_POISON);
		}
		else if (this.goalType == Level.GOAL_DEFLECT_BULLETS)
		{
			this.goalText = TXT.Get(TXT.GOAL_TEXT_DEFLECT_BULLETS);
		}
		else if (this.goalType == Level.GOAL_SAVE_PUSSIES)
		{
			this.goalText = TXT.Get(TXT.GOAL_TEXT_SAVE_ALLIES);
		}
		else if (this.goalType == Level.GOAL_RAISE_COMBO)
		{
			// Below the maximum combo the text shows the number to reach; at or above it, the text
			// asks for the maximum.
			if (this.goalCondition < (float)player.MAX_COMBO)
			{
				this.goalText = TXT.Get(TXT.GOAL_TEXT_RAISE_COMBO) + Convert.ToString(this.goalCondition);
			}
			else
			{
				this.goalText = TXT.Get(TXT.GOAL_TEXT_RAISE_COMBO_MAX);
			}
		}
		else if (this.goalType == Level.GOAL_REDUCE_COMBO_WITH_GODMODE)
		{
			this.goalText = TXT.Get(TXT.GOAL_TEXT_REDUCE_COMBO);
		}
		else if (this.goalType == Level.GOAL_KILL_BOSS)
		{
			this.goalText = TXT.Get(TXT.GOAL_TEXT_DESTROY_BOSS);
			if (this.bossIndex == 0)
			{
				this.goalText = TXT.Get(TXT.GOAL_TEXT_DESTROY_BOSS_MAMOOTH);
				if (this.survivalLevel == 1)
				{
					this.goalText = TXT.Get(TXT.GOAL_TEXT_DESTROY_BOSS_ARMORED_MAMOOTH);
				}
				this.goalVoices.Add(new Func<AudioSource>(Voices.PlayVoiceGoalDestroyGeneralZhang));
			}
			if (this.bossIndex == 1)
			{
				this.goalText = TXT.Get(TXT.GOAL_TEXT_DESTROY_BOSS_SUBMAMMA);
				if (this.survivalLevel == 1)
				{
					this.goalText = TXT.Get(TXT.GOAL_TEXT_DESTROY_BOSS_ARMORED_SUBMAMMA);
				}
			}
			if (this.bossIndex == 2)
			{
				this.goalText = TXT.Get(TXT.GOAL_TEXT_DESTROY_ZEPELINO);
				if (this.survivalLevel == 1)
				{
					this.goalText = TXT.Get(TXT.GOAL_TEXT_DESTROY_ARMORED_ZEPELINO);
				}
			}
			if (this.bossIndex == 3)
			{
				this.goalText = TXT.Get(TXT.GOAL_TEXT_DESTROY_BOSS_ALIEN_LORD);
				if (this.survivalLevel == 1)
				{
					this.goalText = TXT.Get(TXT.GOAL_TEXT_DESTROY_BOSS_ARMORED_ALIEN_LORD);
				}
			}
			if (this.bossIndex == 4)
			{
				this.goalText = TXT.Get(TXT.GOAL_TEXT_DESTROY_BOSS_ALIEN_OMEGA);
				if (this.survivalLevel == 1)
				{
					this.goalText = TXT.Get(TXT.GOAL_TEXT_DESTROY_BOSS_ARMORED_ALIEN_OMEGA);
				}
			}
		}
		else if (this.goalType == Level.GOAL_SCORE)
		{
			this.goalText = TXT.Get(TXT.GOAL_TEXT_GET_SCORE_PART_1) + "\n" + this.goalCondition.ToString() + " " + TXT.Get(TXT.GOAL_TEXT_GET_SCORE_PART_2);
			this.goalVoices.Add(new Func<AudioSource>(Voices.PlayVoiceGoalScorePoints));
		}
		else if (this.goalType == Level.GOAL_USE_SPECIAL)
		{
			this.goalText = TXT.Get(TXT.GOAL_TEXT_USE_OVERDRIVE);
		}
		else if (this.goalType == Level.GOAL_FILL_SPECIAL)
		{
			this.goalText = TXT.Get(TXT.GOAL_TEXT_FILL_OVERDRIVE);
		}
		else if (this.goalType == Level.GOAL_GRIND_EDGES)
		{
			this.goalText = TXT.Get(TXT.GOAL_TEXT_GRIND_EDGES);
			this.isTimedLevel = true;
		}
		else if (this.goalType == Level.GOAL_KILL_WITH_OVERDRIVE)
		{
			this.goalText = TXT.Get(TXT.GOAL_TEXT_KILL_WITH_OVERDRIVE);
			this.goalVoices.Add(new Func<AudioSource>(Voices.PlayVoiceGoalDestroyEnemiesWithOverdrive));
		}
		string lineBreak = "\n";
		this.goalText += this.addAtEndOfGoalText;
		if (this.forceGoalText != string.Empty)
		{
			this.goalText = this.forceGoalText;
		}
		else
		{
			// Any active reset or reduce condition marks the text as having a negative condition;
			// each active one then adds its own line.
			if (this.resetProgressWhenAllyDies || this.reduceProgressWhenAllyDies || this.resetProgressWhenNotShooting || this.resetProgressWhenShooting || this.resetProgressWhenTowerDestroyed || this.resetProgressWhenHit || this.resetProgressWhenUseOverdrive || this.resetProgressWhenAllyDies)
			{
				this.goalText += Const.NEGATIVE_CONDITION_MARKER;
			}
			if (this.resetProgressWhenShooting)
			{
				this.goalText = this.goalText + lineBreak + TXT.Get(TXT.GOAL_TEXT_CONDITION_WITHOUT_SHOOTING);
				this.goalVoices.Add(new Func<AudioSource>(Voices.PlayVoiceGoalWithoutShooting));
			}
			if (this.resetProgressWhenNotShooting)
			{
				this.goalText = this.goalText + lineBreak + TXT.Get(TXT.GOAL_TEXT_CONDITION_WHILE_SHOOTING_NON_STOP);
				this.goalVoices.Add(new Func<AudioSource>(Voices.PlayVoiceGoalWhileShootingNonStop));
			}
			if (this.resetProgressWhenAllyDies)
			{
				this.goalText = this.goalText + lineBreak + TXT.Get(TXT.GOAL_TEXT_CONDITION_WITHOUT_SINGLE_ALLY_DEAD);
			}
			if (this.resetProgressWhenTowerDestroyed)
			{
				this.goalText = this.goalText + lineBreak + TXT.Get(TXT.GOAL_TEXT_CONDITION_WITHOUT_DESTROYING_TOWERS);
			}
			if (this.resetProgressWhenHit)
			{
				this.goalText = this.goalText + lineBreak + TXT.Get(TXT.GOAL_TEXT_CONDITION_RESET_WHEN_HIT);
				this.goalVoices.Add(new Func<AudioSource>(Voices.PlayVoiceGoalWithoutLosingLife));
			}
			if (this.resetProgressWhenUseOverdrive)
			{
				this.goalText = this.goalText + lineBreak + TXT.Get(TXT.GOAL_TEXT_CONDITION_WITHOUT_USING_OVERDRIVE);
				this.goalVoices.Add(new Func<AudioSource>(Voices.PlayVoiceGoalWithoutUsingOverdrive));
			}
			if (this.reduceProgressWhenAllyDies)
			{
				if (this.goalType == Level.GOAL_SAVE_PUSSIES)
				{
					this.goalText = this.goalText + lineBreak + TXT.Get(TXT.GOAL_TEXT_CONDITION_DONT_ALLOW_ALIES_TO_DIE_WHEN_SAVING_ALLIES);
				}
				else
				{
					this.goalText = this.goalText + lineBreak + TXT.Get(TXT.GOAL_TEXT_CONDITION_DONT_ALLOW_ALIES_TO_DIE_WHEN_OTHER_GOALS_ACTIVE);
				}
			}
		}
		// This setting empties the voice list, so playGoalVoices plays nothing.
		if (Const.REMOVE_GOAL_VOICES)
		{
			this.goalVoices = new List<Func<AudioSource>>();
		}
		return this.goalText;
	}

	/// <summary>
	/// Reuses the current panel when it exists and no new tasks are being shown, cleaning it and
	/// moving it back to the centre. Otherwise it clears the new-tasks flag and builds a fresh
	/// panel.
	/// </summary>
	public TasksGroup createGoalTasksUI()
	{
		if (this.goalTextWarning != null && !TasksGroup.showingNewTasks)
		{
			this.goalTextWarning.clean();
			this.goalTextWarning.returnFrameToCenter();
		}
		else
		{
			if (TasksGroup.showingNewTasks)
			{
				if (this.goalTextWarning != null)
				{
					this.goalTextWarning.clean();
				}
				TasksGroup.showingNewTasks = false;
			}
			this.createTasksGroup();
		}
		return this.goalTextWarning;
	}

	/// <summary>
	/// Rebuilds the goal text, removes any previous panel from the HUD, and creates a new panel
	/// from the stored settings. The panel is added to the HUD, published as game.goalText, and its
	/// text is appended to goalsList.
	/// </summary>
	public void createTasksGroup()
	{
		this.ConstructGoalText();
		TasksGroup tasksGroup = this.goalTextWarning;
		if (tasksGroup != null)
		{
			tasksGroup.clean();
			game.HUDLayer.remove(tasksGroup, false);
			tasksGroup = null;
		}
		this.goalTextWarning = FlxNew.CreateText<TasksGroup>(false);
		this.goalTextWarning.Construct(tasksGroup, this.DCTmoveToHud, this.DCTresetMenuProgress, 80f, this.DCTgoalType, false);
		game.HUDLayer.add(this.goalTextWarning);
		this.goalsList.Add(Level._level.goalText);
		game.goalText = this.goalTextWarning;
	}

	/// <summary>
	/// Base values kept for calculateDifficulty, which adds per-level increments to them instead of
	/// compounding the current values.
	/// </summary>
	protected float startLevelSpawnSpeed;

	protected float startSpeedMulti;

	/// <summary>
	/// Task panel shown now. createGoalTasksUI reuses it or replaces it, and createTasksGroup
	/// removes the old one from the HUD.
	/// </summary>
	public TasksGroup goalTextWarning;

	public float bossDestroyedPercentage;

	public EnemyBoss2 levelBoss2;

	public bool killingTowersOnlyCounts;

	/// <summary>
	/// Voice clips queued by playGoalVoices, built alongside the goal text in ConstructGoalText.
	/// </summary>
	public List<Func<AudioSource>> goalVoices;

	public int scoreAtStartOfWave;

	/// <summary>
	/// Every enemy set added by the level. spawnEnemies copies it into enemiesSpawnTypes when that
	/// working list runs out.
	/// </summary>
	protected List<List<object>> staticEnemiesSpawnTypes;

	/// <summary>
	/// Sets not yet used in the current round; spawnEnemies takes one out each time the current set
	/// is exhausted.
	/// </summary>
	protected List<List<object>> enemiesSpawnTypes;

	/// <summary>
	/// Weighted pool of enemy types or factory templates for the set in use; spawnEnemies draws
	/// from it.
	/// </summary>
	protected Chance<object> currentEnemySpawnTypes;

	/// <summary>
	/// Position of the first enemy spawned for a same-spot wave; selectNextWave clears it.
	/// </summary>
	protected Point lastSpawnSpot;

	/// <summary>
	/// Static counter for spawnEnemy's repeated spawns; it goes back to 0 once a group's
	/// spawnCounter is reached.
	/// </summary>
	public static int spawnMultiCounter;

	/// <summary>
	/// Plays the survival next-wave sound; the text argument is not used here.
	/// </summary>
	protected virtual void showNextWaveTransitionEffects(string t)
	{
		SFX.SurvivalNextWaveNotify();
	}

	/// <summary>
	/// Zeroes every goal counter, including the propeller's special-use total, through this
	/// instance and again through Level._level. Score and boss health are not touched, so score
	/// goals depend on goalScoreReduction instead.
	/// </summary>
	public virtual void resetProgress()
	{
		this.currentProgressOfGoal = 0f;
		this.deflectedBullets = (this.catsSaved = (this.poisonGasesBlownOffCount = 0));
		this.enemiesKilled = (this.timePassedInMiddle = (this.timePassed = (this.energyCollected = (this.powerupsCollected = (game.player.propeler.totalSpecialUsed = (this.grindEdgesTime = 0f))))));
		Level._level.enemiesKilled = 0f;
		Level._level.timePassed = 0f;
		Level._level.catsSaved = 0;
		Level._level.currentProgressOfGoal = 0f;
		Level._level.percentageComplete = 0f;
	}

	/// <summary>
	/// Plain ratio of progress to condition, without the score reduction that checkGoal applies.
	/// </summary>
	public float getGoalProgress()
	{
		return this.currentProgressOfGoal / this.goalCondition;
	}

	/// <summary>
	/// Sums difficulty over existing enemies and also stores the sum in currentDifficulty.
	/// </summary>
	protected float countTotalDifficulty()
	{
		this.currentDifficulty = 0f;
		for (int i = 0; i < enemies.members.Count; i++)
		{
			Enemy enemy = enemies.members[i];
			if (enemy != null && enemy.exists)
			{
				this.currentDifficulty += enemy.difficulty;
			}
		}
		return this.currentDifficulty;
	}

	/// <summary>
	/// True at the first cap whose type matches and whose living count has reached its maximum. The
	/// count uses reflection because countLivingOfType is generic and the type is only known at run
	/// time.
	/// </summary>
	public bool isEnemyLimitReached(System.Type enemyType)
	{
		for (int i = 0; i < this.enemyLimits.Count; i++)
		{
			EnemyLimit enemyLimit = this.enemyLimits[i];
			if (enemyType == enemyLimit.type)
			{
				FlxTypedGroup<Enemy> group = enemies;
				int livingCount = (int)group.GetType().GetMethod("countLivingOfType").MakeGenericMethod(new System.Type[]
				{
					enemyType
				}).Invoke(group, null);
				if (livingCount >= enemyLimit.maxLimit)
				{
					bool result = true;
					return result;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Picks one entry from the current enemy set and spawns it, or starts a copy of a factory
	/// template. When the set runs out, another set is taken from the working list, which is
	/// refilled from all sets once empty, so every set is used before any repeats. Nothing happens
	/// while no sets are queued.
	/// </summary>
	protected void spawnEnemies()
	{
		if (this.staticEnemiesSpawnTypes.Count == 0)
		{
			return;
		}
		if (this.currentEnemySpawnTypes.getLength() == 0)
		{
			if (this.enemiesSpawnTypes.Count == 0)
			{
				this.enemiesSpawnTypes = this.staticEnemiesSpawnTypes.copy<List<object>>();
			}
			this.currentEnemySpawnTypes = new Chance<object>(this.enemiesSpawnTypes.chooseAndRemove<List<object>>(), true);
		}
		object rndElement = this.currentEnemySpawnTypes.getRndElement(false, false);
		if (!(rndElement is EnemyFactory))
		{
			System.Type type = rndElement as System.Type;
			for (int i = 0; i < this.enemyLimits.Count; i++)
			{
				EnemyLimit enemyLimit = this.enemyLimits[i];
				// Caps are enforced only for waves whose enemiesToSpawn is below 1.2. A capped
				// pick sets the timer just below zero, so the next update draws again.
				if (this.wave.enemiesToSpawn < 1.2f && rndElement == enemyLimit.type)
				{
					FlxTypedGroup<Enemy> group = enemies;
					int livingCount = (int)group.GetType().GetMethod("countLivingOfType").MakeGenericMethod(new System.Type[]
					{
						type
					}).Invoke(group, null);
					if (livingCount >= enemyLimit.maxLimit)
					{
						this.spawnTimer = -0.1f;
						return;
					}
				}
			}
			this.spawnEnemyFinal(type);
		}
		else
		{
			// A fresh factory is built from the template, so the template stays in the set and can
			// be drawn again.
			EnemyFactory templateFactory = rndElement as EnemyFactory;
			EnemyFactory newFactory = null;
			if (templateFactory is EnemyFactory)
			{
				newFactory = FlxNew.Create<EnemyFactory>(false);
			}
			newFactory.Construct(templateFactory.enemyType, templateFactory.numberOfEnemiesToSpawn, templateFactory.spawnDelay, templateFactory.spawnFromSameSpot, templateFactory.stopNormalSpawn, templateFactory.spawnRadius, null, -1000f, null);
			this.enemyFactories.Add(newFactory);
		}
		this.spawnTimer = 1f;
	}

	/// <summary>
	/// Spawns one enemy, scales its health by the wave's factor (100 becomes 150 at 1.5), and
	/// applies forced timing and same-spot placement. If the spawn ends the wave, it moves on to
	/// the next wave at once.
	/// </summary>
	protected virtual void spawnEnemyFinal(System.Type enemyType2)
	{
		Enemy enemy = this.spawnEnemy(enemyType2, true);
		if (enemy != null)
		{
			enemy.health = enemy.startHealth * this.wave.healthMulti;
			if (this.forceEnemySpawnWithoutEntryTimer && this.forcingEnemySpawnWithoutEntryTimerAllowed)
			{
				enemy.startSpawnMarkerTimer = 0.2f;
			}
			// In same-spot waves the first enemy records its position. Later ones land 20 to 60 px
			// from it, at 180° from the angle PH.angleTowards gives from the centre to the spot,
			// with up to 70° of spread either way; enemies in a water zone are not moved.
			if (this.wave.spawnFromSameSpot)
			{
				if (this.lastSpawnSpot != null && enemy.waterZone == null)
				{
					float spawnAngle = PH.angleTowards(FlxG.center, FlxG.center, this.lastSpawnSpot.x, this.lastSpawnSpot.y) + 180f + randomRange(70f, -70f);
					float spawnDistance = 20f + UMath.random() * 40f;
					enemy._x = this.lastSpawnSpot.x + lengthdir_x(spawnDistance, spawnAngle);
					enemy._y = this.lastSpawnSpot.y + lengthdir_y(spawnDistance, spawnAngle);
				}
				else
				{
					this.lastSpawnSpot = new Point(enemy._x, enemy._y, 0f, 0);
				}
			}
			this.waveFinished = this.wave.signalEnemySpawn(enemy);
			if (this.waveFinished)
			{
				this.selectNextWave();
			}
		}
	}

	/// <summary>
	/// Result of the last Wave.signalEnemySpawn; when true, spawnEnemyFinal moves on to the next
	/// wave at once.
	/// </summary>
	protected bool waveFinished;

	/// <summary>
	/// Raised by update when the screen is nearly empty and cleared after the next burst;
	/// spawnEnemyFinal reads it to shorten the spawn marker.
	/// </summary>
	public bool forceEnemySpawnWithoutEntryTimer;

	/// <summary>
	/// Clears the shared spawn spot and sets pauseTimer from the living difficulty. If the queue is
	/// empty, it only refills it from the replay list and keeps the current wave; the next call
	/// then advances.
	/// </summary>
	protected void selectNextWave()
	{
		this.lastSpawnSpot = null;
		this.pauseTimer = this.countTotalDifficulty() * 1.5f;
		if (this.waves.Count == 0)
		{
			for (int i = 0; i < this.startWaves.Count; i++)
			{
				FlxBasic startWave = this.startWaves[i];
				startWave.reset();
			}
			this.waves = this.startWaves.copy<FlxBasic>();
			return;
		}
		this.wave = null;
		this.wave = (this.nextWave() as Wave);
		this.waveCounter++;
	}

	/// <summary>
	/// Takes an enemy from its type's pool and adds it to the enemies group once. While the group's
	/// spawnCounter is above the shared counter, it calls itself again: with a spawnCounter of 3,
	/// three enemies come out and the first is returned. The type must be one that getEnemyGroup
	/// handles.
	/// </summary>
	public virtual Enemy spawnEnemy(System.Type enemyType, bool checkLimit = true)
	{
		Enemy enemyGroup = this.getEnemyGroup(enemyType);
		if (!enemyGroup.addedToEnemies)
		{
			enemies.add(enemyGroup);
			enemyGroup.addedToEnemies = true;
		}
		Level.spawnMultiCounter++;
		if (enemyGroup.spawnCounter > Level.spawnMultiCounter)
		{
			this.spawnEnemy(enemyType, checkLimit);
		}
		else
		{
			Level.spawnMultiCounter = 0;
		}
		return enemyGroup;
	}

	/// <summary>
	/// Maps a runtime type to its pool. Each branch takes a recycled instance, constructs it only
	/// the first time, resets it and returns it. Unknown types give null.
	/// </summary>
	protected Enemy getEnemyGroup(System.Type enemyType)
	{
		if (enemyType == typeof(AirPlane))
		{
			AirPlane airPlane = game.standardAirplanes.recycleFromThis(0);
			if (!airPlane._constructed)
			{
				airPlane.Construct();
			}
			airPlane.reset();
			return airPlane;
		}
		if (enemyType == typeof(AirplaneSmall))
		{
			AirplaneSmall airplaneSmall = game.smallAirplanes.recycleFromThis(0);
			if (!airplaneSmall._constructed)
			{
				airplaneSmall.Construct();
			}
			airplaneSmall.reset();
			return airplaneSmall;
		}
		if (enemyType == typeof(AirPlaneBigAvenger))
		{
			AirPlaneBigAvenger airPlaneBigAvenger = game.airplaneBigAvengers.recycleFromThis(0);
			if (!airPlaneBigAvenger._constructed)
			{
				airPlaneBigAvenger.Construct();
			}
			airPlaneBigAvenger.reset();
			return airPlaneBigAvenger;
		}
		if (enemyType == typeof(Passer))
		{
			Passer passer = game.passers.recycleFromThis(0);
			if (!passer._constructed)
			{
				passer.Construct();
			}
			passer.reset();
			return passer;
		}
		if (enemyType == typeof(AirPlaneAvoidsWhenNear))
		{
			AirPlaneAvoidsWhenNear airPlaneAvoidsWhenNear = game.airplanesAvoidsWhenNear.recycleFromThis(0);
			if (!airPlaneAvoidsWhenNear._constructed)
			{
				airPlaneAvoidsWhenNear.Construct();
			}
			airPlaneAvoidsWhenNear.reset();
			return airPlaneAvoidsWhenNear;
		}
		if (enemyType == typeof(BasicTank))
		{
			BasicTank basicTank = game.basicTanks.recycleFromThis(0);
			if (!basicTank._constructed)
			{
				basicTank.Construct();
			}
			basicTank.reset();
			return basicTank;
		}
		if (enemyType == typeof(TankEdgeSpreadShoot))
		{
			TankEdgeSpreadShoot tankEdgeSpreadShoot = game.edgeShootingTanks.recycleFromThis(0);
			if (!tankEdgeSpreadShoot._constructed)
			{
				tankEdgeSpreadShoot.Construct();
			}
			tankEdgeSpreadShoot.reset();
			return tankEdgeSpreadShoot;
		}
		if (enemyType == typeof(PoisonTank))
		{
			PoisonTank poisonTank = game.poisonTanks.recycleFromThis(0);
			if (!poisonTank._constructed)
			{
				poisonTank.Construct();
			}
			poisonTank.reset();
			return poisonTank;
		}
		if (enemyType == typeof(BigTank))
		{
			BigTank bigTank = game.bigTanks.recycleFromThis(0);
			if (!bigTank._constructed)
			{
				bigTank.Construct();
			}
			bigTank.reset();
			return bigTank;
		}
		if (enemyType == typeof(BasicCameraEnemy))
		{
			BasicCameraEnemy basicCameraEnemy = game.basicCameras.recycleFromThis(0);
			if (!basicCameraEnemy._constructed)
			{
				basicCameraEnemy.Construct();
			}
			basicCameraEnemy.reset();
			return basicCameraEnemy;
		}
		if (enemyType == typeof(CameraEnemyTeleportsOnProximity))
		{
			CameraEnemyTeleportsOnProximity cameraEnemyTeleportsOnProximity = game.teleportingCameras.recycleFromThis(0);
			if (!cameraEnemyTeleportsOnProximity._constructed)
			{
				cameraEnemyTeleportsOnProximity.Construct();
			}
			cameraEnemyTeleportsOnProximity.reset();
			return cameraEnemyTeleportsOnProximity;
		}
		if (enemyType == typeof(CameraEnemyShooter))
		{
			CameraEnemyShooter cameraEnemyShooter = game.shootingCameras.recycleFromThis(0);
			if (!cameraEnemyShooter._constructed)
			{
				cameraEnemyShooter.Construct();
			}
			cameraEnemyShooter.reset();
			return cameraEnemyShooter;
		}
		if (enemyType == typeof(Chinook))
		{
			Chinook chinook = game.chinooks.recycleFromThis(0);
			if (!chinook._constructed)
			{
				chinook.Construct();
			}
			chinook.reset();
			return chinook;
		}
		if (enemyType == typeof(Zepelin))
		{
			Zepelin zepelin = game.zepelins.recycleFromThis(0);
			if (!zepelin._constructed)
			{
				zepelin.Construct();
			}
			zepelin.reset();
			return zepelin;
		}
		if (enemyType == typeof(EnemyMine))
		{
			EnemyMine enemyMine = game.enemyMines.recycleFromThis(0);
			if (!enemyMine._constructed)
			{
				enemyMine.Construct();
			}
			enemyMine.reset();
			return enemyMine;
		}
		if (enemyType == typeof(MissileSubmarine))
		{
			MissileSubmarine homingMissileSubmarine = game.homingMissileSubmarines.recycleFromThis(0);
			if (!homingMissileSubmarine._constructed)
			{
				homingMissileSubmarine.Construct();
			}
			homingMissileSubmarine.reset();
			return homingMissileSubmarine;
		}
		if (enemyType == typeof(RowMissileSubmarine))
		{
			RowMissileSubmarine rowMissileSubmarine = game.rowMissileSubmarines.recycleFromThis(0);
			if (!rowMissileSubmarine._constructed)
			{
				rowMissileSubmarine.Construct();
			}
			rowMissileSubmarine.reset();
			return rowMissileSubmarine;
		}
		if (enemyType == typeof(LaserSubmarine))
		{
			LaserSubmarineArmored laserSubmarineArmored = LaserSubmarineArmored.group.recycleFromThis(0);
			if (!laserSubmarineArmored._constructed)
			{
				laserSubmarineArmored.Construct();
			}
			laserSubmarineArmored.reset();
			return laserSubmarineArmored;
		}
		if (enemyType == typeof(SoldierAlien))
		{
			SoldierAlien soldierAlien = SoldierAlien.group.recycleFromThis(0);
			if (!soldierAlien._constructed)
			{
				soldierAlien.Construct();
			}
			soldierAlien.reset();
			return soldierAlien;
		}
		if (enemyType == typeof(SoldierDoesntShoot))
		{
			SoldierDoesntShoot soldierDoesntShoot = SoldierDoesntShoot.group.recycleFromThis(0);
			if (!soldierDoesntShoot._constructed)
			{
				soldierDoesntShoot.Construct();
			}
			soldierDoesntShoot.reset();
			return soldierDoesntShoot;
		}
		if (enemyType == typeof(SoldierArmored))
		{
			SoldierArmored soldierArmored = SoldierArmored.group.recycleFromThis(0);
			if (!soldierArmored._constructed)
			{
				soldierArmored.Construct();
			}
			soldierArmored.reset();
			return soldierArmored;
		}
		if (enemyType == typeof(LaserSubmarineArmored))
		{
			LaserSubmarineArmored laserSubmarineArmored = LaserSubmarineArmored.group.recycleFromThis(0);
			if (!laserSubmarineArmored._constructed)
			{
				laserSubmarineArmored.Construct();
			}
			laserSubmarineArmored.reset();
			return laserSubmarineArmored;
		}
		if (enemyType == typeof(SoldierSwimmerArmored))
		{
			SoldierSwimmerArmored soldierSwimmerArmored = SoldierSwimmerArmored.group.recycleFromThis(0);
			if (!soldierSwimmerArmored._constructed)
			{
				soldierSwimmerArmored.Construct();
			}
			soldierSwimmerArmored.reset();
			return soldierSwimmerArmored;
		}
		// Boss types get a fresh group on every call, replacing the static one, so each spawn
		// builds a new boss. The level is passed with an as cast, which gives null when this level
		// is not a LevelSnowFinalBoss.
		if (enemyType == typeof(EnemyBoss2))
		{
			EnemyBoss2.group = FlxNew.Create<FlxTypedGroupEnemyBoss2>(false);
			EnemyBoss2.group.Construct(0);
			EnemyBoss2 enemyBoss = EnemyBoss2.group.recycleFromThis(0);
			if (!enemyBoss._constructed)
			{
				enemyBoss.Construct(this as LevelSnowFinalBoss);
			}
			enemyBoss.reset();
			return enemyBoss;
		}
		if (enemyType == typeof(FinalEnemyBoss2))
		{
			FinalEnemyBoss2.group = FlxNew.Create<FlxTypedGroupFinalEnemyBoss2>(false);
			FinalEnemyBoss2.group.Construct(0);
			FinalEnemyBoss2 finalEnemyBoss = FinalEnemyBoss2.group.recycleFromThis(0);
			if (!finalEnemyBoss._constructed)
			{
				finalEnemyBoss.Construct(this as LevelSnowFinalBoss);
			}
			finalEnemyBoss.reset();
			return finalEnemyBoss;
		}
		if (enemyType == typeof(EnemySideTurret))
		{
			EnemySideTurret enemySideTurret = EnemySideTurret.group.recycleFromThis(0);
			if (!enemySideTurret._constructed)
			{
				enemySideTurret.Construct();
			}
			enemySideTurret.reset();
			return enemySideTurret;
		}
		if (enemyType == typeof(BossTank))
		{
			BossTank bossTank = BossTank.group.recycleFromThis(0);
			if (!bossTank._constructed)
			{
				bossTank.Construct();
			}
			bossTank.reset();
			return bossTank;
		}
		if (enemyType == typeof(BossTankArmored))
		{
			BossTankArmored bossTankArmored = BossTankArmored.group.recycleFromThis(0);
			if (!bossTankArmored._constructed)
			{
				bossTankArmored.Construct();
			}
			bossTankArmored.reset();
			return bossTankArmored;
		}
		if (enemyType == typeof(BigLaserSubmarineArmored))
		{
			BigLaserSubmarineArmored bigLaserSubmarineArmored = BigLaserSubmarineArmored.group.recycleFromThis(0);
			if (!bigLaserSubmarineArmored._constructed)
			{
				bigLaserSubmarineArmored.Construct();
			}
			bigLaserSubmarineArmored.reset();
			return bigLaserSubmarineArmored;
		}
		if (enemyType == typeof(LaserSubmarineOnlyAttacksAfterShot))
		{
			LaserSubmarineOnlyAttacksAfterShot laserSubmarineOnlyAttacksAfterShot = game.laserSubmarinesnlyAttacksAfterShot.recycleFromThis(0);
			if (!laserSubmarineOnlyAttacksAfterShot._constructed)
			{
				laserSubmarineOnlyAttacksAfterShot.Construct();
			}
			laserSubmarineOnlyAttacksAfterShot.reset();
			return laserSubmarineOnlyAttacksAfterShot;
		}
		if (enemyType == typeof(BigLaserSubmarine))
		{
			BigLaserSubmarine bigLaserSubmarine = game.bigLaserSubmarines.recycleFromThis(0);
			if (!bigLaserSubmarine._constructed)
			{
				bigLaserSubmarine.Construct();
			}
			bigLaserSubmarine.reset();
			return bigLaserSubmarine;
		}
		if (enemyType == typeof(ZepelinBig))
		{
			ZepelinBig zepelinBig = game.bigZepelins.recycleFromThis(0);
			if (!zepelinBig._constructed)
			{
				zepelinBig.Construct();
			}
			zepelinBig.reset();
			return zepelinBig;
		}
		if (enemyType == typeof(ZepelinBigArmored))
		{
			ZepelinBigArmored zepelinBigArmored = ZepelinBigArmored.group.recycleFromThis(0);
			if (!zepelinBigArmored._constructed)
			{
				zepelinBigArmored.Construct();
			}
			zepelinBigArmored.reset();
			return zepelinBigArmored;
		}
		if (enemyType == typeof(LaserSubmarineSmall))
		{
			LaserSubmarineSmall laserSubmarineSmall = game.laserSubmarineSmall.recycleFromThis(0);
			if (!laserSubmarineSmall._constructed)
			{
				laserSubmarineSmall.Construct();
			}
			laserSubmarineSmall.reset();
			return laserSubmarineSmall;
		}
		if (enemyType == typeof(LaserSubmarineRot))
		{
			LaserSubmarineRot laserSubmarineRot = game.laserSubmarinesRot.recycleFromThis(0);
			if (!laserSubmarineRot._constructed)
			{
				laserSubmarineRot.Construct();
			}
			laserSubmarineRot.reset();
			return laserSubmarineRot;
		}
		if (enemyType == typeof(EnemyShield))
		{
			EnemyShield enemyShield = EnemyShield.group.recycleFromThis(0);
			if (!enemyShield._constructed)
			{
				enemyShield.Construct();
			}
			enemyShield.reset();
			return enemyShield;
		}
		if (enemyType == typeof(LaserSubmarineRot2))
		{
			LaserSubmarineRot2 laserSubmarineRot2 = game.laserSubmarinesRot2.recycleFromThis(0);
			if (!laserSubmarineRot2._constructed)
			{
				laserSubmarineRot2.Construct();
			}
			laserSubmarineRot2.reset();
			return laserSubmarineRot2;
		}
		if (enemyType == typeof(MIG))
		{
			MIG mig = game.MIGs.recycleFromThis(0);
			if (!mig._constructed)
			{
				mig.Construct();
			}
			mig.reset();
			return mig;
		}
		if (enemyType == typeof(MultiShotTank))
		{
			MultiShotTank multiShotTank = game.multiShotTanks.recycleFromThis(0);
			if (!multiShotTank._constructed)
			{
				multiShotTank.Construct();
			}
			multiShotTank.reset();
			return multiShotTank;
		}
		if (enemyType == typeof(LaserTank))
		{
			LaserTank laserTank = game.laserTanks.recycleFromThis(0);
			if (!laserTank._constructed)
			{
				laserTank.Construct();
			}
			laserTank.reset();
			return laserTank;
		}
		if (enemyType == typeof(NukeTank))
		{
			NukeTank nukeTank = game.nukeTanks.recycleFromThis(0);
			if (!nukeTank._constructed)
			{
				nukeTank.Construct();
			}
			nukeTank.reset();
			return nukeTank;
		}
		if (enemyType == typeof(NukeTankBullets))
		{
			NukeTankBullets nukeTankBullets = game.nukeBulletTanks.recycleFromThis(0);
			if (!nukeTankBullets._constructed)
			{
				nukeTankBullets.Construct();
			}
			nukeTankBullets.reset();
			return nukeTankBullets;
		}
		if (enemyType == typeof(PoisonNukeTank))
		{
			PoisonNukeTank poisonNukeTank = game.poisonNukeTanks.recycleFromThis(0);
			if (!poisonNukeTank._constructed)
			{
				poisonNukeTank.Construct();
			}
			poisonNukeTank.reset();
			return poisonNukeTank;
		}
		if (enemyType == typeof(Saucer))
		{
			Saucer saucer = game.saucers.recycleFromThis(0);
			if (!saucer._constructed)
			{
				saucer.Construct();
			}
			saucer.reset();
			return saucer;
		}
		if (enemyType == typeof(StarShip))
		{
			StarShip starShip = game.starships.recycleFromThis(0);
			if (!starShip._constructed)
			{
				starShip.Construct();
			}
			starShip.reset();
			return starShip;
		}
		if (enemyType == typeof(TeslaTower))
		{
			TeslaTower teslaTower = game.teslaTowers.recycleFromThis(0);
			if (!teslaTower._constructed)
			{
				teslaTower.Construct();
			}
			teslaTower.reset();
			return teslaTower;
		}
		if (enemyType == typeof(MissileSubmarineMissile))
		{
			MissileSubmarineMissile missileSubmarineMissile = game.missileSubmarineMissiles.recycleFromThis(0);
			if (!missileSubmarineMissile._constructed)
			{
				missileSubmarineMissile.Construct();
			}
			missileSubmarineMissile.reset();
			return missileSubmarineMissile;
		}
		if (enemyType == typeof(ZepelinBossMissile))
		{
			ZepelinBossMissile zepelinBossMissile = ZepelinBossMissile.group.recycleFromThis(0);
			if (!zepelinBossMissile._constructed)
			{
				zepelinBossMissile.Construct();
			}
			zepelinBossMissile.reset();
			return zepelinBossMissile;
		}
		if (enemyType == typeof(ZepelinMissile))
		{
			ZepelinMissile zepelinMissile = game.zepelinMissiles.recycleFromThis(0);
			if (!zepelinMissile._constructed)
			{
				zepelinMissile.Construct();
			}
			zepelinMissile.reset();
			return zepelinMissile;
		}
		if (enemyType == typeof(NukeMissile))
		{
			NukeMissile nukeMissile = game.nukeMissiles.recycleFromThis(0);
			if (!nukeMissile._constructed)
			{
				nukeMissile.Construct();
			}
			nukeMissile.reset();
			return nukeMissile;
		}
		if (enemyType == typeof(ThunderPlane))
		{
			ThunderPlane thunderPlane = game.thunderPlanes.recycleFromThis(0);
			if (!thunderPlane._constructed)
			{
				thunderPlane.Construct();
			}
			thunderPlane.reset();
			return thunderPlane;
		}
		if (enemyType == typeof(Soldier))
		{
			Soldier soldier = game.soldiers.recycleFromThis(0);
			if (!soldier._constructed)
			{
				soldier.Construct();
			}
			soldier.reset();
			return soldier;
		}
		if (enemyType == typeof(SoldierKamikazeBasic))
		{
			SoldierKamikazeBasic soldierKamikazeBasic = game.soldiersKamikazeBasics.recycleFromThis(0);
			if (!soldierKamikazeBasic._constructed)
			{
				soldierKamikazeBasic.Construct();
			}
			soldierKamikazeBasic.reset();
			return soldierKamikazeBasic;
		}
		if (enemyType == typeof(SoldierSwimmer))
		{
			SoldierSwimmer soldierSwimmer = game.soldierSwimmers.recycleFromThis(0);
			if (!soldierSwimmer._constructed)
			{
				soldierSwimmer.Construct();
			}
			soldierSwimmer.reset();
			return soldierSwimmer;
		}
		if (enemyType == typeof(PoisonSoldierSwimmer))
		{
			PoisonSoldierSwimmer poisonSoldierSwimmer = game.poisonSoldierSwimmers.recycleFromThis(0);
			if (!poisonSoldierSwimmer._constructed)
			{
				poisonSoldierSwimmer.Construct();
			}
			poisonSoldierSwimmer.reset();
			return poisonSoldierSwimmer;
		}
		if (enemyType == typeof(MiniTeslaTower))
		{
			MiniTeslaTower miniTeslaTower = game.miniTeslaTowers.recycleFromThis(0);
			if (!miniTeslaTower._constructed)
			{
				miniTeslaTower.Construct();
			}
			miniTeslaTower.reset();
			return miniTeslaTower;
		}
		if (enemyType == typeof(PoisonSoldier))
		{
			PoisonSoldier poisonSoldier = game.poisonSoldiers.recycleFromThis(0);
			if (!poisonSoldier._constructed)
			{
				poisonSoldier.Construct();
			}
			poisonSoldier.reset();
			return poisonSoldier;
		}
		if (enemyType == typeof(EnemyBaseSpawner))
		{
			EnemyBaseSpawner enemyBaseSpawner = game.enemyBaseSpawner.recycleFromThis(0);
			if (!enemyBaseSpawner._constructed)
			{
				enemyBaseSpawner.Construct();
			}
			enemyBaseSpawner.reset();
			return enemyBaseSpawner;
		}
		if (enemyType == typeof(EnemyRandomSpawner))
		{
			EnemyRandomSpawner enemyRandomSpawner = game.enemyRandomSpawner.recycleFromThis(0);
			if (!enemyRandomSpawner._constructed)
			{
				enemyRandomSpawner.Construct();
			}
			enemyRandomSpawner.reset();
			return enemyRandomSpawner;
		}
		if (enemyType == typeof(EnemyConstructCore))
		{
			EnemyConstructCore enemyConstructCore = game.enemyConstructCores.recycleFromThis(0);
			if (!enemyConstructCore._constructed)
			{
				enemyConstructCore.Construct();
			}
			enemyConstructCore.reset();
			return enemyConstructCore;
		}
		if (enemyType == typeof(EnemyConstructCoreGrower))
		{
			EnemyConstructCoreGrower enemyConstructCoreGrower = game.enemyConstructGrowers.recycleFromThis(0);
			if (!enemyConstructCoreGrower._constructed)
			{
				enemyConstructCoreGrower.Construct();
			}
			enemyConstructCoreGrower.reset();
			return enemyConstructCoreGrower;
		}
		if (enemyType == typeof(EnemyBoss2Ext))
		{
			EnemyBoss2Ext enemyBoss2Ext = game.enemyBoss2Ext.recycleFromThis(0);
			if (!enemyBoss2Ext._constructed)
			{
				enemyBoss2Ext.Construct();
			}
			enemyBoss2Ext.reset();
			return enemyBoss2Ext;
		}
		if (enemyType == typeof(EnemyBoss2ExtGuns))
		{
			EnemyBoss2ExtGuns enemyBoss2ExtGuns = EnemyBoss2ExtGuns.group.recycleFromThis(0);
			if (!enemyBoss2ExtGuns._constructed)
			{
				enemyBoss2ExtGuns.Construct();
			}
			enemyBoss2ExtGuns.reset();
			return enemyBoss2ExtGuns;
		}
		if (enemyType == typeof(EnemyBoss2ExtShields))
		{
			EnemyBoss2ExtShields enemyBoss2ExtShields = game.enemyBoss2ExtShields.recycleFromThis(0);
			if (!enemyBoss2ExtShields._constructed)
			{
				enemyBoss2ExtShields.Construct();
			}
			enemyBoss2ExtShields.reset();
			return enemyBoss2ExtShields;
		}
		if (enemyType == typeof(EnemyBoss2ExtRandom))
		{
			EnemyBoss2ExtRandom enemyBoss2ExtRandom = game.enemyBoss2ExtRandom.recycleFromThis(0);
			if (!enemyBoss2ExtRandom._constructed)
			{
				enemyBoss2ExtRandom.Construct();
			}
			enemyBoss2ExtRandom.reset();
			return enemyBoss2ExtRandom;
		}
		if (enemyType == typeof(EnemyBoss2ExtRandom2))
		{
			EnemyBoss2ExtRandom2 enemyBoss2ExtRandom2 = EnemyBoss2ExtRandom2.group.recycleFromThis(0);
			if (!enemyBoss2ExtRandom2._constructed)
			{
				enemyBoss2ExtRandom2.Construct();
			}
			enemyBoss2ExtRandom2.reset();
			return enemyBoss2ExtRandom2;
		}
		if (enemyType == typeof(EnemyBoss2ExtRandom3))
		{
			EnemyBoss2ExtRandom3 enemyBoss2ExtRandom3 = EnemyBoss2ExtRandom3.group.recycleFromThis(0);
			if (!enemyBoss2ExtRandom3._constructed)
			{
				enemyBoss2ExtRandom3.Construct();
			}
			enemyBoss2ExtRandom3.reset();
			return enemyBoss2ExtRandom3;
		}
		if (enemyType == typeof(EnemyBoss2ExtRandom4))
		{
			EnemyBoss2ExtRandom4 enemyBoss2ExtRandom4 = EnemyBoss2ExtRandom4.group.recycleFromThis(0);
			if (!enemyBoss2ExtRandom4._constructed)
			{
				enemyBoss2ExtRandom4.Construct();
			}
			enemyBoss2ExtRandom4.reset();
			return enemyBoss2ExtRandom4;
		}
		if (enemyType == typeof(EnemyBoss2ExtRandom5))
		{
			EnemyBoss2ExtRandom5 enemyBoss2ExtRandom5 = EnemyBoss2ExtRandom5.group.recycleFromThis(0);
			if (!enemyBoss2ExtRandom5._constructed)
			{
				enemyBoss2ExtRandom5.Construct();
			}
			enemyBoss2ExtRandom5.reset();
			return enemyBoss2ExtRandom5;
		}
		if (enemyType == typeof(TutorialShootTargetEnemy))
		{
			TutorialShootTargetEnemy tutorialShootTargetEnemy = game.tutorialShootTargets.recycleFromThis(0);
			if (!tutorialShootTargetEnemy._constructed)
			{
				tutorialShootTargetEnemy.Construct();
			}
			tutorialShootTargetEnemy.reset();
			return tutorialShootTargetEnemy;
		}
		if (enemyType == typeof(TutorialShootTargetEnemyBoss))
		{
			TutorialShootTargetEnemyBoss tutorialShootTargetEnemyBoss = TutorialShootTargetEnemyBoss.group.recycleFromThis(0);
			if (!tutorialShootTargetEnemyBoss._constructed)
			{
				tutorialShootTargetEnemyBoss.Construct();
			}
			tutorialShootTargetEnemyBoss.reset();
			return tutorialShootTargetEnemyBoss;
		}
		return null;
	}

	/// <summary>
	/// Recycles a formation of the given runtime type through reflection on the generic recycle
	/// method, then resets it.
	/// </summary>
	public void spawnFormation(System.Type _enemyFormation)
	{
		EnemyFormation enemyFormation = game.enemyFormations.GetType().GetMethod("recycle").MakeGenericMethod(new System.Type[]
		{
			_enemyFormation
		}).Invoke(game.enemyFormations, null) as EnemyFormation;
		enemyFormation.reset();
	}

	protected void loadEntity(string type, XDocument data)
	{
		if (type.ToLower() == "waterzone")
		{
		}
	}

	protected virtual void addWaterTileMap(string levelData, string tilesGFX = "", string waterLayer = "Water", string tilesLayer = "Ground")
	{
	}

	public virtual void setWeather() {}

	/// <summary>
	/// Places a pooled water zone and adds it to the background layer. Size and graphics are
	/// applied again after positioning, so recycled zones take the new size; the centring options
	/// then move it to the middle of the game area.
	/// </summary>
	protected virtual WaterZone addWaterZone(float x, float y, int w, int h, bool centerByX = false, bool centerByY = false, float angle = 0f, bool cutGround = false)
	{
		WaterZone waterZone = game.waterZones.recycleFromThis(0);
		if (!waterZone._constructed)
		{
			waterZone.Construct();
			waterZone.setGraphicsAndSize(w, h);
		}
		waterZone.reset();
		waterZone.x = x;
		waterZone.y = y;
		waterZone.angle = angle;
		if (centerByX)
		{
			waterZone._x = gameSize.x / 2f;
		}
		if (centerByY)
		{
			waterZone._y = gameSize.y / 2f;
		}
		game.backgroundLayer.add(waterZone);
		game.backgroundLayer.gameObject.name = "BACKGROUND LAYER";
		waterZone.gameObject.name = "WATERZONE";
		waterZone.setGraphicsAndSize(w, h);
		return waterZone;
	}

	/// <summary>
	/// Replaces the background and water layers. Outside survival, static sprites set beforehand
	/// override the given images. World bounds end up 140 px wider than the room.
	/// </summary>
	protected void addBackground(Sprite bkgImg, Sprite waterIMG = null, float bkgScaleX = 1f, float bkgScaleY = 1f, bool scrolls = false)
	{
		if (this.background != null)
		{
			game.backgroundLayer.remove(this.background, false);
		}
		if (this.waterBKG != null)
		{
			game.waterTiles.remove(this.waterBKG, false);
		}
		// Survival levels keep the images passed in.
		if (!this.isSurvival)
		{
			if (Level.backgroundGroundSprite != null)
			{
				bkgImg = Level.backgroundGroundSprite;
			}
			if (Level.backgroundWaterSprite != null)
			{
				waterIMG = Level.backgroundWaterSprite;
			}
		}
		Sprite wavesSprite = null;
		this.background = FlxNew.Create<FlxSprite>(false);
		this.background.Construct(0f, 0f, null, false);
		this.background.loadGraphic(bkgImg, false, false, 0, 0);
		this.background.shakesOpposite = true;
		this.background.keepInBoundsOnShake = true;
		if (scrolls)
		{
			this.background.originX = (this.background.originY = 0f);
			roomSize.x = this.background.width * this.background.scaleX;
			roomSize.y = this.background.height * this.background.scaleY;
		}
		else
		{
			roomSize.x = gameSize.x;
			roomSize.y = gameSize.y;
			this.background._x = roomSize.x / 2f;
			this.background._y = roomSize.y / 2f;
		}
		roomSize.x = gameSize.x;
		roomSize.y = gameSize.y;
		if (waterIMG != null)
		{
			this.waterBKG = FlxNew.Create<FlxSprite>(false);
			this.waterBKG.Construct(0f, 0f, null, false);
			this.waterBKG.copyBitmapData = true;
			this.waterBKG.loadGraphic(waterIMG, false, false, 0, 0);
			this.waterBKG.shakesOpposite = true;
			this.waterBKG.keepInBoundsOnShake = true;
			// The water layer takes the background's tint and position so the two line up.
			this.waterBKG.color = this.background.color;
			this.waterBKG._x = this.background._x;
			this.waterBKG._y = this.background._y;
			game.waterTiles.add(this.waterBKG);
			FlxSprite waves = FlxNew.Create<FlxSprite>(false);
			waves.Construct(0f, 0f, null, false);
			waves.copyBitmapData = true;
			waves.loadGraphic(wavesSprite, false, false, 0, 0);
			waves.shakesOpposite = true;
			waves.keepInBoundsOnShake = true;
			waves.color = this.background.color;
			waves._x = this.background._x;
			waves._y = this.background._y;
			game.waterTiles.add(waves);
		}
		game.backgroundLayer.add(this.background);
		// Motorbike mode builds a second background copy that update keeps attached to the first
		// one's right edge.
		if (Const.MOTORBIKE_MODE)
		{
			this.background2 = FlxNew.Create<FlxSprite>(false);
			this.background2.Construct(0f, 0f, null, false);
			this.background2.loadGraphic(bkgImg, false, false, 0, 0);
			this.background2.shakesOpposite = true;
			this.background2.keepInBoundsOnShake = true;
			if (scrolls)
			{
				this.background2.originX = (this.background2.originY = 0f);
				roomSize.x = this.background2.width * this.background2.scaleX;
				roomSize.y = this.background2.height * this.background2.scaleY;
			}
			else
			{
				roomSize.x = gameSize.x;
				roomSize.y = gameSize.y;
				this.background2._x = roomSize.x / 2f;
				this.background2._y = roomSize.y / 2f;
			}
			roomSize.x = gameSize.x;
			roomSize.y = gameSize.y;
			if (waterIMG != null)
			{
				this.waterBKG = FlxNew.Create<FlxSprite>(false);
				this.waterBKG.Construct(0f, 0f, null, false);
				this.waterBKG.copyBitmapData = true;
				this.waterBKG.loadGraphic(waterIMG, false, false, 0, 0);
				this.waterBKG.shakesOpposite = true;
				this.waterBKG.keepInBoundsOnShake = true;
				this.waterBKG.color = this.background2.color;
				this.waterBKG._x = this.background2._x;
				this.waterBKG._y = this.background2._y;
				game.waterTiles.add(this.waterBKG);
				FlxSprite waves2 = FlxNew.Create<FlxSprite>(false);
				waves2.Construct(0f, 0f, null, false);
				waves2.copyBitmapData = true;
				waves2.loadGraphic(wavesSprite, false, false, 0, 0);
				waves2.shakesOpposite = true;
				waves2.keepInBoundsOnShake = true;
				waves2.color = this.background2.color;
				waves2._x = this.background2._x;
				waves2._y = this.background2._y;
				game.waterTiles.add(waves2);
			}
			game.backgroundLayer.add(this.background2);
		}
		FlxG.worldBounds.set(0f, 0f, roomSize.x + 140f, roomSize.y);
	}

	/// <summary>
	/// Adds a spawn set to the full list; spawnEnemies cycles through all sets in rounds.
	/// </summary>
	protected void addEnemySet(List<object> enemyTypesList)
	{
		this.staticEnemiesSpawnTypes.Add(enemyTypesList);
	}

	/// <summary>
	/// Starts play. The difficulty hook runs first, then water zones are counted. The first wave is
	/// pulled, which applies any limits, factories and enemy lists queued before it, and the goal
	/// is set last. Spawn sets and waves must therefore be queued before this call.
	/// </summary>
	public virtual void startLevel()
	{
		this.setStartDifficulty();
		this.totalWaterZones = game.waterZones.countLiving();
		this.wave = this.nextWave() as Wave;
		this.setGoal(this.goalType, this.goalCondition, true, string.Empty);
	}
}
