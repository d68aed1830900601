/*
 * A short tutorial level for training special charging and bullet deflection. State 0 asks the
 * player to fill special, state 1 to deflect 80 bullets and state 2 to deflect 160. A boss target,
 * spawned once above the screen, is reconfigured each frame from goal progress; any other state
 * kills it and finishes the level. While spawning is enabled, update also refills stacks of
 * non-shooting soldiers along the left edge coordinates. Construct sets the level's static indices
 * and next level, the background, goal and seven waves, then starts the level.
 */
using System.Collections.Generic;

using UnityEngine;

public class LevelTestingWeapons : Tutorial
{

    protected EnemyFactory eneFactory;

    private TutorialShootTargetEnemyBoss shootTarget;

    protected float lastAmmo;

    List<FlxMover> list1 = new List<FlxMover> {
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null
    };

    List<FlxMover> list2 = new List<FlxMover> {
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null,
      null
    };

    private static Point bulletPos = new Point(0f, 0f);

    private static Point bulletOff = new Point(0f, 0f);

    private float shootBulletsTimer = 1;

    /// <summary>
    /// Each side from 0 to 3 is listed twice, so all sides have equal weight.
    /// </summary>
    private static ChanceStruct<int> sides = new ChanceStruct<int>(new List<int> {
    0,
    0,
    1,
    1,
    2,
    2,
    3,
    3
}, true);

    private float spawnTopCameraTimer;

    /// <summary>
    /// Values -2..2, multiplied by 80 in spawnCamerasAtTop, give x offsets of -160 to 160 from
    /// FlxG.center.
    /// </summary>
    private static ChanceStruct<int> cameraPositions;

    private float spawnCamerasTimer = 1f;

    private float introTimer;

    private float timeScale = 1f;

    private float startTime;

    private float startTime2;

    private int changeSideCounter;

    private int lastSide;

    private int shootedCounter = 4;

    private int maxShootedCounter = 4;

    private float delayTimer;

    /// <summary>
    /// The first soldier batch comes 2 s into play; later batches reset the timer to 5 s.
    /// </summary>
    private float spawningSoldiersTimer = 2;

    public LevelTestingWeapons()
    {
    }

    static LevelTestingWeapons()
    {
        List<int> list = new List<int>();
        list.Add(-2);
        list.Add(-1);
        list.Add(0);
        list.Add(1);
        list.Add(2);
        cameraPositions = new ChanceStruct<int>(list, false);
    }

    public override void Construct()
    {
        base.Construct();
        this.isShortLevel = true;
        Level.tutorialIndex = 0;
        // The level that follows this one.
        Level.nextLevelClass = typeof(LevelDesertPlanesTanksSoldiers);
        Level.index = 0;
        Level.indexName = 20;
        this.addBackground(Data.instance.SpriteLevelBackgroundNew3, null, 1f, 1f, false);
        this.setGoal(Level.GOAL_KILL_ALL, 0f, true, string.Empty);
        this.setWeather();
        this.addWave(3f, 1f, 1f, 1.6f, 1, 0, 1f);
        this.addWave(5f, 2f, 0.6f, 0.9f, 1, 0, 1f);
        this.addWave(3f, 3f, 1.5f, -1f, 1, 0, 1f);
        this.addWave(6f, 2f, 0.7f, 1f, 1, 0, 1f);
        this.addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
        this.addWave(7f, 2f, 0.9f, 1.2f, 1, 0, 1f);
        this.addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
        // totalStates is set to 2.
        this.totalStates = 2;
        this.startLevel();
    }

    /// <summary>
    /// This override is empty, so this level spawns no health through this hook.
    /// </summary>
    protected override void spawnHealthIfLessThanMaxHealth()
    {
    }

