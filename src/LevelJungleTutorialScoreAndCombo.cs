/*
 * Runs a tutorial level with two timed stages, driven by the base class's tutorialState. SetState
 * sets up each stage. In stage 0 the player raises the combo to 99 while nuke tanks come in from
 * each edge in turn. In stage 1 the nuke spawner, auto-nuke targets and ammo boxes are cleared,
 * the combo is reset, and an infinite camera-enemy factory is added. Each update then reads the
 * stage to decide which spawning to run. Any other stage value finishes the tutorial.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using Rewired;
using DG.Tweening;

public class LevelJungleTutorialScoreAndCombo : Tutorial {
	
	protected EnemyFactory eneFactory, eneFactory2;
	protected TutorialShootTargetEnemy shootTarget;
	private float spawnNukeTanksTimer;
	private int subState;
	private float tutorialStateTimer;

	private int lastScore;
	protected float startTime;
	protected float lastAmmo;
	private List<FlxMover> list1 = new List<FlxMover>(new FlxMover[96]);

	private List<FlxMover> list2 = new List<FlxMover>(new FlxMover[96]);

	/// <summary>
	/// Each of the four side indices appears twice, so each side is picked with the same chance.
	/// </summary>
	private static ChanceStruct<int> sides = new ChanceStruct <int>(new List<int> {
		  0,0,
		  1,1,
		  2,2,
		  3,3,

	}, true);

	private float spawnTruckTimer;
	private float shootBulletsTimer = 0.5f;
	private float spawnCamerasTimer;
	private float scoreTimer;
	private float secondStateTimer;
	
	public LevelJungleTutorialScoreAndCombo() : base() {
	}
	
	// add all spawn waves and backgrounds here
	override public void Construct() {
		base.Construct();

		tutorialIndex = 20;
		nextLevelClass = typeof (LevelDesertPlanesTanksSoldiers);
		index = 333;
		isShortLevel = true;
		
		indexName = 29;
		addBackground(Data.instance.SpriteBackgroundJungle);
		setGoal(Level.GOAL_KILL_ALL, 0f);
		setWeather();
		
		addWave(3, 1f, 1f, 1.6f);
		addWave(5, 2f, 0.6f, 0.9f);
		addWave(3, 3f, 1.5f, -1f);
		addWave(6, 2f, 0.7f, 1);
		addWave(3, 3f, 2f, -1f);
		addWave(7, 2f, 0.9f, 1.2f);
		addWave(3, 3f, 2f, -1f);
		totalStates = 5;
		startLevel();
	}
	
	/// <summary>
	/// Every state change sets disabledAmmoSpawning to true, and update clears it again once the
	/// level has started and is not completed.
	/// </summary>
	override protected void SetState (int tutorialState) {
		base.SetState(tutorialState);
		disabledAmmoSpawning = true;

		if (tutorialState == 0) {
			setGoal(Level.GOAL_RAISE_COMBO, 99f, true);
		} else if (tutorialState == 1) {

			// Removing the nuke spawner and the auto-nuke targets stops the stage 0 explosions
			// from carrying over into the combo stage.
			if (nukeSpawner != null) {
				nukeSpawner.exists = false;
				nukeSpawner = null;
			}

			for (int i = 0; i < game.autoNukeTargets.members.Count; i++) {
				if (game.autoNukeTargets.members[i] != null) {
					game.autoNukeTargets.members[i].kill();
				}
			}
			game.ammoBoxes.killAllMembers();
			shootBulletsTimer = -0.1f;
			player.combo = 1;
			// The factory's infiniteFactoryDelay is changed again on every update during stage 1,
			// so the 1.2 set here only lasts until the first update.
			eneFactory = FlxNew.Create<EnemyFactory>(false).Construct(typeof (BasicCameraEnemy), 4, 0.16f, true, false, 20f);
			eneFactory.infinite = true;
			eneFactory.infiniteFactoryDelay = 1.2f;
			this.enemyFactories.Add(eneFactory);
			setGoal(Level.GOAL_RAISE_COMBO, 99f, true);

		} else {
			// AUTOFINISHLEVEL reaches this branch by passing -1.
			this.onAllTasksFinished();
		}
	}
	
	private void spawnNukeTanks() {
		spawnNukeTanksTimer -= timeElapsed;
		// Once goal progress passes 0.75, the countdown runs at 1.5 times its normal speed.
		if (getGoalProgress() > 0.75f) {
			spawnNukeTanksTimer -= 0.5f * timeElapsed;
		}
		if (spawnNukeTanksTimer > 0) return;
		// The next delay shrinks as progress grows, mapping progress 0 to 2 seconds and progress 1
		// to 0.4 seconds.
		spawnNukeTanksTimer = scaleclamp(getGoalProgress(), 0, 1, 2f, 0.4f);

		int e = 100;
		NukeTank nuke;
		// subState cycles 0 to 3, so consecutive tanks come from the top, bottom, left and right
		// in that order, heading in directions 90, 270, 0 and 180.
		if (subState == 0) { 
			nuke = level.spawnEnemy(typeof(NukeTank), false) as NukeTank;
			nuke._x = randomRange(e, FlxG.height - e);
			nuke.y = -nuke.height;
			nuke.setVelocity(nuke.speed, 90);
		nuke.angle = nuke.getDirection();
		} else if (subState == 1) {
			nuke = level.spawnEnemy(typeof(NukeTank), false) as NukeTank;
			nuke._x = randomRange(e, FlxG.height - e);
			nuke.y = FlxG.height;
			nuke.setVelocity(nuke.speed, 270);
		nuke.angle = nuke.getDirection();
		} else if (subState == 2) {
			nuke = level.spawnEnemy(typeof(NukeTank), false) as NukeTank;
			nuke.x = -nuke.width;
			nuke._y = randomRange(e, FlxG.height - e);
			nuke.setVelocity(nuke.speed, 0);
		nuke.angle = nuke.getDirection();
		} else {
			nuke = level.spawnEnemy(typeof(NukeTank), false) as NukeTank;
			nuke.x = FlxG.height;
			nuke._y = randomRange(e, FlxG.height - e);
			nuke.setVelocity(nuke.speed, 180);
			nuke.angle = nuke.getDirection();
		}

		nuke.expSizeMulti = 0.5f;
		// Each tank's speed is scaled by a random factor between 0.8 and 1.4, keeping the
		// direction already chosen.
		nuke.setVelocity(nuke.totalVelocity() * randomRange(0.8f, 1.4f), nuke.getDirection());
		nuke.ammoSpawnNumber = 6;
		// The tank takes damage equal to its full start health as soon as it spawns.
		nuke.hurt(nuke.startHealth);

		subState++;
		if (subState > 3) subState = 0;
	}
	
	override protected void spawnHealthIfLessThanMaxHealth() {}
	
	override public void update() {
		if (!level.isSpawningEnabled) {
			return;
		}
		base.update();
		if (tutorialState == 1) {
			this.tutorialStateTimer += timeElapsed;
			// For the first 2 seconds of stage 1, ammo boxes are cleared on every frame.
			if (tutorialStateTimer < 2) {
				game.ammoBoxes.killAllMembers();
			}
		} 

		if (Controls.AUTOFINISHLEVEL) {
            SetState(-1);
        }


		if (!game.levelStarted || game.level.levelCompleted) return;


		disabledAmmoSpawning = false;

		if (tutorialState == 2) {
			scoreTimer += timeElapsed;
			if (scoreTimer > 10f) {
				level.saveData.levelScore = lastScore;
				scoreTimer = 0;
			}
		}

		if (tutorialState == 0) {
			if (nukeSpawner != null) {
				// The spawn delay falls as the combo rises. For the first spawner, combo 0 gives
				// 1.6 and a combo equal to goalCondition gives 0.2.
				nukeSpawner.nukeSpawnSpeed = scaleclamp(player.combo, 0f, goalCondition, 1.6f, 0.2f);
			}
			if (nukeSpawner2 != null) {
				nukeSpawner2.nukeSpawnSpeed = scaleclamp(player.combo, 0f, goalCondition, 4f, 0.2f);
			}
		}

		if (tutorialState == 0) {
			spawnNukeTanks();
		}

		if (tutorialState == 1) {
			this.secondStateTimer += this.timeElapsed;
			// The camera-factory delay goes from 4 seconds at 4 seconds into the stage down to 0.1
			// seconds at 26 seconds.
			this.eneFactory.infiniteFactoryDelay = this.scaleclamp(this.secondStateTimer, 4f, 26f, 4f, 0.1f);
			
			shootBulletsTimer -= timeElapsed;
			if (shootBulletsTimer < 0) {
				// The output range is 4 to 4, so volleys stay 4 seconds apart at any progress.
				shootBulletsTimer = scaleclamp(getGoalProgress(), 0f, 1f, 4, 4);
				float direction = random() * 360;
				int randomSide = sides.getRndElement();
				int number = 20;
				for (int i = 0; i < number; i++) {
					SoldierSideBullet bullet = SoldierSideBullet.group.recycleFromThis();
					if (!bullet._constructed) bullet.Construct();
					bullet.reset();
					bullet.disableKillOffScreen = true;
					bullet.exists = true;
					int mapAddSize = 8;
					float halfBulletSize = bullet.width * 0.5f + mapAddSize;
					// Bullets start just outside the play area, half a bullet width plus 8 units
					// past the chosen edge.
					int left = (int)(-halfBulletSize);
					int right = (int)(gameSize.x + mapAddSize + halfBulletSize);
					int up = (int)(-halfBulletSize);
					int down = (int)(gameSize.y + mapAddSize + halfBulletSize);
					
					int sizeAdd = 0;
					float multi = 1f / number;
					
					if (randomSide == 0) {
						bullet._x = left - sizeAdd;
						// The 20 bullets are spread evenly along the edge: i times 1/20 of its
						// length, so i = 10 lands at the midpoint.
						bullet._y = gameSize.y * i * multi;
						bullet.direction = 0;
					} else if (randomSide == 1) {
						bullet._x = right + sizeAdd;
						bullet._y = gameSize.y * i * multi;
						bullet.direction = 180;
					} else if (randomSide == 2) {
						bullet._x = gameSize.x * i * multi;
						bullet._y = up - sizeAdd;
						bullet.direction = 90;
					} else if (randomSide == 3) {
						bullet._x = gameSize.x * i * multi;
						bullet._y = down + sizeAdd;
						bullet.direction = 270;
					}
					// Each bullet moves at 70 toward the opposite edge.
					bullet.setVelocity(70f, bullet.direction);
				}
			}
		}
	}
}
