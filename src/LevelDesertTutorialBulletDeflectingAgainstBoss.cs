/*
 * Runs a desert tutorial level that teaches bullet deflection. Construct sets up the level, queues
 * seven waves, starts the level and places a dummy player. SetState then steps through three
 * stages, each with a higher deflection goal, and any other state ends the tutorial. Each frame,
 * update shows the current stage's message once and then fires bullets from off-screen: in stage
 * 0, columns drop from the top in bursts, and in stages 1 and 2, a 25-bullet wall lined up with
 * the player arrives from one side. The shared shootBulletsTimer paces both patterns and is reset
 * by every SetState call.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// LevelDesertTutorialBulletDeflectingAgainstBoss
/// </summary>
public class LevelDesertTutorialBulletDeflectingAgainstBoss : Tutorial
{
	protected EnemyFactory eneFactory;	
	public DummyPlayer dummyPlayer;
	private TutorialShootTargetEnemyBoss shootTarget;
	protected float lastAmmo;
    private static Point bulletPos = new Point();
    private static Point bulletOff = new Point();
    /// <summary>
    /// Countdown in seconds to the next volley. SetState sets it to 1.5, and update lowers it by
    /// timeElapsed.
    /// </summary>
    private float shootBulletsTimer = 1;
    /// <summary>
    /// Side picker for the bullet wall: 0 left, 1 right, 2 top, 3 bottom. Each side appears twice
    /// in the list.
    /// </summary>
    private static ChanceStruct<int> sides = new ChanceStruct<int>(new List<int>() { 0, 0,1,1,2,2,3,3 }, true);
    /// <summary>
    /// Column multipliers for top targets; each is multiplied by 80, giving offsets of -160 to 160
    /// from FlxG.center.
    /// </summary>
    private static ChanceStruct<int> cameraPositions = new ChanceStruct<int>(new List<int>() { -2,-1,0,1,2});
    private float spawnTopCameraTimer;
    private float spawnCamerasTimer = 1;
    private float introTimer;

    private float timeScale = 1;

    private List<FlxMover> list1 = new List<FlxMover>()
    { null,null,null,null,null,null,null,null,null,null,null,null,null, null,null,
        null,null,null,null,null,null,null,null,null,null,null,null,null,null,null,null,null,
        null, null,null,null,null,null,null,null,null,null,null,null,null,null,null,
        null,null,null,null,null,null,null,null,null,null, null,null,null,null,null, null,null,null,null,null,null,null,null,null,null,
        null,null,null,null,null,null,null,null,null,null, null,null,null,null,null, null,null,null,null,null,null,null,null,null,null,
        null,null,null,null,null,null,null,null,null,null, null,null,null,null,null, null,null,null,null,null,null,null,null,null,null,
    
    };
    private List<FlxMover> list2 = new List<FlxMover>()
    { null,null,null,null,null,null,null,null,null,null,null,null,null, null,null,
        null,null,null,null,null,null,null,null,null,null,null,null,null,null,null,null,null,
        null, null,null,null,null,null,null,null,null,null,null,null,null,null,null,
        null,null,null,null,null,null,null,null,null,null, null,null,null,null,null, null,null,null,null,null,null,null,null,null,null,
        null,null,null,null,null,null,null,null,null,null,null,null,null,null,null,
        null,null,null,null,null,null,null,null,null,null,null,null,null,null,null,
    
    };
 
    public LevelDesertTutorialBulletDeflectingAgainstBoss() : base()
	{
	}
    private float startTime;
    private float startTime2;
    /// <summary>
    /// Counts wall volleys since the last side switch. It is set to -1 on a switch so that the next
    /// increment brings it back to 0.
    /// </summary>
    private int changeSideCounter = 0;
    /// <summary>
    /// Side the walls come from in stages 1 and 2. It persists between volleys.
    /// </summary>
    private int lastSide = 0;
    private int shootedCounter = 4;
    private float delayTimer;
    /// <summary>
    /// Counts stage-0 volleys; every fourth one triggers a longer pause.
    /// </summary>
    private int delayCounter = 0;
    private int maxShootedCounter = 4;
	public override void Construct()
	{
		base.Construct();
		
		isShortLevel = true;
		
		spawnPowerUpsEnabled = false;
	    Level.tutorialIndex = 0;
        Level.nextLevelClass = typeof(LevelDesertPlanesTanksSoldiers);
	    Level.index = 0;
	    Level.indexName = 20;
        addBackground(Data.instance.SpriteLevelBackgroundNew3);
        // Kill-all goal with count 0. SetState later replaces it with the deflection goals.
        setGoal(Level.GOAL_KILL_ALL, 0);
		
		setWeather();

        // Seven waves are queued, alternating between kinds 1 and 2 and kind 3 with -1 as the
        // fourth argument.
        addWave(3f, 1, 1.0f, 1.6f, 1, 0);
        addWave(5f, 2, 0.6f, 0.9f, 1, 0);
        addWave(3f, 3, 1.5f, -1f, 1, 0);
        addWave(6f, 2, 0.7f, 1.0f, 1, 0);
        addWave(3f, 3, 2.0f, -1, 1, 0);
        addWave(7f, 2, 0.9f, 1.2f, 1, 0);
        addWave(3f, 3, 2.0f, -1, 1, 0);



        totalStates = 2;
        startLevel();
		
		// A non-playing figure at x 80, 40 above FlxG.center, rotated to 270. It is also
		// registered on game so other code can reach it.
		dummyPlayer = FlxNew.Create<DummyPlayer>();
		dummyPlayer.Construct();
		game.playerLayer.add(dummyPlayer);
		
		dummyPlayer._x = 80;
		dummyPlayer._y = FlxG.center - 40;
		game.dummyPlayer = dummyPlayer;
		dummyPlayer.angle = 270;
	}
	
	protected override void SetState(int tutorialState)
	{
		base.SetState (tutorialState);
		
		// Applied on every state change, before the per-stage settings.
		regenSpecialWhileNotShooting = false;
		shootBulletsTimer = 1.5f;
		
		if (tutorialState == 0)
		{
            // Stage 0 starts with a full special meter and a high environment charge multiplier
            // (200), with a goal of 60 deflections.
            player.special = player.MAX_SPECIAL;
            disabledAmmoSpawning = true;
            setGoal(Level.GOAL_DEFLECT_BULLETS, 60);
            specialEnviromentChargeMultiplier = 200;
        }
        else if (tutorialState == 1)
		{
		    // Stage 1 clears the deflection count and empties special. The goal rises to 80 and
		    // the charge multiplier drops to 10.
		    player.propelerCostMulti = 1.6f;
			specialEnviromentChargeMultiplier = 10;
            level.deflectedBullets = 0;
            player.special = 0;
			disabledAmmoSpawning = true;
            setGoal(Level.GOAL_DEFLECT_BULLETS, 80);
            
		}
		else if (tutorialState == 2)
		{
		    // Stage 2 clears deflections but keeps whatever special is left. The goal is 160 with
		    // a multiplier of 4.
		    player.propelerCostMulti = 1.6f;
            specialEnviromentChargeMultiplier = 4;
            level.deflectedBullets = 0;
            disabledAmmoSpawning = true;
            setGoal(Level.GOAL_DEFLECT_BULLETS, 160);

        }
        else 
        {
			
			// Every other state, including -1 from the auto-finish control, removes the shoot
			// target and finishes the tutorial.
			if (shootTarget != null) shootTarget.kill();
			shootTarget = null;
			
			onAllTasksFinished();
        }
	}
	
    /// <summary>
    /// Takes one SoldierSideBullet from the pool, places it at (x, y) and moves it with the given
    /// speed at direction 0. The loop runs exactly once.
    /// </summary>
    private void spawnBulletAt(float x, float y,float speed)
    {
        float angle = random()*360;
        int side = sides.getRndElement();
        int boffset = 20;
        for (int i = 0; i < 1; i++)
        {
                SoldierSideBullet bul = SoldierSideBullet.group.recycleFromThis(0);

                // A recycled bullet may never have been constructed, so Construct runs only when
                // needed, and reset runs every time.
                if (!bul._constructed) bul.Construct();
                bul.reset();
                bul.disableKillOffScreen = true;
                bul.exists = true;
                
                bul.scaleX = bul.scaleY = 1;
                bul._x = x;
                bul._y = y;
                
                bul.setVelocity(speed, 0);
        }
    }
    /// <summary>
    /// Centres the rings 300 units from the player, along the player's angle toward (FlxG.center,
    /// FlxG.center), and lays the bullets out on growing rings.
    /// </summary>
    private void spawnXBulletsInCircleNearPlayer(int count,float speed)
    {
        float angle = player.angleTowards(FlxG.center, FlxG.center);
        float dist = 300;
        float cx = player._x+lengthdir_x(dist, angle);
        float cy = player._y + lengthdir_y(dist, angle);
        float startD = 4;
        int rCounter = 2;
        int cCounter = 2;
        float ang = 0;
        for (int i = 0; i < count; i++)
        {
            // Starts a new ring: the radius grows by 26, two more slots are added and the ring is
            // turned by 90. Trace: i 0-1 use radius 4 with 2 slots; i 2-5 use radius 30 with 4
            // slots; i 6-11 use radius 56 with 6 slots.
            if (i == cCounter)
            {
                ang += 90;
                startD += 26;
                rCounter+=2;
                cCounter += rCounter;
            }
            // Slot spacing is integer 360/rCounter (180, 90, 60, 45, 36 for 2 to 10 slots). It is
            // multiplied by the overall index i, not the index within the ring.
            spawnBulletAt(cx + lengthdir_x(startD, ang + i*(360/rCounter)), cy + lengthdir_y(startD, ang + i * (360 / rCounter)),speed);
        }
    }
    /// <summary>
    /// Adds targets above the screen only while fewer than 4 are alive and special is below 60% of
    /// its maximum.
    /// </summary>
    private void spawnCamerasAtTop()
    {
        if (game.tutorialShootTargets.countLiving() < 4)
        {
            if (player.special < 0.6f*player.MAX_SPECIAL)
            {
                // The timer drains faster when special is lower. scaleclamp maps special from the
                // range 0 to half of MAX_SPECIAL onto a rate multiplier between 4 and 1.
                spawnTopCameraTimer -= timeElapsed * (scaleclamp(player.special, 0, 0.5f * player.MAX_SPECIAL, 4, 1));
                if (spawnTopCameraTimer < 0)
                {
                    spawnTopCameraTimer = 0.5f;


                    // A new target is placed at y -100 with zero velocity, and the timer is reset
                    // to 0.5 s.
                    var tcam = level.spawnEnemy(typeof (TutorialShootTargetEnemy)) as TutorialShootTargetEnemy;
                    tcam._x = FlxG.center + cameraPositions.getRndElement()*80;
                    tcam._y = -100;

                    tcam.setVelocity(0, 0);
               }
            }
        }
    }
    
	public override void update()
	{
        // Set before the spawning check, so it applies even on frames that return early.
        player.speedUpWhileUsingSpecial = false;
		if (!level.isSpawningEnabled) return;

        base.update();

	    // The auto-finish control passes -1, which reaches SetState's final branch and finishes
	    // the tutorial.
	    if (Controls.AUTOFINISHLEVEL) SetState(-1);

		// Cleared on every frame after base.update, so the true value that SetState sets lasts
		// only until the next update.
		disabledAmmoSpawning = false;
		spawnPowerUpsEnabled = false;

        // The stage message appears once, 0.2 s after shownTutorial turns false.
        showTutorialMessageTimer += timeElapsed;
        if (showTutorialMessageTimer > 0.2f && !shownTutorial)
        {
            shownTutorial = true;
            if (tutorialState == 0)
            game.menu.addTutorialMessage(TXT.Get(TXT.TUTORIAL_TEXT_DEFLECTING_1));
            if (tutorialState == 1)
                game.menu.addTutorialMessage(TXT.Get(TXT.TUTORIAL_TEXT_DEFLECTING_2));
            if (tutorialState == 2)
                game.menu.addTutorialMessage(TXT.Get(TXT.TUTORIAL_TEXT_DEFLECTING_3));
        }

        int offsetX = 25;
        if (tutorialState == 0)
        {
            shootBulletsTimer -= timeElapsed;
            if (shootBulletsTimer < 0)
            {
                shootBulletsTimer = 0.3f;

                // Volleys come every 0.3 s, but the fourth sets the timer to 2 s and resets the
                // counter. The result is bursts of four volleys separated by about 2 s.
                delayCounter++;
                if (delayCounter == 4)
                {
                    shootBulletsTimer = 2;
                    delayCounter = 0;
                }


                int offY = 24;
                var s = lastSide;
                
                // Four bullets at x = (j+2)*24, that is 48, 72, 96 and 120, start just above the
                // top edge at direction 90 and speed 210.
                for (int j = 0, k = 4; j < k; j++)
                {

                    var bul = SoldierSideBullet.group.recycleFromThis(0);

                    if (!bul._constructed) bul.Construct();
                    bul.reset();
                    bul.disableKillOffScreen = true;
                    bul.exists = true;
                    float w = 0+ (j + 2) *24;
                    bul._x = 0+ w;
                    bul.y = -bul.height - 20;
                    bul.direction = 90;
                    bul.setVelocity(210, bul.direction);
                    bul.angle = bul.direction;
                    

                }
                // Five more bullets at x = FlxG.height - 40 - j*24 (height-40 down to height-136),
                // with the same start height, direction and speed.
                for (int j = 0, k = 5; j < k; j++)
                {

                    var bul = SoldierSideBullet.group.recycleFromThis(0);

                    if (!bul._constructed) bul.Construct();
                    bul.reset();
                    bul.disableKillOffScreen = true;
                    bul.exists = true;
                    float h = FlxG.height;
                    bul._x = FlxG.height - j*24-40;

                    bul.y = -bul.height - 20;
                    
                    bul.direction = 90;
                    bul.setVelocity(210, bul.direction);
                    bul.angle = bul.direction;
                    

                }
            }
        }
        if (tutorialState == 1 || tutorialState ==2 )
        {
            shootBulletsTimer -= timeElapsed;
            if (shootBulletsTimer < 0)
            {
                shootBulletsTimer = 0.3f;


                float angle = random() * 360;
                changeSideCounter++;
                // The number of volleys before a side switch grows with percentageComplete: 4
                // below 20%, then 5, 6, 7, 8 and 9, up to 10 from 90% on.
                int side = 8;
                if (percentageComplete < .2f)
                {
                    side = 4;
                }
                else if (percentageComplete < 0.4f)
                {
                    side = 5;
                }
                else if (percentageComplete < 0.6f)
                {
                    side = 6;
                }
                else if (percentageComplete < 0.7f)
                {
                    side = 7;
                }
                else if (percentageComplete < 0.8f)
                {
                    side = 8;
                }
                else if (percentageComplete < 0.9f)
                {
                    side = 9;
                }
                else
                {
                    side = 10;
                }
                    
                // When the limit is passed, a new side is chosen, the timer pauses for 2.6 s and
                // no volley is fired. With limit 4, the counter restarts at -1, fires at 0 to 4
                // and switches at 5, so each cycle has five volleys.
                if (changeSideCounter > side)
                {
                    lastSide = sides.getRndElement();
                    changeSideCounter = -1;
                    shootBulletsTimer = 2.6f;
                    
                    return;
                }
                int offY = 24;
                var s = lastSide;
                // Stage 1 always uses the top side; only stage 2 uses the randomly picked side.
                if (tutorialState == 1) s = lastSide = 2;
                 
                
                // The loop breaks after j equals offY (24), so each wall has 25 bullets.
                for (int j = 0, k = 26; j < k; j++)
                {
                
                    var bul = SoldierSideBullet.group.recycleFromThis(0);
                
                    if (!bul._constructed) bul.Construct();
                    bul.reset();
                    bul.disableKillOffScreen = true;
                    bul.exists = true;
                    // Starting coordinates sit half a bullet width plus offsetX (25) beyond the
                    // edge. The far edges add offsetX once more.
                    float w = bul.width * 0.5f + offsetX;
                    int x = (int)(-w);
                    int x2 = (int)(gameSize.x + offsetX + w);
                    int y = (int)(-w);
                    int y2 = (int)(gameSize.y + offsetX + w);
                    int boffset = 0;
                    float distbul = 20;
                    if (s == 0)
                    {
                        bul._x = x-boffset;
                        // offY*0.5*20 = 240, so the bullets run from the player's coordinate +240
                        // down to -240 in steps of 20. The bullet at j 12 lines up with the
                        // player.
                        bul._y = player._y + offY * 0.5f * 20 - j * 20;
                        bul.direction = 0;
                    }
                    else if (s == 1)
                    {
                        bul._x = x2 + boffset;
                        bul._y = player._y + offY * 0.5f * 20 - j * 20;
                        bul.direction = 180;
                    }
                    else if (s == 2)
                    {
                        bul._x = (player._x + offY * 0.5f * 20 - j * 20);
                        bul._y = y-boffset;
                        bul.direction = 90;
                    }
                    else if (s == 3)
                    {
                        bul._x = (player._x + offY * 0.5f * 20 - j * 20);
                        bul._y = y2 + boffset;
                        bul.direction = 270;
                    }
                    // All wall bullets move at speed 210 along their side's direction, and their
                    // sprites are rotated to match.
                    bul.setVelocity(210, bul.direction);
                    bul.angle = bul.direction;
                    if (j == offY) break;
                
                }
            }

        }
	}
	
}
