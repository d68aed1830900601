/*
 * Runs a tutorial on shooting while deflecting. SetState clears the field and installs each
 * stage's factories, goal and soldier fire rate. update shows the stage message and, in stages 1
 * and 2, fires timed rows of bullets in from one screen edge. Stage 0 feeds weak cameras for gun
 * kills, stage 1 runs two kamikaze soldier factories whose refill speeds up with progress, and
 * stage 2 sets overdrive kills with cameras riding on the bullet rows. counter2, side and
 * shootBulletsTimer are shared by SetState and the volley loop.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelDesertTutorialShootingEnemiesWhileDeflecting : Tutorial
{
	protected EnemyFactory eneFactory;

	private EnemyFactory eneSoldierFactory1;

	private EnemyFactory eneSoldierFactory2;

	protected TutorialShootTargetEnemy shootTarget;

	protected float startTime;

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

	private static ChanceStruct<int> sides = new ChanceStruct<int>(new List<int>() { 0, 0, 1, 1, 2, 2, 3, 3 }, true);

	private float spawnTruckTimer;

	private float shootBulletsTimer = 0.5f;

	private float spawnCamerasTimer;

	private int counter2;

	private int counter;

	private int side;

	private int changeSideCounter = 5;

	private int lastSide;

	private float posX;

	private float posY;

	private float spawnSoldiersTimer;

	public override void Construct()
	{
		this.showOverdriveEnergy = true;
		base.Construct();
		Level.tutorialIndex = 1;
		Level.nextLevelClass = typeof(LevelDesertPlanesTanksSoldiers);
		Level.index = 12;
		this.isShortLevel = true;
		Level.indexName = 21;
		this.addBackground(Data.instance.SpriteLevelShootingTutorial, null, 1f, 1f, false);
		this.setGoal(Level.GOAL_KILL_ALL, 0f, true, string.Empty);
		this.setWeather();
		this.addWave(3f, 1f, 1f, 1.6f, 1, 0, 1f);
		this.addWave(5f, 2f, 0.6f, 0.9f, 1, 0, 1f);
		this.addWave(3f, 3f, 1.5f, -1f, 1, 0, 1f);
		this.addWave(6f, 2f, 0.7f, 1f, 1, 0, 1f);
		this.addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
		this.addWave(7f, 2f, 0.9f, 1.2f, 1, 0, 1f);
		this.addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
		this.totalStates = 5;
		this.startLevel();
	}

	protected override void SetState(int tutorialState)
	{
		// Every state starts with counter2 at 0 and shootBulletsTimer at -0.01, so stage 1's first
		// update already fires a row. Stage 2 overrides the timer with 0.2 s, and update does not
		// read it in stage 0.
		base.SetState(tutorialState);
		this.disabledAmmoSpawning = true;
		this.shootBulletsTimer = -0.01f;
		this.counter2 = 0;
		if (tutorialState == 0)
		{
			this.shootBulletsTimer = 2f;
			// Infinite camera factory: 2 at a time, refilled every 0.5 s, at 0.3× health.
			this.eneFactory = FlxNew.Create<EnemyFactory>(false).Construct(typeof(BasicCameraEnemy), 2, 0f, true, false, 20f, null, -1000f, null);
			this.eneFactory.infinite = true;
			this.eneFactory.infiniteFactoryDelay = 0.5f;
			this.eneFactory.healthMulti = 0.3f;
			this.enemyFactories.Add(this.eneFactory);
			this.setGoal(Level.GOAL_KILL_WITH_GUN, 20f, true, string.Empty);
		}
		else if (tutorialState == 1)
		{
			this.eneFactory = null;
			this.game.enemies.killAllMembers();
			this.game.soldiers.killAllMembers();
			this.game.soldierBullets.killAllMembers();
			// Two identical infinite kamikaze soldier factories of 32 work toward 32 propeller
			// kills, with the soldier shoot speed multiplier at 0.
			this.eneSoldierFactory1 = FlxNew.Create<EnemyFactory>(false);
			this.eneSoldierFactory1.Construct(typeof(SoldierKamikazeBasic), 32, 0.01f, true, false, 20f, null, -1000f, null);
			this.eneSoldierFactory1.infinite = true;
			this.eneSoldierFactory1.infiniteFactoryDelay = 3f;
			this.enemyFactories.Add(this.eneSoldierFactory1);
			this.eneSoldierFactory2 = FlxNew.Create<EnemyFactory>(false);
			this.eneSoldierFactory2.Construct(typeof(SoldierKamikazeBasic), 32, 0.01f, true, false, 20f, null, -1000f, null);
			this.eneSoldierFactory2.infinite = true;
			this.eneSoldierFactory2.infiniteFactoryDelay = 3f;
			this.enemyFactories.Add(this.eneSoldierFactory2);
			this.setGoal(Level.GOAL_KILL_SOLDIERS_WITH_PROPELLERS, 32f, true, string.Empty);
			this.level.soldiersShootSpeedMulti = 0f;
		}
		else if (tutorialState == 2)
		{
			this.game.enemies.killAllMembers();
			this.game.soldiers.killAllMembers();
			this.game.soldierBullets.killAllMembers();
			// Restores soldier fire for the 40-kill overdrive goal.
			this.level.soldiersShootSpeedMulti = 1f;
			this.setGoal(Level.GOAL_KILL_WITH_OVERDRIVE, 40f, true, string.Empty);
			this.shootBulletsTimer = 0.2f;
		}
		else
		{
			// Any other state, including -1 from AUTOFINISHLEVEL, removes the shoot target and
			// finishes.
			if (this.shootTarget != null)
			{
				this.shootTarget.kill();
			}
			this.onAllTasksFinished();
		}
	}

	public override void update()
	{
		if (!this.level.isSpawningEnabled)
		{
			return;
		}
		base.update();
		if (Controls.AUTOFINISHLEVEL)
		{
			this.SetState(-1);
		}
		this.disabledAmmoSpawning = false;
		this.spawnPowerUpsEnabled = false;
		this.showTutorialMessageTimer = this.showTutorialMessageTimer + this.timeElapsed;
		if (this.showTutorialMessageTimer > 0.2f && !this.shownTutorial)
		{
			this.shownTutorial = true;
			if (this.tutorialState == 0)
			{
				this.game.menu.addTutorialMessage(TXT.Get(TXT.TUTORIAL_TEXT_SHOOTING_1));
			}
			if (this.tutorialState == 1)
			{
				this.game.menu.addTutorialMessage(TXT.Get(TXT.TUTORIAL_TEXT_SHOOTING_2));
			}
			if (this.tutorialState == 2)
			{
				this.game.menu.addTutorialMessage(TXT.Get(TXT.TUTORIAL_TEXT_SHOOTING_3));
			}
		}
		if (this.tutorialState == 1 && this.eneSoldierFactory1 != null)
		{
			// Every frame both soldier factories get one shared refill delay from scaleclamp on
			// goal progress with ranges 0–0.7 and 1.5–0.35, replacing the 3 s from SetState.
			this.eneSoldierFactory2.infiniteFactoryDelay = this.eneSoldierFactory1.infiniteFactoryDelay = this.scaleclamp(this.getGoalProgress(), 0f, 0.7f, 1.5f, 0.35f);
		}
		if (this.tutorialState == 1 || this.tutorialState == 2)
		{
			this.shootBulletsTimer -= this.timeElapsed;
			// Each time the timer goes negative, either a row fires with 0.3 s to the next, or,
			// once counter2 exceeds rowLimit, a long pause starts. counter2 is checked before it
			// grows, so a volley has rowLimit + 1 rows: rowLimit 2 fires at counter2 0, 1 and 2
			// and pauses at 3.
			if (this.shootBulletsTimer < 0f)
			{
				// rowLimit is scaleclamp on progress with the range 2–6, rounded.
				int rowLimit = UMath.round(this.scaleclamp(this.getGoalProgress(), 0f, 1f, 2f, 6f));
				if (this.counter2 > rowLimit)
				{
					// The pause is 4.2–3.2 s by progress in stage 1 and 6.2–4.2 s in stage 2. The
					// next volley's edge comes from sides, which lists 0–3 twice each, and side
					// starts at 0.
					this.shootBulletsTimer = this.scaleclamp(this.getGoalProgress(), 0f, 1f, 4.2f, 3.2f);
					if (this.tutorialState == 2)
					{
						this.shootBulletsTimer = this.scaleclamp(this.getGoalProgress(), 0f, 1f, 6.2f, 4.2f);
					}
					this.side = LevelDesertTutorialShootingEnemiesWhileDeflecting.sides.getRndElement(true, false);
					this.counter2 = 0;
					return;
				}
				this.shootBulletsTimer = 0.3f;
				this.counter2++;
				float randomAngle = this.random() * 360f;
				int bulletsPerRow = 20;
				int spawnedBullets = 0;
				for (int i = 0; i < bulletsPerRow; i++)
				{
					SoldierSideBullet soldierSideBullet = (SoldierSideBullet)SoldierSideBullet.group.recycleFromThis(0);
					if (!soldierSideBullet._constructed)
					{
						soldierSideBullet.Construct();
					}
					soldierSideBullet.reset();
					// Spawn points all lie beyond the screen, so off-screen killing is turned off.
					soldierSideBullet.disableKillOffScreen = true;
					soldierSideBullet.exists = true;
					int edgeMargin = 25;
					// Edges sit a bullet width plus 25 outside the screen: a 10-wide bullet gives
					// leftX -35 and rightX gameSize.x + 60.
					float width = soldierSideBullet.width + (float)edgeMargin;
					int leftX = (int)(-width);
					int rightX = (int)(gameSize.x + (float)edgeMargin + width);
					int topY = (int)(-width);
					int bottomY = (int)(gameSize.y + (float)edgeMargin + width);
					int offset = 0;
					// Spacing is 1.1/20 = 0.055 of the edge, so bullet 19 lands at 1.045, just
					// past the far end.
					float height = 1.1f / (float)bulletsPerRow;
					// Side 0 starts at leftX heading 0 degrees, 1 at rightX heading 180, 2 at topY
					// heading 90 and 3 at bottomY heading 270; all move at 160.
					if (this.side == 0)
					{
						soldierSideBullet._x = (float)(leftX - offset);
						soldierSideBullet._y = gameSize.y * (float)i * height;
						soldierSideBullet.direction = 0f;
					}
					else if (this.side == 1)
					{
						soldierSideBullet._x = (float)(rightX + offset);
						soldierSideBullet._y = gameSize.y * (float)i * height;
						soldierSideBullet.direction = 180f;
					}
					else if (this.side == 2)
					{
						soldierSideBullet._x = gameSize.x * (float)i * height;
						soldierSideBullet._y = (float)(topY - offset);
						soldierSideBullet.direction = 90f;
					}
					else if (this.side == 3)
					{
						soldierSideBullet._x = gameSize.x * (float)i * height;
						soldierSideBullet._y = (float)(bottomY + offset);
						soldierSideBullet.direction = 270f;
					}
					soldierSideBullet.setVelocity(160f, soldierSideBullet.direction);
					spawnedBullets++;
					// In stage 2 every third bullet, six per row, drops a player-facing camera at
					// its spawn point with start health 2 and current health 0.5.
					if (this.tutorialState == 2 && spawnedBullets % 3 == 0)
					{
						BasicCameraEnemy basicCameraEnemy = base.level.spawnEnemy(typeof(BasicCameraEnemy), true) as BasicCameraEnemy;
						basicCameraEnemy._x = soldierSideBullet._x;
						basicCameraEnemy._y = soldierSideBullet._y;
						basicCameraEnemy.faceTowardsPlayer();
						basicCameraEnemy.avoidMulti = 0f;
						basicCameraEnemy.avoidDistMulti = 0f;
						basicCameraEnemy.setStartHealth(2f);
						basicCameraEnemy.health = 0.5f;
					}
				}
			}
		}
	}
}