    protected override void SetState(int tutorialState)
    {
        base.SetState(tutorialState);
        // Every state change turns off special regeneration while not shooting and resets the
        // bullet timer.
        this.regenSpecialWhileNotShooting = false;
        this.shootBulletsTimer = 1.5f;
        if (this.shootTarget == null)
        {
            // The boss target is spawned only once, at (FlxG.center, -150) and standing still, and
            // is reused by later states.
            this.shootTarget = (this.level.spawnEnemy(typeof(TutorialShootTargetEnemyBoss), true) as TutorialShootTargetEnemyBoss);
            this.shootTarget._x = FlxG.center;
            this.shootTarget._y = -150f;
            this.shootTarget.setVelocity(0f, 0f);
        }

        if (tutorialState == 0)
        {
            // State 0 empties special and asks the player to fill it.
            this.player.special = 0f;
            this.setGoal(Level.GOAL_FILL_SPECIAL, 3f, true, string.Empty);
            return;
        }
        if (tutorialState == 1)
        {
            // State 1 starts with full special, raises the propeller cost to 1.6× and the
            // environment charge to 4×, and resets the deflect counter before setting the goal of
            // 80.
            this.player.propelerCostMulti = 1.6f;
            this.specialEnviromentChargeMultiplier = 4f;
            this.level.deflectedBullets = 0;
            this.player.special = this.player.MAX_SPECIAL;
            this.setGoal(Level.GOAL_DEFLECT_BULLETS, 80f, true, string.Empty);
            return;
        }
        if (tutorialState == 2)
        {
            // State 2 keeps the current special and resets the counter again, this time for 160
            // deflections.
            this.player.propelerCostMulti = 1.6f;
            this.specialEnviromentChargeMultiplier = 4f;
            this.level.deflectedBullets = 0;
            this.setGoal(Level.GOAL_DEFLECT_BULLETS, 160f, true, string.Empty);
            return;
        }
        // Any other state, such as the -1 used by AUTOFINISHLEVEL, removes the target and finishes
        // the tutorial.
        if (this.shootTarget != null)
        {
            this.shootTarget.kill();
            this.shootTarget = null;
        }

        this.onAllTasksFinished();
    }

    private void spawnBulletAt(float x, float y, float speed)
    {
        float direction = this.random() * 360f;
        int rndElement = LevelTestingWeapons.sides.getRndElement(true, false);
        for (int i = 0; i < 1; i++)
        {
            // Recycles one SoldierSideBullet at (x, y), keeps it alive off screen, and moves it at
            // speed with angle 0.
            SoldierSideBullet soldierSideBullet = SoldierSideBullet.group.recycleFromThis(0);
            if (!soldierSideBullet._constructed)
            {
                soldierSideBullet.Construct();
            }
            soldierSideBullet.reset();
            soldierSideBullet.disableKillOffScreen = true;
            soldierSideBullet.exists = true;
            soldierSideBullet.scaleX = (soldierSideBullet.scaleY = 1f);
            soldierSideBullet._x = x;
            soldierSideBullet._y = y;
            soldierSideBullet.setVelocity(speed, 0f);
        }
    }

    private void spawnXBulletsInCircleNearPlayer(int count, float speed)
    {
        // The formation centre is 300 units from the player, toward (FlxG.center, FlxG.center).
        float angle = this.player.angleTowards(FlxG.center, FlxG.center);
        float radius = 300;
        float x = this.player._x + this.lengthdir_x(radius, angle);
        float y = this.player._y + this.lengthdir_y(radius, angle);
        float distance = 4;
        int bulletsInRing = 2;
        int nextRingIndex = 2;
        float ringAngleOffset = 0;
        for (int i = 0; i < count; i++)
        {
            // Bullets form rings. Bullets 0–1 sit at radius 4; bullets 2–5 at radius 30, turned
            // 90°; bullets 6–11 at radius 56, turned 180°. Each ring holds two more bullets than
            // the last.
            if (i == nextRingIndex)
            {
                ringAngleOffset += 90;
                distance += 26;
                bulletsInRing += 2;
                nextRingIndex += bulletsInRing;
            }
            // 360 / bulletsInRing is integer division, so a ring of 4 spaces its bullets 90°
            // apart.
            this.spawnBulletAt(x + this.lengthdir_x(distance, ringAngleOffset + i * (360 / bulletsInRing)), y + this.lengthdir_y(distance, ringAngleOffset + i * (360 / bulletsInRing)), speed);
        }
    }

