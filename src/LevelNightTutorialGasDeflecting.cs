/*
 * A tutorial level that walks the player through three tutorial states, each set up by SetState
 * with its own goal and a fresh NukeSpawner; any state past 2 ends the level. Each frame, update
 * shows the state's tutorial message once after a short delay, then drives that state: state 0
 * speeds up nuke spawning with progress, state 1 switches the spawner from gas shields to gas
 * bullets and sends rows of allies in from a screen edge, and state 2 fires bursts of side bullets
 * from one edge at a time. SpawnPoisonGas and SpawnShieldGas share a single gasTimer, so their
 * spawn rhythms are coupled.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelNightTutorialGasDeflecting : Tutorial
{
    private List<FlxMover> list1 = new List<FlxMover>() { null, null, null, null, null, null, null, null, null, null, null,
                                                        null, null, null, null, null, null, null, null, null, null, null,
                                                        null, null, null, null, null, null, null, null, null, null, null,
                                                        null, null, null, null, null, null, null, null, null, null, null,
                                                        null, null, null, null, null, null, null, null, null, null, null,
                                                        null, null, null, null, null, null, null, null, null, null, null,
                                                        null, null, null, null, null, null, null, null, null, null, null,
                                                        null, null, null, null, null, null, null, null, null, null, null,
                                                        null, null, null, null, null, null, null, null, null, null, null,
                                                        null, null, null, null, null, null, null, null, null, null, null,
                                                        null, null, null, null, null, null, null, null, null, null, null,
                                                        null, null, null, null, null, null, null, null, null, null, null,
                                                        null, null, null, null, null, null, null, null, null, null, null,
                                                        null, null, null, null, null, null, null, null, null, null, null,
                                                        null, null, null, null, null, null, null, null, null, null, null,
                                                        null, null, null, null, null, null, null, null, null, null, null,
                                                        null, null, null, null, null, null, null, null, null, null, null,
                                                        null, null, null, null, null, null, null, null};

    /// <summary>
    /// Countdown until the next row of allies in state 1; starting at 0 makes the first row appear
    /// on the first state-1 update that gets past the guards.
    /// </summary>
    private float spawnNukeTanksTimer = 0;
    /// <summary>
    /// Edge for the next ally row: 0 left, 1 right, 2 top, any other value bottom.
    /// </summary>
    private int subState = 0;
    /// <summary>
    /// Countdown between bullet volleys in state 2, holding either the 0.14 s gap inside a burst or
    /// the longer pause between bursts.
    /// </summary>
    private float shootBulletsTimer = 1;
    /// <summary>
    /// Edge of the current bullet burst (0 to 3); it starts at 0, so the first burst always comes
    /// from side 0.
    /// </summary>
    private int side;
    /// <summary>
    /// Number of volleys already fired in the current burst; reset to 0 when a burst ends.
    /// </summary>
    private int counter2;
    /// <summary>
    /// Holds each edge index 0 to 3 three times, so the next ally-row edge is taken from an even
    /// spread of the four.
    /// </summary>
    ChanceStruct<int> subStates = new ChanceStruct<int>(new List<int>()
    {
        0, 1, 2, 3, 0, 1, 2, 3, 0, 1, 2, 3
    }, true);

    public LevelNightTutorialGasDeflecting()
            : base()
    {
    }

    public override void Construct()
    {
        base.Construct();
        isShortLevel = true;
        Level.tutorialIndex = 3;
        Level.nextLevelClass = typeof(LevelNightZepelinsAndMIGs);
        Level.index = 4;

        addBackground(Data.instance.SpriteLevelBackground6, Data.instance.SpriteLevelWaterBackground6, 1.0f, 1.0f, false);
        setWeather();

        setGoal(Level.GOAL_BLOW_OFF_POISON, 24);

        // add 7 waves with the speed of the first level
        addWave(3, 1, 1.0f, 1.6f);
        addWave(5, 2, 0.6f, 0.9f);
        addWave(3, 3, 1.5f, -1);
        addWave(6, 2, 0.7f, 1);
        addWave(3, 3, 2f, -1);
        addWave(7, 2, 0.9f, 1.2f);
        addWave(3, 3, 2, -1);

        totalStates = 1;
        startLevel();
    }

    public override void update()
    {
        base.update();

        // Nothing below runs before the level starts, after completion, or while spawning is
        // disabled.
        if (!game.levelStarted || levelCompleted)
            return;
        if (!level.isSpawningEnabled)
            return;

        showTutorialMessageTimer += timeElapsed;
        // The message appears 0.2 s into the state, and shownTutorial stops it from being added
        // again on later frames.
        if (showTutorialMessageTimer > 0.2f && shownTutorial == false)
        {
            shownTutorial = true;
            if (tutorialState == 0)
                game.menu.addTutorialMessage(TXT.Get(TXT.TUTORIAL_TEXT_DEFLECT_GAS_1));
            if (tutorialState == 1)
                game.menu.addTutorialMessage(TXT.Get(TXT.TUTORIAL_TEXT_DEFLECT_GAS_2));
            if (tutorialState == 2)
                game.menu.addTutorialMessage(TXT.Get(TXT.TUTORIAL_TEXT_DEFLECT_GAS_3));
        }

        //-------------
        // TUTORIAL STATE 2
        if (tutorialState == 2)
        {
            shootBulletsTimer -= timeElapsed;

            if (shootBulletsTimer < 0)
            {
                // Burst length grows with goal progress: the arguments map progress 0..1 onto
                // 3..11 before rounding.
                int counter = UMath.round(scaleclamp(getGoalProgress(), 0.0f, 1.0f, 3f, 11.0f));
                // Volleys keep firing while counter2 <= counter. At progress 0 (counter 3),
                // volleys run for counter2 0 to 3, which gives four volleys 0.14 s apart. The next
                // expiry sees counter2 = 4 > 3 and ends the burst.
                if (counter2 > counter)
                {
                    // The pause between bursts shortens from 4 s at progress 0 to 2.4 s at full
                    // progress, and a new edge is chosen for the next burst.
                    this.shootBulletsTimer = scaleclamp(getGoalProgress(), 0.0f, 1.0f, 4.0f, 2.4f);

                    side = sides.getRndElement();
                    counter2 = 0;

                    // Leaving here means the burst-ending expiry fires no volley.
                    return;
                }

                shootBulletsTimer = 0.14f;
                counter2++;

                int i;

                float multiRotation = (random()) * 360.0f;
                int number = 20;
                float speedMul = 1;
                for (i = 0; i < number; i++)
                {
                    // Bullets come from a pool; Construct runs only once per pooled object, while
                    // reset runs on every reuse.
                    SoldierSideBullet e = SoldierSideBullet.group.recycleFromThis();
                    if (!e._constructed)
                        e.Construct();

                    e.reset();

                    // Bullets start outside the screen, so off-screen killing is disabled or they
                    // would be removed at once.
                    e.disableKillOffScreen = true;
                    e.exists = true;

                    // Each spawn line sits half a bullet width plus 8 px beyond its screen edge.
                    int offset = 8;
                    float enemyWidthHalf = e.width * 0.5f + offset;

                    int rightEnemySpawnPosition = (int)-enemyWidthHalf;
                    int leftEnemySpawnPosition = (int)(gameSize.x + offset + enemyWidthHalf);
                    int topEnemySpawnPosition = (int)-enemyWidthHalf;
                    int bottomEnemySpawnPosition = (int)(gameSize.y + offset + enemyWidthHalf);

                    float moveForward = 0;

                    // With 20 bullets the step is 1/20, so bullet i sits at i/20 of the edge
                    // length. For example, bullet 10 is at the midpoint, and the row covers 0 to
                    // 19/20 of the edge.
                    float temp = 1.0f / number;

                    // Side 0 spawns left of the screen with direction 0, side 1 right with 180,
                    // side 2 above with 90, and side 3 below with 270. Each bullet then moves at
                    // 160 along its direction.
                    if (side == 0)
                    {
                        e._x = rightEnemySpawnPosition - moveForward;
                        e._y = gameSize.y * i * temp;

                        e.direction = 0;
                    }
                    else if (side == 1)
                    {
                        e._x = leftEnemySpawnPosition + moveForward;
                        e._y = gameSize.y * i * temp;
                        e.direction = 180;
                    }
                    else if (side == 2)
                    {
                        e._x = gameSize.x * i * temp;
                        e._y = topEnemySpawnPosition - moveForward;

                        e.direction = 90;
                    }
                    else if (side == 3)
                    {
                        e._x = gameSize.x * i * temp;
                        e._y = bottomEnemySpawnPosition + moveForward;

                        e.direction = 270;
                    }

                    e.setVelocity(160 * speedMul, e.direction);
                }
            }
        }

        if (tutorialState == 0)
        {
            // Spawn speed eases from 1.5 toward 0.5 as progress goes from 0 to 0.7, and stays at
            // 0.5 past that.
            nukeSpawner.nukeSpawnSpeed = scaleclamp(getGoalProgress(), 0, 0.7f, 1.5f, 0.5f);
        }
        else if (tutorialState == 2)
        {
            nukeSpawner.nukeSpawnSpeed = scaleclamp(getGoalProgress(), 0, 0.7f, 2.5f, 1f);
        }
        else if (tutorialState == 1)
        {
            // For the first quarter of the goal only gas shields spawn; after that the spawner
            // switches to gas bullets and stops shields.
            if (getGoalProgress() < 0.25f)
            {
                nukeSpawner.spawnGasBullets = false;
                nukeSpawner.spawnGasShields = true;
                nukeSpawner.nukeSpawnSpeed = 0.7f;
            }
            else
            {
                nukeSpawner.spawnGasBullets = true;
                nukeSpawner.spawnGasShields = false;
                nukeSpawner.nukeSpawnSpeed = scaleclamp(getGoalProgress(), 0, 0.8f, 2.0f, 0.5f);
            }

            float cooldown = 0;
            float range = 240;

            // Past 75% progress the timer drains 1.5 times as fast, so rows arrive more often.
            spawnNukeTanksTimer -= timeElapsed;
            if (getGoalProgress() > 0.75f)
                spawnNukeTanksTimer -= 0.5f * timeElapsed;

            // This return also skips the rest of update, which is harmless only because nothing
            // follows the ally spawning.
            if (spawnNukeTanksTimer > 0)
                return;

            // The row interval is 1.5 × (2 down to 1) over progress 0.5 to 1. That is 3 s up to
            // half progress, then falling to 1.5 s at full progress.
            spawnNukeTanksTimer = 1.5f * scaleclamp(getGoalProgress(), 0.5f, 1f, 2.0f, 1f);

            int dist = 200;
            int width = 20;
            // The first and last 9 edge coordinates are skipped, keeping rows away from the
            // corners.
            int offset = 9;
            if (subState == 0)
            {
                // Each kept edge point gets three allies at the same spot, with targets 200, 220
                // and 240 px inward. This produces three parallel columns marching into the
                // screen.
                for (int i = offset; i < Data.leftEdgeCoordinates.Count - offset; i++)
                {
                    for (int c = 0; c < 3; c++)
                    {
                        Ally e = game.basicAllias.recycleFromThis();
                        if (!e._constructed)
                            e.Construct();
                        e.reset();
                        e._x = Data.leftEdgeCoordinates[i].x + 0 * randomRange(10, -10);
                        e._y = Data.leftEdgeCoordinates[i].y + 0 * randomRange(10, -10);

                        cooldown += 0.1f;

                        e.targetX = e._x + dist + width * c;
                        e.targetY = e._y;
                    }
                }
            }
            else if (subState == 1)
            {
                for (int i = offset; i < Data.rightEdgeCoordinates.Count - offset; i++)
                {
                    for (int c = 0; c < 3; c++)
                    {
                        Ally e = game.basicAllias.recycleFromThis();
                        if (!e._constructed)
                            e.Construct();
                        e.reset();
                        e._x = Data.rightEdgeCoordinates[i].x + 0 * randomRange(10, -10);
                        e._y = Data.rightEdgeCoordinates[i].y + 0 * randomRange(10, -10);

                        cooldown += 0.1f;

                        e.targetX = e._x - dist - width * c;
                        e.targetY = e._y;
                    }
                }
            }
            else if (subState == 2)
            {
                for (int i = offset; i < Data.topEdgeCoordinates.Count - offset; i++)
                {
                    for (int c = 0; c < 3; c++)
                    {
                        Ally e = game.basicAllias.recycleFromThis();
                        if (!e._constructed)
                            e.Construct();
                        e.reset();
                        e._x = Data.topEdgeCoordinates[i].x + 0 * randomRange(10, -10);
                        e._y = Data.topEdgeCoordinates[i].y + 0 * randomRange(10, -10);

                        cooldown += 0.1f;

                        e.targetY = e._y + dist + width * c;
                        e.targetX = e._x;
                    }
                }
            }
            else
            {
                for (int i = offset; i < Data.bottomEdgeCoordinates.Count - offset; i++)
                {
                    for (int c = 0; c < 3; c++)
                    {
                        Ally e = game.basicAllias.recycleFromThis();
                        if (!e._constructed)
                            e.Construct();
                        e.reset();
                        e._x = Data.bottomEdgeCoordinates[i].x + 0 * randomRange(10, -10);
                        e._y = Data.bottomEdgeCoordinates[i].y + 0 * randomRange(10, -10);

                        cooldown += 0.1f;

                        e.targetY = e._y - dist - width * c;
                        e.targetX = e._x;
                    }
                }
            }

            // A new edge is picked after every row, so consecutive rows may come from the same
            // side.
            subState = subStates.getRndElement();
        }
    }

    /// <summary>
    /// Holds each side 0 to 3 twice; shared by the bullet bursts and both gas spawners.
    /// </summary>
    protected static ChanceStruct<int> sides = new ChanceStruct<int>(new List<int>()
    {
        0, 0, 1, 1, 2, 2, 3, 3,
    }, true);

    protected override void SetState(int tutorialState)
    {
        base.SetState(tutorialState);

        // Every state change resets the shield count, the blown-off poison counter and ally aiming
        // before the state-specific setup runs.
        shieldsSpawnCount = 7;
        level.poisonGasesBlownOffCount = 0; 
        nukeTargetAimsAllias = false;
        if (tutorialState == 0)
        {
            // State 0 asks for 50 blown-off poison clouds, using a new spawner that starts slow
            // (speed 3) and spawns gas shields.
            setGoal(Level.GOAL_BLOW_OFF_POISON, 50);
            nukeSpawner = FlxNew.Create<NukeSpawner>(false);
            nukeSpawner.Construct();
            nukeSpawner.nukeSpawnSpeed = 3f;
            nukeSpawner.spawnGasShields = true;
            shieldsSpawnCount = 7;
        }
        else if (tutorialState == 1)
        {
            // Shields left from the previous state are cleared, and the goal becomes saving 80
            // before any ally rows appear.
            game.shieldGases.killAllMembers();
            setGoal(Level.GOAL_SAVE_PUSSIES, 80);
            nukeSpawner = FlxNew.Create<NukeSpawner>(false);
            nukeSpawner.Construct();
            nukeSpawner.nukeSpawnSpeed = 3f;
            nukeSpawner.spawnGasShields = true;
            nukeTargetAimsAllias = true;
        }
        else if (tutorialState == 2)
        {
            // Shields, poison and gas bullets are all cleared so state 2 starts from an empty
            // field with gas bullets only.
            game.shieldGases.killAllMembers();
            game.poisonGases.killAllMembers();
            game.gasBullets.killAllMembers();
            setGoal(Level.GOAL_BLOW_OFF_POISON, 80);
            nukeSpawner = FlxNew.Create<NukeSpawner>(false);
            nukeSpawner.Construct();
            nukeSpawner.nukeSpawnSpeed = 3f;
            nukeSpawner.spawnGasBullets = true;
        }
        else
        {
            game.shieldGases.killAllMembers();
            game.poisonGases.killAllMembers();
            game.gasBullets.killAllMembers();
            // Any state beyond 2 clears all gases and marks the level complete.
            levelCompleted = true;
        }
    }

    /// <summary>
    /// Shared by SpawnPoisonGas and SpawnShieldGas, so calling both in one frame drains it twice as
    /// fast.
    /// </summary>
    protected float gasTimer = 0;
    protected void SpawnPoisonGas()
    {
        // The timer drains at five units per second. Each refill is 1 + 0.5·random() divided by a
        // factor rising from 1 to 4 with progress, so spawns come about four times as often at
        // full progress.
        gasTimer -= 5 * timeElapsed;
        if (gasTimer <= 0)
        {
            gasTimer += (1 + UMath.random() * 0.5f) / scaleclamp(getGoalProgress(), 0, 1, 1, 4);
            GasPoison e = game.gasBullets.recycleFromThis();
            if (!e._constructed)
                e.Construct();
            e.reset();

            int side = sides.getRndElement();
            // Side 0 starts one width off the left edge moving at direction 0; side 1 starts at x
            // 580 moving at 180. Each gets a speed of 200 plus up to 50 scaled by random().
            if (side == 0)
            {
                e.x = -e.width;
                e.setVelocity(200 + UMath.random() * 50, 0);
            }
            else if (side == 1)
            {
                e.x = 580;
                e.setVelocity(200 + UMath.random() * 50, 180);
            }

            e._y = 50 + UMath.random() * 480;
        }
    }

    protected void SpawnShieldGas()
    {
        // No new shield gases while more than 80 are alive.
        if (game.shieldGases.countLiving() > 80) // limit shields
            return;
        gasTimer -= 5 * timeElapsed;
        if (gasTimer <= 0)
        {
            gasTimer += (1 + UMath.random() * 0.5f) / scaleclamp(getGoalProgress(), 0, 1, 1, 4);

            // Each expiry spawns four shield gases, each with its own side, speed and height.
            for (int c = 0; c < 4; c++)
            {
                GasBlack shieldGasNew = game.shieldGases.recycleFromThis();
                if (!shieldGasNew._constructed)
                    shieldGasNew.Construct();
                shieldGasNew.reset();

                int fromWhereToSpawn = sides.getRndElement();
                if (fromWhereToSpawn == 0)
                {
                    shieldGasNew.x = -shieldGasNew.width;
                    shieldGasNew.setVelocity(200 + UMath.random() * 50, 0);
                }
                else if (fromWhereToSpawn == 1)
                {
                    shieldGasNew.x = 580;
                    shieldGasNew.setVelocity(200 + UMath.random() * 50, 180);
                }
                shieldGasNew._y = 50 + UMath.random() * 480;
            }
        }
    }
}
