/*
 * Runs a tutorial on killing soldiers with shooting turned off. SetState sets each stage's goal
 * and enemies, update drives timed spawning and the tutorial message, and draw highlights parts of
 * the HUD. Stage 0 rings the centre with kamikaze soldiers. Stage 1 is a survival goal against
 * repeated camera clusters, with progress reset on hits, and stage 2 adds a soldier factory plus
 * cameras toward a propeller-kill goal. Any other state finishes the tutorial and flings live
 * soldier bullets away from the player.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelDesertTutorialKillingSoldiers : Tutorial
{
	protected EnemyFactory eneFactory;

	protected EnemyFactory eneFactory2;

	private float spawnSoldiersTimer;

	private bool soldiersSpawned;

	protected float lastAmmo;

	private List<FlxMover> list1 = new List<FlxMover>()
	{
		null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null,
		null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null,
		null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null,
		null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null,
		null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null
	};

	private List<FlxMover> list2 = new List<FlxMover>()
	{
		null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null,
		null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null,
		null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null,
		null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null,
		null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null
	};

	private static Point bulletPos = new Point(0f, 0f);

	private static Point bulletOff = new Point(0f, 0f);

	private float shootBulletsTimer = 1f;

	private static ChanceStruct<int> sides = new ChanceStruct<int>(new List<int>() { 0, 0, 1, 1, 2, 2, 3, 3 }, true);

	private float spawnCameraTimer;

	public override void Construct()
	{
		base.Construct();
		isShortLevel = true;
		Level.tutorialIndex = 0;
		Level.nextLevelClass = typeof(LevelDesertPlanesTanksSoldiers);
		Level.index = 0;
		Level.indexName = 20;
		addBackground(Data.instance.SpriteLevelBackgroundNew3, null, 1f, 1f, false);
		setWeather();
		addWave(3f, 1f, 1f, 1.6f, 1, 0, 1f);
		addWave(5f, 2f, 0.6f, 0.9f, 1, 0, 1f);
		addWave(3f, 3f, 1.5f, -1f, 1, 0, 1f);
		addWave(6f, 2f, 0.7f, 1f, 1, 0, 1f);
		addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
		addWave(7f, 2f, 0.9f, 1.2f, 1, 0, 1f);
		addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
		totalStates = 2;
		startLevel();
	}

	/// <summary>
	/// Spawns three one-hit camera enemies at 0.64 × screen height from the player, all on one
	/// random angle with up to 30 units of jitter per axis, so they arrive as a cluster from one
	/// direction. They have no kill value and no avoidance, and they cannot push the player.
	/// </summary>
	private void spawnCameras()
	{
		float spawnDistance = FlxG.height * 0.64f;
		float spawnAngle = UMath.random() * 360f;
		for (int i = 0; i < 3; i++)
		{
			BasicCameraEnemy basicCameraEnemy = base.level.spawnEnemy(typeof(BasicCameraEnemy), true) as BasicCameraEnemy;
			basicCameraEnemy._x = this.player._x + lengthdir_x(spawnDistance, spawnAngle) + this.randomRange(30f, -30f);
			basicCameraEnemy._y = this.player._y + lengthdir_y(spawnDistance, spawnAngle) + this.randomRange(30f, -30f);
			basicCameraEnemy.faceTowardsPlayer();
			basicCameraEnemy.avoidMulti = 0f;
			basicCameraEnemy.avoidDistMulti = 0f;
			basicCameraEnemy.setStartHealth(1f);
			basicCameraEnemy.killValue = 0f;
			basicCameraEnemy.canPushPlayer = false;
		}
	}

	/// <summary>
	/// Runs each frame: after SetState clears soldiersSpawned it waits 0.4 s and fires once. It
	/// then holds the timer at zero, so the next state again waits the full delay.
	/// </summary>
	private void spawnSoldiers()
	{
		if (this.soldiersSpawned)
		{
			this.spawnSoldiersTimer = 0f;
			return;
		}
		this.spawnSoldiersTimer += this.timeElapsed;
		if (this.spawnSoldiersTimer > 0.4f)
		{
			this.soldiersSpawned = true;
		}
		else
		{
			return;
		}
		// Only stage 0 spawns anything; later stages just use up the one-shot flag.
		if (this.tutorialState == 0)
		{
			// Angles step 360/80 = 4.5 degrees, so 124 soldiers cover 558 degrees of a 220-unit
			// ring around FlxG.center, offset +20 in y; soldiers 80 to 123 share positions with
			// soldiers 0 to 43.
			float angleStepCount = 80f;
			for (int i = 0; i < 124; i++)
			{
				SoldierKamikazeBasic soldierKamikazeBasic = base.level.spawnEnemy(typeof(SoldierKamikazeBasic), true) as SoldierKamikazeBasic;
				soldierKamikazeBasic._x = FlxG.center + lengthdir_x(220f, (float)i * (360f / angleStepCount));
				soldierKamikazeBasic._y = FlxG.center + lengthdir_y(220f, (float)i * (360f / angleStepCount)) + 20f;
				soldierKamikazeBasic.runIntoPlayer = false;
			}
		}
	}

	protected override void SetState(int tutorialState)
	{
		int num;
		int num1;
		int num2;
		int num3;
		Ref<float> killGoal;
		Ref<float> surviveSeconds;
		base.SetState(tutorialState);
		// Baseline for every state: no hit reset, only soldier kills count, shooting is off, and
		// the soldier spawn is re-armed.
		this.resetProgressWhenHit = false;
		this.killingSoldiersOnlyCounts = true;
		this.enabledShooting = false;
		this.soldiersSpawned = false;
		if (tutorialState == 0)
		{
			this.enabledShooting = false;
			this.disabledAmmoSpawning = true;
			// Adds 0.1 per ring soldier in float, giving a goal of about 12.4.
			killGoal = new Ref<float>();
			killGoal.v1 = 0f;
			for (int i = 0; i < 124; i = num)
			{
				float previousTotal = killGoal.v1;
				killGoal.v1 = previousTotal + 0.1f;
				num = i + 1;
			}
			this.setGoal(Level.GOAL_KILL_ALL, killGoal.v1, true, string.Empty);
		}
		else if (tutorialState == 1)
		{
			this.enabledShooting = false;
			this.disabledAmmoSpawning = true;
			surviveSeconds = new Ref<float>();
			surviveSeconds.v1 = 0f;
			// Adds 0.1 per entry of Data.allEdgesCoordinages and floors the total, so the survival
			// time is about a tenth of that count in whole seconds; fewer than 10 entries give 0.
			for (int j = 0; j < Data.allEdgesCoordinages.Count; j = num1)
			{
				for (int k = 0; k < 1; k = num2)
				{
					float previousTotal = surviveSeconds.v1;
					surviveSeconds.v1 = previousTotal + 0.1f;
					num2 = k + 1;
				}
				num1 = j + 1;
			}
			this.setGoal(Level.GOAL_SURVIVE_X_SECONDS, (float)UMath.floor(surviveSeconds.v1), true, string.Empty);
			this.resetProgressWhenHit = true;
			this.game.basicCameras.killAllMembers();
			this.spawnCameras();
		}
		else if (tutorialState == 2)
		{
			this.fastKamikazeSoldiers = true;
			this.enabledShooting = false;
			this.disabledAmmoSpawning = true;
			// An infinite kamikaze soldier factory (62 units, 0.24 s refill) is registered paused,
			// and update unpauses it every frame in stage 2.
			this.eneFactory2 = FlxNew.Create<EnemyFactory>(false);
			this.eneFactory2.Construct(typeof(SoldierKamikazeBasic), 62, 0.02f, true, false, 20f, null, -1000f, null);
			this.eneFactory2.infinite = true;
			this.eneFactory2.infiniteFactoryDelay = 0.24f;
			this.enemyFactories.Add(this.eneFactory2);
			this.eneFactory2.pauseSpawning = true;
			this.setGoal(Level.GOAL_KILL_SOLDIERS_WITH_PROPELLERS, 24f, true, string.Empty);
			this.game.basicCameras.killAllMembers();
			this.spawnCameras();
		}
		else
		{
			// Reached by -1 from AUTOFINISHLEVEL or by any state past 2.
			this.onAllTasksFinished();
			for (int l = 0; l < this.game.soldierBullets.members.Count; l = num3)
			{
				SoldierBullet bullet = this.game.soldierBullets.members[l];
				if (bullet != null)
				{
					if (bullet.exists)
					{
						// Live bullets not yet deflected are sent at speed 500 along the
						// player-to-bullet angle, away from the player, with homing off. The flag
						// keeps a repeat call from redirecting them twice.
						if (!bullet.wasDeflected)
						{
							bullet.wasDeflected = true;
							bullet.setVelocity(500f, this.player.angleTowards(bullet._x, bullet._y));
							bullet.homingAndAvoiding = false;
						}
					}
					else
					{
						// Dead pooled bullets get their flags cleared so a recycled one starts
						// undeflected.
						bullet.wasDeflected = false;
						bullet.homingAndAvoiding = false;
					}
				}
				num3 = l + 1;
			}
		}
	}

	public override void draw()
	{
		base.draw();
		if (!this.isSpawningEnabled)
		{
			return;
		}
		// From stage 1 on, the progress icons and goal text are highlighted. The highlight target
		// is the goal text in stage 1 and the icons in stage 2.
		if (this.tutorialState > 0)
		{
			this.game.menu.highlight(HIGHLIGHT_TYPE.PROGRESS_ICONS);
			this.game.menu.highlight(HIGHLIGHT_TYPE.GOAL_TEXT);
		}
		if (this.tutorialState == 1)
		{
			this.game.menu.highlightTarget = HIGHLIGHT_TYPE.GOAL_TEXT;
		}
		if (this.tutorialState == 2)
		{
			this.game.menu.highlightTarget = HIGHLIGHT_TYPE.PROGRESS_ICONS;
		}
	}

	public override void update()
	{
		// While spawning is disabled, base.update and every timer below are skipped.
		if (!this.isSpawningEnabled)
		{
			return;
		}
		base.update();
		this.disabledAmmoSpawning = false;
		this.spawnPowerUpsEnabled = false;
		if (Controls.AUTOFINISHLEVEL)
		{
			this.SetState(-1);
		}
		this.spawnSoldiers();
		this.showTutorialMessageTimer = this.showTutorialMessageTimer + this.timeElapsed;
		if (this.showTutorialMessageTimer > 0.2f && !this.shownTutorial)
		{
			this.shownTutorial = true;
			if (this.tutorialState == 0)
			{
				this.game.menu.addTutorialMessage(TXT.Get(TXT.TUTORIAL_TEXT_KILLING_SOLDIERS_1));
			}
			if (this.tutorialState == 1)
			{
				this.game.menu.addTutorialMessage(TXT.Get(TXT.TUTORIAL_TEXT_KILLING_SOLDIERS_2));
			}
			if (this.tutorialState == 2)
			{
				this.game.menu.addTutorialMessage(TXT.Get(TXT.TUTORIAL_TEXT_KILLING_SOLDIERS_3));
			}
		}
		// A new camera cluster appears every 0.6 s in stage 1 and every 0.8 s in stage 2;
		// spawnCameraTimer is shared by both stages and SetState does not reset it.
		if (this.tutorialState == 1)
		{
			this.spawnCameraTimer = this.spawnCameraTimer + this.timeElapsed;
			if (this.spawnCameraTimer > 0.6f)
			{
				this.spawnCameraTimer = 0f;
				this.spawnCameras();
			}
		}
		if (this.tutorialState == 2)
		{
			if (this.eneFactory2 != null)
			{
				this.eneFactory2.pauseSpawning = false;
			}
			this.spawnCameraTimer = this.spawnCameraTimer + this.timeElapsed;
			if (this.spawnCameraTimer > 0.8f)
			{
				this.spawnCameraTimer = 0f;
				this.spawnCameras();
			}
		}
	}
}