    private void spawnCamerasAtTop()
    {
        // Cameras spawn only while fewer than 4 targets are alive and special is below 60% of max.
        // The countdown rate comes from scaleclamp over special (0 to half of max) with bounds
        // 4..1.
        if (this.game.tutorialShootTargets.countLiving() < 4 && this.player.special < 0.6f * this.player.MAX_SPECIAL)
        {
            this.spawnTopCameraTimer -= this.timeElapsed * this.scaleclamp(this.player.special, 0f, 0.5f * this.player.MAX_SPECIAL, 4f, 1f);
            if (this.spawnTopCameraTimer < 0f)
            {
                // At least 0.5 s passes between camera spawns.
                this.spawnTopCameraTimer = .5f;
                TutorialShootTargetEnemy tutorialShootTargetEnemy = this.level.spawnEnemy(typeof(TutorialShootTargetEnemy), true) as TutorialShootTargetEnemy;
                tutorialShootTargetEnemy._x = (float)FlxG.center + (float)LevelTestingWeapons.cameraPositions.getRndElement(true, false) * 80;
                tutorialShootTargetEnemy._y = -100f;
                tutorialShootTargetEnemy.setVelocity(0f, 0f);
            }
        }
    }

    public override void update()
    {
        // While spawning is disabled, even base.update is skipped.
        if (!this.level.isSpawningEnabled)
        {
            return;
        }

        base.update();

        // The soldier timer runs only while fewer than 10 SoldierDoesntShoot are alive.
        if (SoldierDoesntShoot.group.countLiving() < 10)
        {
            spawningSoldiersTimer -= timeElapsed;
        }

        if (spawningSoldiersTimer < 0)
        {
            spawningSoldiersTimer = 5;
            int numSoldiers = 8;
            // Eight soldiers go on each left-edge coordinate from index 4 to Count - 9; with 20
            // coordinates that is 8 × 8 = 64. The random jitter is multiplied by 0, so each stack
            // shares one exact point.
            for (int i = 4; i < Data.leftEdgeCoordinates.Count - 8; i++)
            {
                for (int j = 0; j < numSoldiers; j++)
                {
                    var soldier = this.level.spawnEnemy(typeof(SoldierDoesntShoot), true) as SoldierDoesntShoot;
                    soldier._x = Data.leftEdgeCoordinates[i].x + 0 * randomRange(10, -10);
                    soldier._y = Data.leftEdgeCoordinates[i].y + 0 * randomRange(10, -10);
                    // New soldiers are immortal for 1.5 s, immortal to explosions, and never
                    // shoot.
                    soldier.immortalTimer = 1.5f;
                    soldier.immortalToExplosion = true;
                    soldier.canShoot = false;
                }
            }
        }

        if (Controls.AUTOFINISHLEVEL)
        {
            SetState(-1);
        }

        if (this.shootTarget != null)
        {
            float progress = getGoalProgress();
            if (tutorialState == 0)
            {
                shootTarget.canShoot = false;
            }
            else if (tutorialState == 1)
            {
                shootTarget.canShoot = true;
                // The values passed to scaleclamp pair progress 0.3..0.8 with 6..10 rows, 12..18
                // bullets and a 45..60 angle range; the casts to int truncate the results.
                shootTarget.shootsXRowsOfBulletsInRow = (int)scaleclamp(progress, 0.3f, 0.8f, 6f, 10f);
                shootTarget.bulletsAmount = (int)scaleclamp(progress, 0.3f, 0.8f, 12f, 18f);
                shootTarget.shootingAngleRange = (int)scaleclamp(progress, 0.3f, 0.8f, 45, 60);
                shootTarget.minPlayerSpecialThatTriggersShootingFreeze = 0.25f;
            }
            else if (tutorialState == 2)
            {
                // State 2 also lets the target change sides, uses larger ranges, and lowers the
                // special level that triggers the shooting freeze to 0.15.
                shootTarget.changesSide = true;
                shootTarget.shootsXRowsOfBulletsInRow = (int)scaleclamp(progress, 0.3f, 0.8f, 8f, 12f);
                shootTarget.bulletsAmount = (int)scaleclamp(progress, 0.3f, 0.8f, 18f, 24f);
                shootTarget.shootingAngleRange = (int)scaleclamp(progress, 0.3f, 0.8f, 60f, 80f);
                shootTarget.minPlayerSpecialThatTriggersShootingFreeze = 0.15f;
            }
        }
    }
}
