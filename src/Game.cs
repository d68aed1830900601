/*
 * Runs one play session as a Flixel group. Construct builds the draw layers and every enemy,
 * bullet, pickup and effect pool, then picks the level from a System.Type and adds the player, HUD
 * and intro. Each frame, update first runs the goal-text and leaderboard step and then the intro
 * countdown that sets levelStarted. Once the level has started, it runs overlap passes between
 * enemies, enemy bullets, explosions, the player's propeller and bullets, allies and gases, then
 * separation pushes and enemy counts. Many bullet and effect groups are static and kept alive with
 * dontDestroy, so the next Construct reuses them when they are not null. The ending runs
 * endingScene's small state machine into an EndScreen; saveProgress and saveScore write stars,
 * crowns, keys and scores to saveData, and exitGame hides the pools and switches state.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using System;
using System.Linq;
using NorsaRio;
using Flixel;

/// <summary>
/// The game state.
/// </summary>
public class Game : FlxGroup
{
    #region non editor vars

    public bool isGameplayEnabled = true;
    public bool isHelicopterLanding = true;
    public bool scoringEnabled = true;
    
    /// <summary>
    /// A negative value means no cap has been set; saveScore writes Level.starScore3 here when a
    /// normal level ends with all three stars.
    /// </summary>
    public float limitedScoreAmount = -1;
    /// <summary>
    /// saveProgress sets this to false after it has written the level's progress.
    /// </summary>
    public bool addScore = true;

    public bool forceCursorVisible;
    public bool gameStarted;

    /// <summary>
    /// Run counters that exitGame adds to the lifetime statistics in saveData and then resets to
    /// zero; the deflection count rises on both propeller and shotgun deflections.
    /// </summary>
    public int totalBulletsDeflectedInThisRun;
    public int totalVehiclesKills;
    public int totalPlayerDeaths;

    #endregion
    
    //layers
    public FlxGroup playerLayer;
    /// <summary>
    /// Child groups of this Game created by addLayers; middleLayer receives most pools, playerLayer
    /// the player and its effects, and HUDLayer the menu, hurt overlay and text effects.
    /// </summary>
    public FlxGroup tileLayer;
    public FlxGroup backLayer;
    public FlxGroup middleLayer;
    public FlxGroup frontLayer;
    public FlxGroup HUDLayer;
    public FlxGroup glassLayer;

    /// <summary>
    /// Seven draw-order groups added to middleLayer in this sequence, so soldiers draw beneath
    /// ground units, which draw beneath flying units and the flying boss groups.
    /// </summary>
    public FlxTypedGroupEnemyDrawingOrder enemiesDrawGroupSoldiers;
    public FlxTypedGroupEnemyDrawingOrder enemiesDrawGroupGroundUnits;
    public FlxTypedGroupEnemyDrawingOrder enemiesDrawGroupGroundBossUnits;
    public FlxTypedGroupEnemyDrawingOrder enemiesDrawGroupGroundBossUnits2;
    public FlxTypedGroupEnemyDrawingOrder enemiesDrawGroupFlyingUnits;
    public FlxTypedGroupEnemyDrawingOrder enemiesDrawGroupFlyingBossUnits;
    public FlxTypedGroupEnemyDrawingOrder enemiesDrawGroupFlyingBossUnits2;
    /// <summary>
    /// Boss instance lists scanned by SeparateEnemies to push overlapping bosses apart; Construct
    /// creates them empty.
    /// </summary>
    public List<EnemyBoss2> enemyBoss2List;
    public List<FinalEnemyBoss2> finalEnemyBoss2List;

    public float soldiersTotalScore;

    /// <summary>
    /// The level type chosen in Construct's if-chain; the matching FlxNew.Create call stores the
    /// new level in FlxBasic._level.
    /// </summary>
    protected System.Type levelToPlay;

    /// <summary>
    /// Flash sprite that update fades by 3 alpha per second while it exists, hiding it once alpha
    /// reaches zero.
    /// </summary>
    public FlxSprite specialAttackFlash;

    public PlayerCursor playerCursor;

    public SpawnZoneMarkerManager spawnMarkerManager;

    /// <summary>
    /// Countdowns lowered by timeElapsed on every started frame; nothing here stops them at zero.
    /// </summary>
    public float timeSinceLastAmmoSpawned = 0;
    public float timeSinceLastPowerUpSpawned = 0;
    
    /// <summary>
    /// Four invisible rectangles, 80 pixels thick, lying along the screen borders; they are built
    /// at the end of Construct.
    /// </summary>
    public List<FlxMover> edges;

    /// <summary>
    /// Set by update when the intro countdown finishes; it gates every per-frame gameplay pass.
    /// </summary>
    public bool levelStarted = false;

    /// <summary>
    /// Not null while the end screen shows; endingScene creates it, and
    /// continuePlayingAfterEndScreenShown removes it and sets it back to null.
    /// </summary>
    public EndScreen endScreen;
    
    protected FlxSprite introMSG;
    protected GameText missionTitleText;
    public GameText missionDescText;
    public NewInGameMenu menu;
    
    public HitMessageText hitMessage;
    
    public IntroGroup introGroup;
    public TasksGroup goalText;
    public int ammoCombo;

    public FlxGroup nukeTargets;
    public FlxTypedGroupAutoNukeTarget autoNukeTargets;
    public FlxTypedGroupNukeTarget standardNukeTargets;
    
    public FlxTypedGroupTutorialShootTargetEnemy tutorialShootTargets;
    
    public FlxTypedGroupGas gases;
    public FlxTypedGroupGasBullet gasBullets;
    public FlxTypedGroupStarShipShield starShipShields;
    public FlxTypedGroupPoisonGas poisonGases;
    public FlxTypedGroupFireGas fireGases;
    public FlxTypedGroupShieldGas shieldGases;
    public FlxTypedGroupSmallPoisonGas smallPoisonGases;

    public FlxTypedGroupDeflectedBulletTrail deflectedBulletTrails;

    public FlxTypedGroupEnemyConstructCore enemyConstructCores;
    public FlxTypedGroupEnemyBoss2Ext enemyBoss2Ext;
    public FlxTypedGroupEnemyBoss2ExtShields enemyBoss2ExtShields;
    public FlxTypedGroupEnemyBoss2ExtRandom enemyBoss2ExtRandom;
    public FlxTypedGroupAirPlane standardAirplanes;
    public FlxTypedGroupAirPlaneAvoidsWhenNear airplanesAvoidsWhenNear;
    public FlxTypedGroupAirPlaneBigAvenger airplaneBigAvengers;

    //saving variables

    public int currentHighScore;
    /// <summary>
    /// Stored trophy and key counts for this level, read in Construct; a sum of three or more
    /// enables the leaderboard start in score mode.
    /// </summary>
    int currentTrophies;
    int currentKeys;

    public FlxTypedGroupPasser passers;
    public FlxTypedGroupAirplaneSmall smallAirplanes;
    public FlxTypedGroupBasicTank basicTanks;
    public FlxTypedGroupTankEdgeSpreadShoot edgeShootingTanks;
    public FlxTypedGroupPoisonTank poisonTanks;
    public FlxTypedGroupLaserTank laserTanks;
    public FlxTypedGroupBigTank bigTanks;
    public FlxTypedGroupBasicCameraEnemy basicCameras;
    public FlxTypedGroupCameraTeleportOnProximity teleportingCameras;
    public FlxTypedGroupCameraEnemyBase allCameraEnemies;
    public FlxTypedGroupCameraShooter shootingCameras;
    public FlxTypedGroupChinook chinooks;
    public FlxTypedGroupZepelin zepelins;
    public FlxGroup zepelinsAndChinooks;
    public FlxTypedGroupEnemyMine enemyMines;
    public FlxTypedGroupHomingMissileSubmarine homingMissileSubmarines;
    public FlxTypedGroupRowMissileSubmarine rowMissileSubmarines;
    public FlxTypedGroupLaserSubmarine laserSubmarines;
    public FlxTypedGroupLaserSubmarineAttacksAfterShot laserSubmarinesnlyAttacksAfterShot;
    public FlxTypedGroupBigLaserSubmarine bigLaserSubmarines;
    public FlxTypedGroupZepelinBig bigZepelins;
    public FlxTypedGroupLaserSubmarineSmall laserSubmarineSmall;
    public FlxTypedGroupLaserSubmarineRot laserSubmarinesRot;
    public FlxTypedGroupLaserSubmarineRot2 laserSubmarinesRot2;
    public FlxTypedGroupMIG MIGs;
    public FlxTypedGroupMultiShotTank multiShotTanks;
    public FlxTypedGroupNukeTank nukeTanks;
    public FlxTypedGroupNukeTankBullets nukeBulletTanks;
    public FlxTypedGroupPoisonNukeTank poisonNukeTanks;
    public FlxTypedGroupSaucer saucers;
    public FlxTypedGroupStarShip starships;
    public FlxTypedGroupTeslaTower teslaTowers;
    public FlxTypedGroupMiniTeslaTower miniTeslaTowers;
    public FlxTypedGroupMissileSubmarineMissile missileSubmarineMissiles;
    public FlxTypedGroupZepelinMissile zepelinMissiles;
    public FlxTypedGroupNukeMissile nukeMissiles;
    public FlxTypedGroupThunderPlane thunderPlanes;
    
    public FlxTypedGroupEnemy allSoldiers;
    public FlxTypedGroupSoldier soldiers;
    public FlxTypedGroupSoldierKamikazeBasic soldiersKamikazeBasics;
    public FlxTypedGroupStarshipSoldier starshipSoldiers;
    public FlxTypedGroupSuicideSoldier suicideSoldiers;
    public FlxTypedGroupSoldierSwimmer soldierSwimmers;
    public FlxTypedGroupSwimmerSoldierStarship soldierStarshipSwimmers;
    public FlxTypedGroupSoldierSuicideSwimmer soldierSuicideSwimmers;
    public FlxTypedGroupPoisonSoldierSwimmer poisonSoldierSwimmers;
    public FlxTypedGroupPoisonSoldier poisonSoldiers;

    public FlxTypedGroupBoss2 boss2Layer;
    public FlxGroup boss1Layer;
    public FlxTypedGroupBoss3 boss3Layer;

    public FlxTypedGroupEnemyConstructGrower enemyConstructGrowers;

    //tech part 6 things
    public FlxGroup nukeTruckArea;

    public FlxTypedGroupEnemyBaseSpawner enemyBaseSpawner;

    public FlxTypedGroupEnemyRandomSpawner enemyRandomSpawner;

    public static FlxTypedGroupPart parts;

    public FlxGroup sniperSightGroup;
    public List<Ally> allias;
    public FlxTypedGroupAlly basicAllias;

    public FlxTypedGroupShell shells;
    public FlxTypedGroupEnemyOnWater enemyOnWater;

    //effects
    public static FlxTypedGroupExplosionEffect _explosionEffects = null;
    public FlxTypedGroupExplosionEffect explosionEffects;
    static public FlxTypedGroupAutoCannonBulletHitEffect _bulletSparksEffects;
    static public FlxTypedGroupLaserHitEffect _laserSparksEffects;
    static public FlxTypedGroupPropelerHitEffect _propelerSparksEffects;
    public FlxTypedGroupAutoCannonBulletHitEffect bulletSparksEffects;
    public FlxTypedGroupLaserHitEffect laserSparksEffects;
    public FlxTypedGroupPropelerHitEffect propelerSparksEffects;
    public FlxTypedGroupPropelerPieceDeflected deflectedPropelerPieces;

    public FlxGroup edgeClouds;

    public FlxSprite damageOverlay;
    public FlxSprite deathOverlay;

    //pickups
    public FlxTypedGroupPickUp pickups;
    public FlxTypedGroupPowerUp powerUps;
    public FlxTypedGroupAmmo ammoBoxes;
    public FlxTypedGroupWeaponBox weaponBoxes;
    public FlxTypedGroupWaterZone waterZones;

    public FlxTypedGroupBasicTankWaterTrail waterTrails;
    public FlxTypedGroupWaterSplash waterSplashes;

    public FlxGroup backgroundLayer;
    public FlxTypedGroupDronPropeler dronPropelers;

    public SpawnOverdriveEnergyParticles overdriveParticles;

    // WHAT BULLETS AN OBJECT CAN GET HIT BY AND BURST: 
    public static FlxTypedGroupGrenadeBullet grenadeBullets;
    public static FlxTypedGroupFlakGrenadeBullet flakGrenadeBullets;
    public static FlxTypedGroupMineBullet mineExplodeBullets;
    public static FlxTypedGroupFlakBullet flakBullets;
    public static FlxTypedGroupMinigunBullet minigunBullets;
    public static FlxTypedGroupShotgunBullet shotgunBullets;
    public static FlxTypedGroupLaserBullet laserBullets;
    public static FlxTypedGroupLightningBullet lightningBullets;
    public static FlxTypedGroupMissile missileBullets;
    public static FlxTypedGroupFireMissile fireMissileBullets;
    public static FlxTypedGroupSawBullet sawBullets;
    public static FlxTypedGroupFlameBullet flameBullets;

    public FlxTypedGroupPropelerPiece propelerPieces;
    public FlxTypedGroupAutoCannonBullet autoCannonBullets;
    public FlxTypedGroupDron dronBullets;
    public FlxTypedGroupPropelerBullet propelerBullets;
    public FlxTypedGroupMine mineBullets;
    public FlxTypedGroupEnemyGunBullet enemyGunBullets;
    public FlxTypedGroupEnemyGunStarBullet enemyGunStarBullets;
    public FlxTypedGroupStarShipBullet starshipBullets;
    public FlxTypedGroupHomingStarshipBullet starshipHomingBullets;
    public FlxTypedGroupBigTankBullet bigTankBullets;
    public FlxTypedGroupTankBullet tankBullets;
    public FlxTypedGroupTankBurstBullet tankBurstBullets;
    public FlxTypedGroupSoldierBullet soldierBullets;
    public FlxTypedGroupGuidedBullet guidedBullets;

    public FlxGroup airplaneSparks;

    //formations
    public FlxGroup enemyFormations;

    public FlxGroup textEffects;

    public FlxTypedGroupAllyCollectedText alliesCollectedTextEffects;

    public FlxTypedGroupFadeText fadeTextEffects;
    public FlxTypedGroupConditionText conditionTexts;

    public FlxTypedGroupStartEndNukeExplosion startEndNukeExplosions;
    public FlxTypedGroupPowerUpNukeExplosion powerUpNukeExplosions;
    public FlxTypedGroupDronExplosion dronExplosions;
    public FlxTypedGroupNukeExplosion nukeExplosions;
    public FlxTypedGroupGrenadeBulletExplosion grenadeBulletExplosions;

    public HurtScreen hurtScreenOverlay;

    public FlxGroup waterTiles;
    public FlxGroup frontWaterTiles;
    
    /// <summary>
    /// Counted down by timeElapsed in started frames while it is positive.
    /// </summary>
    public float enemySlowDownTimer;
    /// <summary>
    /// Starts at zero; once goalText begins moving to the HUD, update adds 5 per second, and any
    /// positive value calls startGame.
    /// </summary>
    protected float startGameTimer;

    /// <summary>
    /// endingScene state: 0 idle, 1 waiting 0.8 seconds, 2 about to build the end screen, 3
    /// finished.
    /// </summary>
    protected int endState = 0;
    protected float endStateTimer = 0;

    /// <summary>
    /// Set by startGame; update then adds 10 per second to countdownStartTimer and starts the level
    /// once it passes 0.25.
    /// </summary>
    protected bool countDownStart;
    protected float countdownStartTimer;

    /// <summary>
    /// Cleared at the start of each checkOverlapBetweenEnemiesAndObjects call and set when an
    /// eligible enemy also passes the on-screen test with margin 40.
    /// </summary>
    public bool isThereEnemyOnScreen;
    public DummyPlayer dummyPlayer;

    /// <summary>
    /// Recomputed by countEnemies on each started frame and never left below 1.
    /// </summary>
    public int poisonSoldiersCount;
    public int poisonSwimmerSoldiersCount;
    public int allSoldiersCount;
    public int swimmerSoldiersCount;
    public int enemyboss2PartGunCount;

    /// <summary>
    /// Base push factor for SeparateEnemies, which multiplies it by timeElapsed.
    /// </summary>
    private float pushStrength = 0.19998f;

    public bool removedTrophiesFromMenuFlag = false;
    
    public FlxTypedGroupFlxSprite debugFrontLayer;
    
    public HealthBar bossHealthBar;
    
    /// <summary>
    /// Stars and crowns stored for this level at the moment Construct ran.
    /// </summary>
    public int starsOnStartOfLevel;
    public int crownsOnStartOfLevel;
    
    /// <summary>
    /// Set by exitGame when the session ends.
    /// </summary>
    public bool hideGoalText;
    
    /// <summary>
    /// Static scratch buffers for isObjectOnGround: dots holds four corner x,y pairs and dot the
    /// point under test. Every Game instance shares them, so the method allocates nothing per call.
    /// </summary>
    protected static Point dot = new Point(0.0f, 0.0f, 0.0f, 0);
    protected static List<float> dots = new List<float>{0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f,};

    /// <summary>
    /// Leaderboard request state: response holds a successful reply and gotResponse marks that the
    /// callback ran. responseTimeoutTimer and timeoutOccured let update give up after 8 seconds and
    /// discard a reply that arrives late.
    /// </summary>
    public GetUsersForNextTaskResponse2 response;
    public bool gotResponse;
    private float responseTimeoutTimer;
    private bool timeoutOccured;

    /// <summary>
    /// Landing animation state; onHelicopterLanded sets helicopterLandedState and stops
    /// propelerSound.
    /// </summary>
    public bool helicopterLandedState;
    private bool helicopterLandingAnimationStarted;
    private float landingTimer;
    
    public AudioSource propelerSound;

    /// <summary>
    /// Gates the goal-text block in update.
    /// </summary>
    private bool menuShow;

    /// <summary>
    /// Destroys obj unless it is null; destroy uses it for groups that may never have been created.
    /// </summary>
    protected void destroyFlxBasic(FlxBasic obj)
    {
        if (obj != null)
        {
            obj.destroy();
        }
    }

    /// <summary>
    /// Destroys every element and nulls its slot, leaving Count unchanged; a null list is ignored,
    /// but each element must be non-null because destroy is called on it unchecked.
    /// </summary>
    protected void destroyFlxArraySprites(List<FlxSprite> array)
    {
        if (array != null)
        {
            for (int i = 0; i < array.Count; i++)
            {
                array[i].destroy();
                array[i] = null;
            }
        }
    }

    /// <summary>
    /// Builds the session in a fixed order. The layers must exist before any pool is added to
    /// middleLayer, the pools before the level is constructed, the level before the spawn marker
    /// manager and player, and addHUD before the menu is used for score mode and goals.
    /// </summary>
    public void Construct(int MaxSize, System.Type levelToPlay)
    {
        this.levelToPlay = levelToPlay;

        // Constructs the Game group itself with size 0 before anything is added to it.
        Construct(0);

        enemyBoss2List = new List<EnemyBoss2>();
        finalEnemyBoss2List = new List<FinalEnemyBoss2>();

        Voices.playVoice(Voices.MissionStart);

        // Resets the combo and the time scale so a new run starts at normal speed.
        Level.combo = 0;
        FlxG.timeScale = 1f;

        // Publishes this instance as the shared game reference before any child is built.
        FlxBasic._game = this;

        //store highscores

        saveData.levelScore = 0;
        currentHighScore = saveData.read<int>(SaveData.TOTAL_SCORE + Level.buttonName);
        currentTrophies = saveData.read<int>(SaveData.HIGHSCORE_TROPHIES_COUNT + Level.buttonName);
        currentKeys = saveData.read<int>(SaveData.HIGHSCORE_KEYS_COUNT + Level.buttonName);
        
        starsOnStartOfLevel = saveData.read<int>(SaveData.HIGHSCORE_STARS_COUNT + Level.buttonName);
        crownsOnStartOfLevel = saveData.read<int>(SaveData.HIGHSCORE_CROWNS_COUNT + Level.buttonName);

        //background
        FlxSprite background = FlxNew.Create<FlxSprite>();
        background.Construct(0, 0, null);
        background.loadGraphic(Data.instance.SpriteHUDBKG);
        background.x = -262.0f;
        background.y = -23.0f;
        background.shakesOpposite = false;
        background.scrollFactorY = background.scrollFactorX = 0.0f;

        // Creates the seven layer groups; every middleLayer.add below depends on this call.
        addLayers();

        // gases is created with false passed to Create and is not added to a layer here;
        // SeparateEnemies and the explosion push read it.
        gases = FlxNew.Create<FlxTypedGroupGas>(false);
        gases.Construct(0);

        waterTiles = FlxNew.Create<FlxGroup>();
        waterTiles.Construct(0);
        middleLayer.add(waterTiles);

        CreateWaterZone();

        waterTrails = FlxNew.Create<FlxTypedGroupBasicTankWaterTrail>();
        waterTrails.Construct(0);
        middleLayer.add(waterTrails);

        waterSplashes = FlxNew.Create<FlxTypedGroupWaterSplash>();
        waterSplashes.Construct(0);
        middleLayer.add(waterSplashes);


        backgroundLayer = FlxNew.Create<FlxGroup>();
        backgroundLayer.Construct(0);
        middleLayer.add(backgroundLayer);

        frontWaterTiles = FlxNew.Create<FlxGroup>();
        frontWaterTiles.Construct(0);
        middleLayer.add(frontWaterTiles);
        
        // Groups owned by other classes are created through their static CreateGroup; those whose
        // group is then added here draw in middleLayer.
        EnemyBoss2ExtGuns.CreateGroup();
        
        SoldierAlien.CreateGroup();

        SoldierBloodSplatEffect.CreateGroup();
        middleLayer.add(SoldierBloodSplatEffect.group);
        SoldierMeatEffect.CreateGroup();
        middleLayer.add(SoldierMeatEffect.group);

        GasBlackHitEffect.CreateGroup();
        GasPoisonHitEffect.CreateGroup();
        GasFireHitEffect.CreateGroup();
        middleLayer.add(GasBlackHitEffect.group);
        middleLayer.add(GasPoisonHitEffect.group);
        middleLayer.add(GasFireHitEffect.group);

        fireGases = FlxNew.Create<FlxTypedGroupFireGas>();
        fireGases.Construct(0);
        middleLayer.add(fireGases);

        shieldGases = FlxNew.Create<FlxTypedGroupShieldGas>();
        shieldGases.Construct(0);
        middleLayer.add(shieldGases);

        poisonGases = FlxNew.Create<FlxTypedGroupPoisonGas>();
        poisonGases.Construct(0);
        
        gasBullets = FlxNew.Create<FlxTypedGroupGasBullet>();
        gasBullets.Construct(0);
        middleLayer.add(gasBullets);
        
        smallPoisonGases = FlxNew.Create<FlxTypedGroupSmallPoisonGas>();
        smallPoisonGases.Construct(0);
        middleLayer.add(smallPoisonGases);
        
        EnemyShield.CreateGroup();

        SoldierArmoredBullet.CreateGroup();
        TankBossBullet1.CreateGroup();
        SoldierDoesntShoot.CreateGroup();
        SoldierSideBullet.CreateGroup();
        BulletSpreadShotTank.CreateGroup();
        BulletCircleshotTank.CreateGroup();
        NukeTruckBullet.CreateGroup();
        ZepelinBossMissile.CreateGroup();
        
        ZepelinBigArmored.CreateGroup();

        deflectedBulletTrails = FlxNew.Create<FlxTypedGroupDeflectedBulletTrail>();
        deflectedBulletTrails.Construct(0);

        pickups = FlxNew.Create<FlxTypedGroupPickUp>();
        pickups.Construct(0);

        standardAirplanes = FlxNew.Create<FlxTypedGroupAirPlane>();
        standardAirplanes.Construct(0);

        enemyBoss2Ext = FlxNew.Create<FlxTypedGroupEnemyBoss2Ext>();
        enemyBoss2Ext.Construct(0);

        enemyBoss2ExtShields = FlxNew.Create<FlxTypedGroupEnemyBoss2ExtShields>();
        enemyBoss2ExtShields.Construct(0);

        enemyBoss2ExtRandom = FlxNew.Create<FlxTypedGroupEnemyBoss2ExtRandom>();
        enemyBoss2ExtRandom.Construct(0);


        airplanesAvoidsWhenNear = FlxNew.Create<FlxTypedGroupAirPlaneAvoidsWhenNear>();
        airplanesAvoidsWhenNear.Construct(0);

        airplaneBigAvengers = FlxNew.Create<FlxTypedGroupAirPlaneBigAvenger>();
        airplaneBigAvengers.Construct(0);

        enemyConstructCores = FlxNew.Create<FlxTypedGroupEnemyConstructCore>();
        enemyConstructCores.Construct(0);

        tutorialShootTargets = FlxNew.Create<FlxTypedGroupTutorialShootTargetEnemy>();
        tutorialShootTargets.Construct(0);
        
        TutorialShootTargetEnemyBoss.CreateGroup();

        passers = FlxNew.Create<FlxTypedGroupPasser>();
        passers.Construct(0);

        smallAirplanes = FlxNew.Create<FlxTypedGroupAirplaneSmall>();
        smallAirplanes.Construct(0);

        basicTanks = FlxNew.Create<FlxTypedGroupBasicTank>();
        basicTanks.Construct(0);

        edgeShootingTanks = FlxNew.Create<FlxTypedGroupTankEdgeSpreadShoot>();
        edgeShootingTanks.Construct(0);

        basicCameras = FlxNew.Create<FlxTypedGroupBasicCameraEnemy>();
        basicCameras.Construct(0);
        allCameraEnemies = FlxNew.Create<FlxTypedGroupCameraEnemyBase>();
        allCameraEnemies.Construct(0);

        teleportingCameras = FlxNew.Create<FlxTypedGroupCameraTeleportOnProximity>();
        teleportingCameras.Construct(0);

        shootingCameras = FlxNew.Create<FlxTypedGroupCameraShooter>();
        shootingCameras.Construct(0);

        poisonTanks = FlxNew.Create<FlxTypedGroupPoisonTank>();
        poisonTanks.Construct(0);

        bigTanks = FlxNew.Create<FlxTypedGroupBigTank>();
        bigTanks.Construct(0);

        laserTanks = FlxNew.Create<FlxTypedGroupLaserTank>();
        laserTanks.Construct(0);

        chinooks = FlxNew.Create<FlxTypedGroupChinook>();
        chinooks.Construct(0);

        zepelins = FlxNew.Create<FlxTypedGroupZepelin>();
        zepelins.Construct(0);

        enemyMines = FlxNew.Create<FlxTypedGroupEnemyMine>();
        enemyMines.Construct(0);

        homingMissileSubmarines = FlxNew.Create<FlxTypedGroupHomingMissileSubmarine>();
        homingMissileSubmarines.Construct(0);

        rowMissileSubmarines = FlxNew.Create<FlxTypedGroupRowMissileSubmarine>();
        rowMissileSubmarines.Construct(0);

        laserSubmarines = FlxNew.Create<FlxTypedGroupLaserSubmarine>();
        laserSubmarines.Construct(0);
        
        LaserSubmarineArmored.CreateGroup();
        
        EnemyBoss2ExtRandom2.CreateGroup();
        EnemyBoss2ExtRandom3.CreateGroup();
        EnemyBoss2ExtRandom4.CreateGroup();
        EnemyBoss2ExtRandom5.CreateGroup();
        
        BigLaserSubmarineArmored.CreateGroup();

        BossTank.CreateGroup();
        EnemySideTurret.CreateGroup();
        BossTankArmored.CreateGroup();
        EnemyBoss2.CreateGroup();
        
        SoldierSwimmerArmored.CreateGroup();
        SoldierArmored.CreateGroup();
        SoldierSwimmerBullet.CreateGroup();

        laserSubmarinesnlyAttacksAfterShot = FlxNew.Create<FlxTypedGroupLaserSubmarineAttacksAfterShot>();
        laserSubmarinesnlyAttacksAfterShot.Construct(0);

        laserSubmarineSmall = FlxNew.Create<FlxTypedGroupLaserSubmarineSmall>();
        laserSubmarineSmall.Construct(0);

        bigLaserSubmarines = FlxNew.Create<FlxTypedGroupBigLaserSubmarine>();
        bigLaserSubmarines.Construct(0);

        bigZepelins = FlxNew.Create<FlxTypedGroupZepelinBig>();
        bigZepelins.Construct(0);

        laserSubmarinesRot = FlxNew.Create<FlxTypedGroupLaserSubmarineRot>();
        laserSubmarinesRot.Construct(0);

        laserSubmarinesRot2 = FlxNew.Create<FlxTypedGroupLaserSubmarineRot2>();
        laserSubmarinesRot2.Construct(0);

        MIGs = FlxNew.Create<FlxTypedGroupMIG>();
        MIGs.Construct(0);

        multiShotTanks = FlxNew.Create<FlxTypedGroupMultiShotTank>();
        multiShotTanks.Construct(0);

        nukeTanks = FlxNew.Create<FlxTypedGroupNukeTank>();
        nukeTanks.Construct(0);

        nukeBulletTanks = FlxNew.Create<FlxTypedGroupNukeTankBullets>();
        nukeBulletTanks.Construct(0);

        enemyConstructGrowers = FlxNew.Create<FlxTypedGroupEnemyConstructGrower>();
        enemyConstructGrowers.Construct(0);

        poisonNukeTanks = FlxNew.Create<FlxTypedGroupPoisonNukeTank>();
        poisonNukeTanks.Construct(0);

        saucers = FlxNew.Create<FlxTypedGroupSaucer>();
        saucers.Construct(0);

        starships = FlxNew.Create<FlxTypedGroupStarShip>();
        starships.Construct(0);

        enemyBaseSpawner = FlxNew.Create<FlxTypedGroupEnemyBaseSpawner>();
        enemyBaseSpawner.Construct(0);

        enemyRandomSpawner = FlxNew.Create<FlxTypedGroupEnemyRandomSpawner>();
        enemyRandomSpawner.Construct(0);

        teslaTowers = FlxNew.Create<FlxTypedGroupTeslaTower>();
        teslaTowers.Construct(0);

        miniTeslaTowers = FlxNew.Create<FlxTypedGroupMiniTeslaTower>();
        miniTeslaTowers.Construct(0);

        missileSubmarineMissiles = FlxNew.Create<FlxTypedGroupMissileSubmarineMissile>();
        missileSubmarineMissiles.Construct(0);

        zepelinMissiles = FlxNew.Create<FlxTypedGroupZepelinMissile>();
        zepelinMissiles.Construct(0);

        nukeMissiles = FlxNew.Create<FlxTypedGroupNukeMissile>();
        nukeMissiles.Construct(0);

        thunderPlanes = FlxNew.Create<FlxTypedGroupThunderPlane>();
        thunderPlanes.Construct(0);

        allSoldiers = FlxNew.Create<FlxTypedGroupEnemy>();
        allSoldiers.Construct(0);

        soldiers = FlxNew.Create<FlxTypedGroupSoldier>();
        soldiers.Construct(0);

        starshipSoldiers = FlxNew.Create<FlxTypedGroupStarshipSoldier>();
        starshipSoldiers.Construct(0);

        soldiersKamikazeBasics = FlxNew.Create<FlxTypedGroupSoldierKamikazeBasic>();
        soldiersKamikazeBasics.Construct(0);

        suicideSoldiers = FlxNew.Create<FlxTypedGroupSuicideSoldier>();
        suicideSoldiers.Construct(0);

        soldierSwimmers = FlxNew.Create<FlxTypedGroupSoldierSwimmer>();
        soldierSwimmers.Construct(0);

        soldierStarshipSwimmers = FlxNew.Create<FlxTypedGroupSwimmerSoldierStarship>();
        soldierStarshipSwimmers.Construct(0);

        soldierSuicideSwimmers = FlxNew.Create<FlxTypedGroupSoldierSuicideSwimmer>();
        soldierSuicideSwimmers.Construct(0);

        poisonSoldierSwimmers = FlxNew.Create<FlxTypedGroupPoisonSoldierSwimmer>();
        poisonSoldierSwimmers.Construct(0);

        poisonSoldiers = FlxNew.Create<FlxTypedGroupPoisonSoldier>();
        poisonSoldiers.Construct(0);

        //targets
        nukeTargets = FlxNew.Create<FlxGroup>();
        nukeTargets.Construct(0);
        //layer targets, cuz if placed on layer table, the targets will appear on top of the nuke bullet
        middleLayer.add(nukeTargets);

        nukeTruckArea = FlxNew.Create<FlxGroup>();
        nukeTruckArea.Construct(0);
        middleLayer.add(nukeTruckArea);

        autoNukeTargets = FlxNew.Create<FlxTypedGroupAutoNukeTarget>();
        autoNukeTargets.Construct(0);

        standardNukeTargets = FlxNew.Create<FlxTypedGroupNukeTarget>();
        standardNukeTargets.Construct(0);

        powerUps = FlxNew.Create<FlxTypedGroupPowerUp>();
        powerUps.Construct(0);
        middleLayer.add(powerUps);

        ammoBoxes = FlxNew.Create<FlxTypedGroupAmmo>();
        ammoBoxes.Construct(0);
        middleLayer.add(ammoBoxes);

        weaponBoxes = FlxNew.Create<FlxTypedGroupWeaponBox>();
        weaponBoxes.Construct(0);
        middleLayer.add(weaponBoxes);

        FlxBasic._explosions = FlxNew.Create<FlxTypedGroupExplosion>();
        FlxBasic._explosions.Construct(0);
        middleLayer.add(FlxBasic._explosions);

        startEndNukeExplosions = FlxNew.Create<FlxTypedGroupStartEndNukeExplosion>();
        startEndNukeExplosions.Construct(0);

        powerUpNukeExplosions = FlxNew.Create<FlxTypedGroupPowerUpNukeExplosion>();
        powerUpNukeExplosions.Construct(0);

        dronExplosions = FlxNew.Create<FlxTypedGroupDronExplosion>();
        dronExplosions.Construct(0);

        nukeExplosions = FlxNew.Create<FlxTypedGroupNukeExplosion>();
        nukeExplosions.Construct(0);

        grenadeBulletExplosions = FlxNew.Create<FlxTypedGroupGrenadeBulletExplosion>();
        grenadeBulletExplosions.Construct(0);

        FlxBasic._effects = FlxNew.Create<FlxTypedGroupEffect>();
        FlxBasic._effects.Construct(0);
        middleLayer.add(FlxBasic._effects);

        deflectedPropelerPieces = FlxNew.Create<FlxTypedGroupPropelerPieceDeflected>();
        deflectedPropelerPieces.Construct(0);
        middleLayer.add(deflectedPropelerPieces);

        // Built once: 30 sparks are recycled and constructed to prewarm the pool, then all of them
        // are hidden to wait for reuse. Later sessions skip this block and only re-add the pool to
        // middleLayer.
        if (_bulletSparksEffects == null)
        {
            _bulletSparksEffects = FlxNew.Create<FlxTypedGroupAutoCannonBulletHitEffect>(false);
            _bulletSparksEffects.Construct(30);
            _bulletSparksEffects.dontDestroy = true;
            for (int i = 0; i < 30; i++)
            {
                AutoCannonBulletHitEffect spr = _bulletSparksEffects.recycleFromThis();
                if (!spr._constructed)
                {
                    spr.Construct();
                }
            }
            for (int i = 0; i < 30; i++)
            {
                if (_bulletSparksEffects.members[i] != null)
                {
                    _bulletSparksEffects.members[i].exists = false;
                }
            }
        }
        middleLayer.add(_bulletSparksEffects);
        bulletSparksEffects = _bulletSparksEffects;

        // Same one-time prewarm as the bullet sparks, with 60 members.
        if (_propelerSparksEffects == null)
        {
            _propelerSparksEffects = FlxNew.Create<FlxTypedGroupPropelerHitEffect>(false);
            _propelerSparksEffects.Construct(60);
            _propelerSparksEffects.dontDestroy = true;
            for (int i = 0; i < 60; i++)
            {
                PropelerHitEffect spr = _propelerSparksEffects.recycleFromThis();
                if (!spr._constructed)
                {
                    spr.Construct();
                }
            }
            for (int i = 0; i < 60; i++)
            {
                _propelerSparksEffects.members[i].exists = false;
            }
        }
        middleLayer.add(_propelerSparksEffects);
        propelerSparksEffects = _propelerSparksEffects;

        // Laser hit sparks get the same one-time prewarm of 60 members.
        if (_laserSparksEffects == null)
        {
            _laserSparksEffects = FlxNew.Create<FlxTypedGroupLaserHitEffect>(false);
            _laserSparksEffects.Construct(60);
            _laserSparksEffects.dontDestroy = true;
            for (int i = 0; i < 60; i++)
            {
                LaserHitEffect spr = _laserSparksEffects.recycleFromThis();
                if (!spr._constructed)
                {
                    spr.Construct();
                }
            }
            for (int i = 0; i < 60; i++)
            {
                _laserSparksEffects.members[i].exists = false;
            }
        }
        middleLayer.add(_laserSparksEffects);
        laserSparksEffects = _laserSparksEffects;

        shells = FlxNew.Create<FlxTypedGroupShell>();
        shells.Construct(0);
        middleLayer.add(shells);

        // The player bullet pool is also kept across sessions and named for the Unity hierarchy;
        // it is re-added to middleLayer by every Construct.
        if (FlxBasic._pBullets == null)
        {
            FlxBasic._pBullets = FlxNew.Create<FlxTypedGroupEnemyHitBullet>(false);
            FlxBasic._pBullets.Construct(0);
            FlxBasic._pBullets.dontDestroy = true;
            FlxBasic._pBullets.gameObject.name = "Player Bullets";
        }

        middleLayer.add(FlxBasic._pBullets);


        sniperSightGroup = FlxNew.Create<FlxGroup>();
        sniperSightGroup.Construct(0);
        middleLayer.add(sniperSightGroup);


        // Each static weapon bullet group is created only when null and kept alive with
        // dontDestroy; none of them is added to a layer here.
        if (grenadeBullets == null)
        {
            grenadeBullets = FlxNew.Create<FlxTypedGroupGrenadeBullet>();
            grenadeBullets.Construct(0);
            grenadeBullets.dontDestroy = true;
        }

        if (flakGrenadeBullets == null)
        {
            flakGrenadeBullets = FlxNew.Create<FlxTypedGroupFlakGrenadeBullet>();
            flakGrenadeBullets.Construct(0);
            flakGrenadeBullets.dontDestroy = true;
        }

        if (mineExplodeBullets == null)
        {
            mineExplodeBullets = FlxNew.Create<FlxTypedGroupMineBullet>();
            mineExplodeBullets.Construct(0);
            mineExplodeBullets.dontDestroy = true;
        }

        if (flakBullets == null)
        {
            flakBullets = FlxNew.Create<FlxTypedGroupFlakBullet>();
            flakBullets.Construct(0);
            flakBullets.dontDestroy = true;
        }

        if (minigunBullets == null)
        {
            minigunBullets = FlxNew.Create<FlxTypedGroupMinigunBullet>();
            minigunBullets.Construct(0);
            minigunBullets.dontDestroy = true;
        }

        propelerPieces = FlxNew.Create<FlxTypedGroupPropelerPiece>();
        propelerPieces.Construct(0);
        middleLayer.add(propelerPieces);

        if (shotgunBullets == null)
        {
            shotgunBullets = FlxNew.Create<FlxTypedGroupShotgunBullet>();
            shotgunBullets.Construct(0);
            shotgunBullets.dontDestroy = true;
        }
        if (sawBullets == null)
        {
            sawBullets = FlxNew.Create<FlxTypedGroupSawBullet>();
            sawBullets.Construct(0);
            sawBullets.dontDestroy = true;
        }

        if (laserBullets == null)
        {
            laserBullets = FlxNew.Create<FlxTypedGroupLaserBullet>();
            laserBullets.Construct(0);
            laserBullets.dontDestroy = true;
        }

        if (lightningBullets == null)
        {
            lightningBullets = FlxNew.Create<FlxTypedGroupLightningBullet>();
            lightningBullets.Construct(0);
            lightningBullets.dontDestroy = true;
        }

        if (missileBullets == null)
        {
            missileBullets = FlxNew.Create<FlxTypedGroupMissile>();
            missileBullets.Construct(0);
            missileBullets.dontDestroy = true;
        }

        if (fireMissileBullets == null)
        {
            fireMissileBullets = FlxNew.Create<FlxTypedGroupFireMissile>();
            fireMissileBullets.Construct(0);
            fireMissileBullets.dontDestroy = true;
        }

        if (flameBullets == null)
        {
            flameBullets = FlxNew.Create<FlxTypedGroupFlameBullet>();
            flameBullets.Construct(0);
            flameBullets.dontDestroy = true;
        }

        dronBullets = FlxNew.Create<FlxTypedGroupDron>();
        dronBullets.Construct(0);

        mineBullets = FlxNew.Create<FlxTypedGroupMine>();
        mineBullets.Construct(0);

        lightningBullets = FlxNew.Create<FlxTypedGroupLightningBullet>();
        lightningBullets.Construct(0);

        zepelinsAndChinooks = FlxNew.Create<FlxGroup>();
        zepelinsAndChinooks.Construct(0);

        airplaneSparks = FlxNew.Create<FlxGroup>();
        airplaneSparks.Construct(0);
        middleLayer.add(airplaneSparks);

        // The explosion effect pool is prewarmed with 50 members, on first use only.
        if (_explosionEffects == null)
        {
            _explosionEffects = FlxNew.Create<FlxTypedGroupExplosionEffect>(false);
            _explosionEffects.Construct(50);
            _explosionEffects.dontDestroy = true;
            for (int i = 0; i < 50; i++)
            {
                ExplosionEffect spr = _explosionEffects.recycleFromThis();
                if (!spr._constructed)
                {
                    spr.Construct();
                }
            }
            for (int i = 0; i < 50; i++)
            {
                _explosionEffects.members[i].exists = false;
            }
        }
        middleLayer.add(_explosionEffects);
        explosionEffects = _explosionEffects;

        if (parts == null)
        {
            parts = FlxNew.Create<FlxTypedGroupPart>();
            parts.Construct(0);
            parts.dontDestroy = true;
        }

        //PART VI stuff
        allias = new List<Ally>();
        basicAllias = FlxNew.Create<FlxTypedGroupAlly>();
        basicAllias.Construct(0);
        middleLayer.add(basicAllias);

        enemyOnWater = FlxNew.Create<FlxTypedGroupEnemyOnWater>();
        enemyOnWater.Construct(0);

        enemyFormations = FlxNew.Create<FlxGroup>();
        enemyFormations.Construct(0);
        add(enemyFormations);

        // Enemy bullets are added to middleLayer after the seven enemy draw groups, so they draw
        // above the enemies.
        FlxBasic._eBullets = FlxNew.Create<FlxTypedGroupBullet>();
        FlxBasic._eBullets.Construct(0);

        // enemies is the group scanned by every overlap pass and by endingScene; the boss part
        // groups below are attached to it through AddTo.
        enemies = FlxNew.Create<FlxTypedGroupEnemy>();
        enemies.Construct(0);
        enemiesDrawGroupSoldiers = FlxNew.Create<FlxTypedGroupEnemyDrawingOrder>();
        enemiesDrawGroupSoldiers.Construct(0);
        middleLayer.add(enemiesDrawGroupSoldiers);

        enemiesDrawGroupGroundUnits = FlxNew.Create<FlxTypedGroupEnemyDrawingOrder>();
        enemiesDrawGroupGroundUnits.Construct(0);
        middleLayer.add(enemiesDrawGroupGroundUnits);

        enemiesDrawGroupGroundBossUnits = FlxNew.Create<FlxTypedGroupEnemyDrawingOrder>();
        enemiesDrawGroupGroundBossUnits.Construct(0);
        middleLayer.add(enemiesDrawGroupGroundBossUnits);

        enemiesDrawGroupGroundBossUnits2 = FlxNew.Create<FlxTypedGroupEnemyDrawingOrder>();
        enemiesDrawGroupGroundBossUnits2.Construct(0);
        middleLayer.add(enemiesDrawGroupGroundBossUnits2);

        enemiesDrawGroupFlyingUnits = FlxNew.Create<FlxTypedGroupEnemyDrawingOrder>();
        enemiesDrawGroupFlyingUnits.Construct(0);
        middleLayer.add(enemiesDrawGroupFlyingUnits);

        enemiesDrawGroupFlyingBossUnits = FlxNew.Create<FlxTypedGroupEnemyDrawingOrder>();
        enemiesDrawGroupFlyingBossUnits.Construct(0);
        middleLayer.add(enemiesDrawGroupFlyingBossUnits);

        enemiesDrawGroupFlyingBossUnits2 = FlxNew.Create<FlxTypedGroupEnemyDrawingOrder>();
        enemiesDrawGroupFlyingBossUnits2.Construct(0);
        middleLayer.add(enemiesDrawGroupFlyingBossUnits2);

        middleLayer.add(FlxBasic._eBullets);

        // boss1Layer and boss3Layer are created with dontUpdate set; boss2Layer is not.
        boss1Layer = FlxNew.Create<FlxGroup>();
        boss1Layer.Construct(0);
        boss1Layer.dontUpdate = true;

        boss2Layer = FlxNew.Create<FlxTypedGroupBoss2>();
        boss2Layer.Construct(0);

        boss3Layer = FlxNew.Create<FlxTypedGroupBoss3>();
        boss3Layer.Construct(0);
        boss3Layer.dontUpdate = true;

        EnemyBoss2PartNormal.AddTo(enemies);
        EnemyBoss2PartGun.AddTo(enemies);
        EnemyBoss2PartShield.AddTo(enemies);
        EnemyBoss2PartCounterBullet.AddTo(enemies);
        EnemyBoss2PartCounterShootTrigger.AddTo(enemies);
        EnemyBoss2PartCounterStar.AddTo(enemies);
        EnemyBoss2PartCounterPoison.AddTo(enemies);
        EnemyBoss2PartHeart.AddTo(enemies);
        EnemyBoss2PartHeartRegenerates.AddTo(enemies);

        FinalEnemyBoss2PartNormal.AddTo(enemies);
        FinalEnemyBoss2PartGun.AddTo(enemies);
        FinalEnemyBoss2PartShield.AddTo(enemies);
        FinalEnemyBoss2PartCounterBullet.AddTo(enemies);
        FinalEnemyBoss2PartCounterShootTrigger.AddTo(enemies);
        FinalEnemyBoss2PartCounterStar.AddTo(enemies);
        FinalEnemyBoss2PartCounterPoison.AddTo(enemies);
        FinalEnemyBoss2PartHeart.AddTo(enemies);
        FinalEnemyBoss2PartHeartRegenerates.AddTo(enemies);


        starShipShields = FlxNew.Create<FlxTypedGroupStarShipShield>();
        starShipShields.Construct(0);

        enemyGunBullets = FlxNew.Create<FlxTypedGroupEnemyGunBullet>();
        enemyGunBullets.Construct(0);

        enemyGunStarBullets = FlxNew.Create<FlxTypedGroupEnemyGunStarBullet>();
        enemyGunStarBullets.Construct(0);

        starshipBullets = FlxNew.Create<FlxTypedGroupStarShipBullet>();
        starshipBullets.Construct(0);

        starshipHomingBullets = FlxNew.Create<FlxTypedGroupHomingStarshipBullet>();
        starshipHomingBullets.Construct(0);

        bigTankBullets = FlxNew.Create<FlxTypedGroupBigTankBullet>();
        bigTankBullets.Construct(0);

        tankBullets = FlxNew.Create<FlxTypedGroupTankBullet>();
        tankBullets.Construct(0);

        tankBurstBullets = FlxNew.Create<FlxTypedGroupTankBurstBullet>();
        tankBurstBullets.Construct(0);

        soldierBullets = FlxNew.Create<FlxTypedGroupSoldierBullet>();
        soldierBullets.Construct(0);

        guidedBullets = FlxNew.Create<FlxTypedGroupGuidedBullet>();
        guidedBullets.Construct(0);

        GuidedBulletArmoredBossSubmarine.CreateGroup();
        GuidedBulletArmoredSubmarine.CreateGroup();
        GuidedBulletSmallSubmarine.CreateGroup();


        textEffects = FlxNew.Create<FlxGroup>();
        textEffects.Construct(0);
        HUDLayer.add(textEffects);

        fadeTextEffects = FlxNew.Create<FlxTypedGroupFadeText>();
        fadeTextEffects.Construct(0);
        HUDLayer.add(fadeTextEffects);

        conditionTexts = FlxNew.Create<FlxTypedGroupConditionText>();
        conditionTexts.Construct(0);

        // At most one branch matches. If levelToPlay is none of these types, FlxBasic._level keeps
        // its earlier value, which destroy sets to null.
        if (levelToPlay == typeof(LevelDesertPlanesTanksSoldiers)) FlxBasic._level = FlxNew.Create<LevelDesertPlanesTanksSoldiers>();
        if (levelToPlay == typeof(LevelSurvivalZone1))  FlxBasic._level = FlxNew.Create<LevelSurvivalZone1>();
        if (levelToPlay == typeof(LevelSurvivalZone2))  FlxBasic._level = FlxNew.Create<LevelSurvivalZone2>();

        if (levelToPlay == typeof(LevelJungleSubmarines)) FlxBasic._level = FlxNew.Create<LevelJungleSubmarines>();
        if (levelToPlay == typeof(LevelNightShieldGases)) FlxBasic._level = FlxNew.Create<LevelNightShieldGases>();
        if (levelToPlay == typeof(LevelJungleSideMissionShieldSubmarinesAndShieldedSoldiers)) FlxBasic._level = FlxNew.Create<LevelJungleSideMissionShieldSubmarinesAndShieldedSoldiers>();
        if (levelToPlay == typeof(LevelSnowSideMissionKillItWithFire)) FlxBasic._level = FlxNew.Create<LevelSnowSideMissionKillItWithFire>();
        if (levelToPlay == typeof(LevelSnowSideMissionPoisonStructures)) FlxBasic._level = FlxNew.Create<LevelSnowSideMissionPoisonStructures>();
        if (levelToPlay == typeof(LevelJungleSavingAlliasOnNukeTrucksBridge)) FlxBasic._level = FlxNew.Create<LevelJungleSavingAlliasOnNukeTrucksBridge>();
        if (levelToPlay == typeof(LevelNightSideMissionPoisonTrucksOnly)) FlxBasic._level = FlxNew.Create<LevelNightSideMissionPoisonTrucksOnly>();
        if (levelToPlay == typeof(LevelJungleTutorialScoreAndCombo)) FlxBasic._level = FlxNew.Create<LevelJungleTutorialScoreAndCombo>();
        if (levelToPlay == typeof(LevelJungleSavingAlliasThatConstanlySpawnOnBottomOfScreen)) FlxBasic._level = FlxNew.Create<LevelJungleSavingAlliasThatConstanlySpawnOnBottomOfScreen>();
        if (levelToPlay == typeof(LevelJungleTutorialSavingAllias)) FlxBasic._level = FlxNew.Create<LevelJungleTutorialSavingAllias>();
        if (levelToPlay == typeof(LevelNightTutorialGasDeflecting)) FlxBasic._level = FlxNew.Create<LevelNightTutorialGasDeflecting>();
        if (levelToPlay == typeof(LevelNightZepelinsAndMIGs)) FlxBasic._level = FlxNew.Create<LevelNightZepelinsAndMIGs>();
        if (levelToPlay == typeof(LevelJungleSideMissionNukeTrucksOnly)) FlxBasic._level = FlxNew.Create<LevelJungleSideMissionNukeTrucksOnly>();
        if (levelToPlay == typeof(LevelNightSavingAlliasFromPoisonOnBridge)) FlxBasic._level = FlxNew.Create<LevelNightSavingAlliasFromPoisonOnBridge>();
        if (levelToPlay == typeof(LevelJungleBossBigSubmarine)) FlxBasic._level = FlxNew.Create<LevelJungleBossBigSubmarine>();

        if (levelToPlay == typeof(LevelDesertPlanesTanksAliens)) FlxBasic._level = FlxNew.Create<LevelDesertPlanesTanksAliens>();
        if (levelToPlay == typeof(LevelDesertSideMissionLotsOfSoldiers)) FlxBasic._level = FlxNew.Create<LevelDesertSideMissionLotsOfSoldiers>();
        if (levelToPlay == typeof(LevelDesertTutorialKillingSoldiers)) FlxBasic._level = FlxNew.Create<LevelDesertTutorialKillingSoldiers>();
        if (levelToPlay == typeof(LevelDesertTanksGroups)) FlxBasic._level = FlxNew.Create<LevelDesertTanksGroups>();

        if (levelToPlay == typeof(LevelSnowGunAliens)) FlxBasic._level = FlxNew.Create<LevelSnowGunAliens>();
        if (levelToPlay == typeof(LevelSnowAliensAndAllias)) FlxBasic._level = FlxNew.Create<LevelSnowAliensAndAllias>();
        if (levelToPlay == typeof(LevelDesertTutorialBulletDeflectingAgainstBoss)) FlxBasic._level = FlxNew.Create<LevelDesertTutorialBulletDeflectingAgainstBoss>();
        if (levelToPlay == typeof(LevelDesertTutorialShootingEnemiesWhileDeflecting)) FlxBasic._level = FlxNew.Create<LevelDesertTutorialShootingEnemiesWhileDeflecting>();
        if (levelToPlay == typeof(LevelNightSideMissionHideAndAttackThroughLotsOfShieldGas)) FlxBasic._level = FlxNew.Create<LevelNightSideMissionHideAndAttackThroughLotsOfShieldGas>();
        if (levelToPlay == typeof(LevelNightShieldsAndAlliasSpawningOnRandomSides)) FlxBasic._level = FlxNew.Create<LevelNightShieldsAndAlliasSpawningOnRandomSides>();
        if (levelToPlay == typeof(LevelNightBossZepelin)) FlxBasic._level = FlxNew.Create<LevelNightBossZepelin>();
        if (levelToPlay == typeof(LevelDesertBossMamoothTank)) FlxBasic._level = FlxNew.Create<LevelDesertBossMamoothTank>();

        if (levelToPlay == typeof(LevelTestingWeapons)) FlxBasic._level = FlxNew.Create<LevelTestingWeapons>();
        
        if (levelToPlay == typeof(LevelSnowNukesAndTowers)) FlxBasic._level = FlxNew.Create<LevelSnowNukesAndTowers>();
        if (levelToPlay == typeof(LevelSnowAlienWalls)) FlxBasic._level = FlxNew.Create<LevelSnowAlienWalls>();
        if (levelToPlay == typeof(LevelSnowBoss1)) FlxBasic._level = FlxNew.Create<LevelSnowBoss1>();
        if (levelToPlay == typeof(LevelSnowFinalBoss)) FlxBasic._level = FlxNew.Create<LevelSnowFinalBoss>();
        
        if (levelToPlay == typeof(LevelSnowTurrets)) FlxBasic._level = FlxNew.Create<LevelSnowTurrets>();
        
        if (levelToPlay == typeof(LevelSurvivalZone3)) FlxBasic._level = FlxNew.Create<LevelSurvivalZone3>();
        if (levelToPlay == typeof(LevelSurvivalZone4)) FlxBasic._level = FlxNew.Create<LevelSurvivalZone4>();

        // The level is constructed and added to backLayer before the spawn marker manager, as the
        // note below requires.
        FlxBasic._level.Construct();
        backLayer.add(FlxBasic._level);

        //for some reason needs to be constructed after the level settings?
        spawnMarkerManager = FlxNew.Create<SpawnZoneMarkerManager>();
        spawnMarkerManager.Construct();
        middleLayer.add(spawnMarkerManager);


        overdriveParticles = FlxNew.Create<SpawnOverdriveEnergyParticles>();
        overdriveParticles.Construct();
        if (level.showOverdriveEnergy || Const.OVERDRIVE_ENERGY_INDICATOR_ENABLED)
        {
        }
        else
        {
            overdriveParticles.exists = false;
        }

        alliesCollectedTextEffects = FlxNew.Create<FlxTypedGroupAllyCollectedText>();
        alliesCollectedTextEffects.Construct(0);
        playerLayer.add(alliesCollectedTextEffects);

        //currently text effects are put into playerlayers
        addPlayer();
        // The player's explosion effect is added to playerLayer after the player, so it draws
        // above it, and it starts hidden.
        player.playerExplosionEffect = FlxNew.Create<PlayerExplosionEffect>();
        player.playerExplosionEffect.Construct();
        playerLayer.add(player.playerExplosionEffect);
        player.playerExplosionEffect.exists = false;

        hurtScreenOverlay = FlxNew.Create<HurtScreen>();
        hurtScreenOverlay.Construct();
        HUDLayer.add(hurtScreenOverlay);

        // addHUD creates the menu, which the survival and score-mode blocks below rely on.
        addHUD();

        damageOverlay = FlxNew.Create<FlxSprite>();
        damageOverlay.Construct(0, 0, null);
        damageOverlay.loadGraphic(Data.instance.SpriteDamageOverlay);
        damageOverlay.shakesOpposite = false;
        float damageOverlayScale = 1.2f;
        damageOverlay.scaleY = damageOverlay.scaleX = damageOverlayScale;

        deathOverlay = FlxNew.Create<FlxSprite>();
        deathOverlay.Construct(0, 0, null);
        deathOverlay.loadGraphic(Data.instance.SpriteDeathOverlay);
        deathOverlay.blend = BlendModes.BlendMode.SOFT_LIGHT;
        deathOverlay.shakesOpposite = false;
        deathOverlay._x = 280.0f;
        deathOverlay._y = 280.0f;
        deathOverlay.scaleX = 0;

        // hitMessage is added directly to the Game group and stays hidden until it is used.
        hitMessage = FlxNew.CreateText<HitMessageText>();
        hitMessage.Construct(string.Empty);

        add(hitMessage);
        hitMessage.exists = false;

        add(parts);

        specialAttackFlash = FlxNew.Create<FlxSprite>();
        specialAttackFlash.Construct();
        specialAttackFlash.exists = false;
        specialAttackFlash.alpha = 0;

        cameraFollowPlayer();

        // Edge rectangles are 80 pixels thick. For a 1280 by 720 gameSize they are a top strip at
        // (0,0) of 1280×80, a left strip at (0,0) of 80×720, a bottom strip at y 640 and a right
        // strip at x 1200.
        int size = 80;

        FlxMover edge = FlxNew.Create<FlxMover>();
        edge.Construct(0, 0);
        FlxMover edge2 = FlxNew.Create<FlxMover>();
        edge2.Construct(0, 0);
        FlxMover edge3 = FlxNew.Create<FlxMover>();
        edge3.Construct(0, (int)gameSize.y - size);
        FlxMover edge4 = FlxNew.Create<FlxMover>();
        edge4.Construct((int)gameSize.x - size, 0);

        edge.makeRect((int)gameSize.x, size);
        edge2.makeRect(size, (int)gameSize.y);
        edge3.makeRect((int)gameSize.x, size);
        edge4.makeRect(size, (int)gameSize.y);

        edge.visible = edge4.visible = edge3.visible = edge2.visible = false;

        edges = new List<FlxMover> { edge, edge2, edge3, edge4 };

        // The intro group receives Level.index; update removes it again when the countdown ends.
        introGroup = FlxNew.Create<IntroGroup>();
        introGroup.Construct(Level.index);
        add(introGroup);

        //remove text if flag is selected
        if (level.isSurvival)
        {
            // Survival levels drop the stars group from the menu and record that it was removed.
            removedTrophiesFromMenuFlag = true;
            game.menu.removeStarsGroup();

        }

        // Score mode allows a single life: lives and maxLives become 1, and the loop walks the
        // life icons from last to first, removing every icon except index 0.
        if (Level.isScoreMode)
        {
            player.maxLives = 1;
            player.lives = 1;

            int menuLifeMemberCount = menu.lifeGroup.members.Count;
            for (int i = menuLifeMemberCount - 1; i >= 0; i--)
            {
                if (i > 0 && menu.lifeGroup.members[i] != null)
                {
                    menu.lifeGroup.remove(menu.lifeGroup.members[i], true);
                }
            }

        }

        //start, check if run-mode or leaderboards

        if (currentTrophies + currentKeys >= 3 && level.isTutorial == false && Level.isScoreMode)
        {
            // The leaderboard start applies when stored trophies plus keys reach 3 in score mode
            // outside tutorials; for example, 2 trophies and 1 key qualify. It removes the stars
            // group and shows the leaderboard goal instead of the task goals.
            removedTrophiesFromMenuFlag = true;
            game.menu.removeStarsGroup();

            level.InitWhenStartingWithLeaderboards();
            level.showGoalOnTop(false, true, GoalType.CLIMB_LEADERBOARDS);
        }
        else
        {
            //display goals first
            level.showGoalOnTop(false, true, GoalType.TASKS);
        }

        // The cursor, debug layer and polygon dots are added after the layers, so they draw above
        // all of them; the menu's settings group is added last of all.
        playerCursor = FlxNew.Create<PlayerCursor>();
        playerCursor.Construct(true);
        add(playerCursor);

        debugFrontLayer = FlxNew.Create<FlxTypedGroupFlxSprite>();
        debugFrontLayer.Construct(0);
        add(debugFrontLayer);

        Polygon.dots = FlxNew.Create<FlxGroup>();
        Polygon.dots.Construct(0);
        add(Polygon.dots);
        
        add(game.menu.settingsGroup);
    }

    /// <summary>
    /// Compares this run's saveData.levelScore with the stored best for Level.buttonName and writes
    /// a new best. It can replace the score with Level.starScore3 for a three-star normal level,
    /// and it updates the local leaderboard when the score beats the stored best. It sends
    /// saveData.levelScore to RPServer only when the level has a leaderboard ID.
    /// </summary>
    public void saveScore()
    {
        int levelScore = saveData.levelScore;

        // The stored best is read once, and both comparisons below use this value.
        int levelCurrentHighScore = saveData.read<int>(SaveData.TOTAL_SCORE + Level.buttonName);
        if (levelScore > levelCurrentHighScore)
        {
            saveData.save<int>(SaveData.TOTAL_SCORE + Level.buttonName, levelScore);
            
            // The HIGHSCORE_ENABLED flag is written only when the menu's highscore animation is
            // off and the mode is score or survival.
            if (game.menu.highscoreAnimationEnabled == false)
            {
                if (Level.isScoreMode || level.isSurvival)
                {
                    saveData.save<int>(SaveData.HIGHSCORE_ENABLED + Level.buttonName, 1);
                }
            }
        }
        
        // A non-tutorial, non-survival, non-score run with all three stars has its score set to
        // Level.starScore3, both locally and in saveData, and limitedScoreAmount records that cap.
        // This happens after the best-score save above, so the saved best comes from the raw
        // score.
        if (!level.isTutorial && level.starsCollected == 3 && !level.isSurvival && !Level.isScoreMode)
        {
            levelScore = saveData.levelScore = Level.starScore3;
            limitedScoreAmount = Level.starScore3;
        }
        
        // This comparison uses the possibly replaced score. For example, with a raw 900, a best of
        // 800 and a starScore3 of 700, the code above saves 900, but this step skips the
        // leaderboard because 700 is not above 800.
        if (levelScore > levelCurrentHighScore)
        {
            // The leaderboard is created on demand; tutorials never touch it.
            if (level.leaderboardData == null && level.isTutorial == false)
            {
                level.createLeaderboard();
            }

            if (level.isTutorial == false) level.leaderboardData.SetUsersResultDataAndSaveIt(levelScore);
        }

        // Levels without a leaderboard ID return here, so only levels that have one reach the
        // server call.
        if (TeltaVanDemoLeaderboards.FindLeaderboardID(Level.levelDataName) == null)
            return;
        
        RPServer.SendScore(Level.levelDataName, saveData.levelScore);
    }

    /// <summary>
    /// Prewarms a pool by recycling amount members and then hiding them. It assumes these recycles
    /// fill members 0 to amount-1, and unlike Construct's loops it does not call Construct on new
    /// members.
    /// </summary>
    public void cacheGroup<T>(FlxTypedGroup<T> group, int amount) where T : FlxBasic
    {
        for (int i = 0; i < amount; i++)
        {
            group.recycleFromThis();
        }
        for (int i = 0; i < amount; i++)
        {
            T p = group.members[i];
            p.exists = false;
        }
    }

    /// <summary>
    /// Ends the session. It adds the run counters to the lifetime statistics, clears them and stops
    /// the propeller loops. It hides every member of the static pools so nothing from this run
    /// shows in the next state, then disables the group, resets timeScale and switches to state.
    /// </summary>
    public void exitGame(string state)
    {
        // Each statistic is read, increased and written back; for example, 120 stored plus 15
        // deflected this run saves 135.
        saveData.save<int>(SaveData.STATS_TOTAL_BULLETS_DEFLECTED, saveData.read<int>(SaveData.STATS_TOTAL_BULLETS_DEFLECTED) + totalBulletsDeflectedInThisRun);
        saveData.save<int>(SaveData.STATS_TOTAL_VEHICLES_KILLS, saveData.read<int>(SaveData.STATS_TOTAL_VEHICLES_KILLS) + totalVehiclesKills);
        saveData.save<int>(SaveData.STATS_TOTAL_DEATHS, saveData.read<int>(SaveData.STATS_TOTAL_DEATHS) + totalPlayerDeaths);

        hideGoalText = true;

        totalBulletsDeflectedInThisRun = 0;
        totalVehiclesKills = 0;
        totalPlayerDeaths = 0;

        TasksGroup.hideText();
        
        // propelerSound is a Unity AudioSource stopped with Stop, while the propeller's own sounds
        // use their stop methods; each is checked for null first.
        if (propelerSound != null)
        {
            propelerSound.Stop();
        }

        if (player.propeler.propelerSound != null)
        {
            player.propeler.propelerSound.stop();
        }
        
        if (player.propeler.propelerHitSound != null)
        {
            player.propeler.propelerHitSound.stop();
        }
        
        // These groups are static and outlive the session through dontDestroy, so their members
        // are hidden here rather than destroyed.
        parts.setAllToExistsFalse();
        _explosionEffects.setAllToExistsFalse();
        _bulletSparksEffects.setAllToExistsFalse();
        _laserSparksEffects.setAllToExistsFalse();
        grenadeBullets.setAllToExistsFalse();

        flakBullets.setAllToExistsFalse();
        flakGrenadeBullets.setAllToExistsFalse();
        mineExplodeBullets.setAllToExistsFalse();
        mineBullets.setAllToExistsFalse();
        minigunBullets.setAllToExistsFalse();
        shotgunBullets.setAllToExistsFalse();
        laserBullets.setAllToExistsFalse();
        lightningBullets.setAllToExistsFalse();
        missileBullets.setAllToExistsFalse();
        fireMissileBullets.setAllToExistsFalse();
        sawBullets.setAllToExistsFalse();

        // exists is cleared before the switch, so this group stops updating and drawing.
        exists = false;
        FlxG.timeScale = 1;
        FlxG.switchState(state, false);
    }

    /// <summary>
    /// Takes a splash from the waterSplashes pool, constructs it on first use, resets it and places
    /// it at the object's _x and _y. Its end scale grows with the object's smaller side: size 1 and
    /// a 62 by 124 object give 0.28 + 62/310 = 0.48. growSpeed passes that end scale through
    /// scaleclamp with the ranges 0.6–1 and 1–3, then multiplies it by size.
    /// </summary>
    public WaterSplash createWaterSplash(FlxSprite _object, float size = 1)
    {
        WaterSplash w = game.waterSplashes.recycleFromThis();
        if (!w._constructed)
        {
            w.Construct();
        }
        w.reset();
        // scaleX is multiplied after reset, and scaleY copies it so the splash stays uniform.
        w.scaleX *= size;
        w.scaleY = w.scaleX;
        w.endScale = size * ((0.28f) + UMath.min(_object.width, _object.height) / 310.0f);
        w.growSpeed = size * scaleclamp(w.endScale, 0.6f, 1f, 1f, 3f);

        w._x = _object._x;
        w._y = _object._y;

        return w;
    }
    
    /// <summary>
    /// Replaces frontWaterTiles and waterZones with new empty groups added to middleLayer, removing
    /// any existing ones from middleLayer first. Anything added to the old groups is no longer part
    /// of middleLayer afterwards.
    /// </summary>
    public void CreateWaterZone()
    {
        if (frontWaterTiles != null)
        {
            middleLayer.remove(frontWaterTiles, false);
        }

        frontWaterTiles = FlxNew.Create<FlxGroup>();
        frontWaterTiles.Construct(0);
        middleLayer.add(frontWaterTiles);

        //this runs always, and the water on next level is actually being deleted
        if (waterZones != null)
        {
            middleLayer.remove(waterZones, false);
        }

        waterZones = FlxNew.Create<FlxTypedGroupWaterZone>();
        waterZones.Construct(0);
        middleLayer.add(waterZones);
    }

    /// <summary>
    /// Treats an object as off the ground only when all four corners of its box lie inside one
    /// existing water zone. Partial overlap, or corners spread across two zones, still counts as
    /// ground, and an object without a mask returns false. For example, a 20×20 object at (10,10)
    /// inside a 100×100 zone at (0,0) returns false, while at (90,10) two corners fall outside and
    /// it returns true.
    /// </summary>
    public bool isObjectOnGround(FlxSprite _object)
    {
        if (_object.mask == null)
        {
            return false;
        }

        // Corners go into the shared static dots list as x,y pairs: top-left, top-right,
        // bottom-left, bottom-right.
        dots[0] = _object.x;
        dots[1] = _object.y;

        dots[2] = _object.x + _object.width;
        dots[3] = _object.y;

        dots[4] = _object.x;
        dots[5] = _object.y + _object.height;

        dots[6] = _object.x + _object.width;
        dots[7] = _object.y + _object.height;

        int countIn = 0;

        for (int j = 0; j < waterZones.members.Count; j++)
        {
            // The count restarts for each zone, so corners are never summed across zones.
            countIn = 0;
            WaterZone waterZone = waterZones.members[j];
            if (waterZone != null && waterZone.exists)
            {
                for (int i = 0; i < 4; i++)
                {
                    dot.x = dots[i * 2];
                    dot.y = dots[i * 2 + 1];
                    if (UMath.pointInCoordinates(dot.x, dot.y, waterZone.x, waterZone.y, waterZone.width, waterZone.height))
                    {
                        countIn++;
                        if (countIn == 4)
                        {
                            break;
                        }
                    }
                }
            }
            // Four hits inside one zone end the search early.
            if (countIn == 4)
            {
                break;
            }
        }
        if (countIn == 4)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Debug keys: KILL_PLAYER kills the player only while lives remain, and AUTOFINISHLEVEL asks
    /// the level to complete itself. update calls this once per frame after base.update.
    /// </summary>
    protected void cheatsManager()
    {
        //update cheat keys
        if (Controls.KILL_PLAYER)
        {
            if (player != null)
            {
                if (player.lives > 0)
                {
                    player.kill();
                }
            }
        }
        if (Controls.AUTOFINISHLEVEL)
        {
            level.autoCompleteCheat();
        }
    }

    /// <summary>
    /// Writes the finished flag, then the score through saveScore. For non-survival levels it
    /// converts starsCollected into crowns, trophies and at most one key, updating per-level and
    /// total counters only when the new value is higher. Finally it sets addScore to false.
    /// </summary>
    public void saveProgress()
    {
        if (level.levelCompleted)
        {
            saveData.save<int>(SaveData.FINISHED + Level.buttonName, 1);
        }

        game.saveScore();
        if (level.isSurvival == false)
        {
            //store stars
            int currentTrophies = saveData.read<int>(SaveData.HIGHSCORE_TROPHIES_COUNT + Level.buttonName);

            int star = level.starsCollected;

            int key = saveData.read<int>(SaveData.HIGHSCORE_KEYS_COUNT + Level.buttonName);

            // check ends at 0 or 1 and is the key earned this run; star becomes the count compared
            // with the stored trophies or crowns.
            int check = 0;
            if (Level.isScoreMode)
            {
                saveData.save<int>(SaveData.PLAYED_SCORE_MODE + Level.buttonName, 1);
            }

            // Boss levels store crowns, and outside side missions one star becomes the key. For
            // example, 3 stars give check 1 and newCrown 2; with 1 stored crown the difference is
            // 1, so the level keeps 2 and TOTAL_CROWNS rises by 1.
            if (Level.levelData.isBossLevel)
            {
                if (!Level.levelData.isSideMission && star > 0)
                {
                    check = 1;
                }

                //if we had more crowns than before or count score
                int currentCrown = saveData.read<int>(SaveData.HIGHSCORE_CROWNS_COUNT + Level.buttonName);

                int newCrown = star - check;
                int differenceCrown = newCrown - currentCrown;
                int totalCrown = saveData.read<int>(SaveData.TOTAL_CROWNS);

                if (newCrown > currentCrown)
                {
                    saveData.save<int>(SaveData.HIGHSCORE_CROWNS_COUNT + Level.buttonName, newCrown);
                    saveData.save<int>(SaveData.TOTAL_CROWNS, totalCrown + differenceCrown);
                }

                //achievements
                if (totalCrown + differenceCrown >= 10)
                {
                    // The achievement test uses totalCrown plus differenceCrown whether or not the
                    // save above ran; a result of 10 or more sends it.
                    Achievements.SendAchievement(Achievements.ACHIEVEMENT_SKULLS_10);
                }

                if (newCrown >= 3)
                {
                    Achievements.SendAchievement(Achievements.ACHIEVEMENT_SKULLS_3_ANY);
                }

                star = 0;
            }
            else
            {
                // Side missions keep all their stars as trophies and give no key.
                if (Level.levelData.isSideMission)
                {
                    //do nothing
                }
                else
                {
                    // Normal levels turn the first star into the key, but tutorials do so only at
                    // 3 stars. For example, a tutorial with 2 stars keeps 2 trophies and no key,
                    // while one with 3 stars keeps 2 trophies and the key.
                    if (level.isTutorial == false)
                    {
                        if (star > 0)
                        {
                            check = 1;
                            star--;
                        }
                    }
                    else
                    {
                        if (star == 3)
                        {
                            check = 1;
                            star--;
                        }
                    }
                }

                //if we had more stars than before or count score
                if (star > currentTrophies)
                {
                    // Only an improvement is saved: with 1 stored and 2 now, TOTAL_TROPHIES rises
                    // by 1 and the level stores 2.
                    int difference = star - currentTrophies;
                    int totalTrophy = saveData.read<int>(SaveData.TOTAL_TROPHIES);

                    saveData.save<int>(SaveData.TOTAL_TROPHIES, totalTrophy + difference);
                    saveData.save<int>(SaveData.HIGHSCORE_TROPHIES_COUNT + Level.buttonName, star);

                    //achievements

                    if (Level.isHardMode && star >= 3)
                    {
                        // Both achievements are checked only when trophies improved: hard mode
                        // with 3 remaining trophies, or a new total above 30.
                        Achievements.SendAchievement(Achievements.ACHIEVEMENT_HARD_MISSION_TROPHY_3);
                    }

                    if (totalTrophy + difference > 30)
                    {
                        Achievements.SendAchievement(Achievements.ACHIEVEMENET_TROPHIES_30);
                    }
                }
            }

            
            //key
            if (check > key)
            {
                // Keys follow the same rule, but the level can hold at most one because check is 0
                // or 1.
                int difference2 = check - key;
                saveData.save<int>(SaveData.TOTAL_KEYS, saveData.read<int>(SaveData.TOTAL_KEYS) + difference2);
                saveData.save<int>(SaveData.HIGHSCORE_KEYS_COUNT + Level.buttonName, check);
            }
        }

        game.addScore = false;
    }

    //player
    protected void addPlayer()
    {
        // The player is created and given the room centre in _x and _y, then added to playerLayer,
        // after which its x and y are set to -1000.
        player = FlxNew.Create<Player>();
        player.Construct();
        player._x = roomSize.x / 2.0f;
        player._y = roomSize.y / 2.0f;
        playerLayer.add(player);
        player.x = -1000;
        player.y = -1000;
    }

    protected void addHUD()
    {
        //introMSG
        introMSG = FlxNew.Create<FlxSprite>();
        introMSG.Construct(0, 0, null);
        introMSG.loadGraphic(Data.instance.SpriteIntroMSG);
        introMSG._x = roomSize.x / 2.0f;
        introMSG.y = 334.0f;

        // The title reads MISSION followed by the level's index plus one. Hard mode adds a HARD
        // prefix and Level.index 14 replaces it with SURVIVAL. A tutorial replaces everything with
        // TUTORIAL and tutorialIndex + 1, with no space, because that check runs last.
        int r = Level.GetLevelIndex(Level.index);
        missionTitleText = FlxNew.CreateText<GameText>();
        missionTitleText.Construct(0.0f, 20.0f, 580, "MISSION " + Convert.ToString(r + 1), 60, "center", 0xFFBF00, string.Empty, BlendModes.BlendMode.NORMAL);
        if (Level.isHardMode)
        {
            missionTitleText.text = "HARD " + missionTitleText.text;
        }
        if (Level.index == 14)
        {
            missionTitleText.text = "SURVIVAL";
        }
        if (level.isTutorial)
        {
            missionTitleText.text = "TUTORIAL" + Convert.ToString(Level.tutorialIndex + 1);
        }
        missionTitleText.blend = BlendModes.BlendMode.NORMAL;
        missionTitleText.setBorderStyle(FlxText.OUTLINE, 0, 3.0f, 5.0f);
        missionTitleText.y += 5;

        missionDescText = FlxNew.CreateText<GameText>();
        // The description shows the level's goalText, except in tutorials.
        missionDescText.Construct(0.0f, 80.0f, 580, level.goalText, 30, "center", 0xFF3333, string.Empty, BlendModes.BlendMode.NORMAL);
        if (level.isTutorial)
        {
            missionDescText.text = "FOLLOW THE INSTRUCTIONS ABOVE !";
        }
        missionDescText.blend = BlendModes.BlendMode.NORMAL;
        missionDescText.setBorderStyle(FlxText.OUTLINE, 0, 2.0f, 5.0f);

        missionTitleText.y +=1;
        missionDescText.y += 1;
        
        //menus
        menu = FlxNew.Create<NewInGameMenu>();
        // The menu goes into HUDLayer, which does not scroll with the camera; Construct uses it
        // right after addHUD returns.
        menu.Construct();
        HUDLayer.add(menu);
    }

    /// <summary>
    /// Lets play resume after the end screen. It clears levelCompleted and returns endingScene to
    /// state 0 with a zero timer so it can run again. It then removes and forgets the end screen
    /// and clears the menu's black background.
    /// </summary>
    public void continuePlayingAfterEndScreenShown()
    {
        level.levelCompleted = false;
        endState = 0;
        endStateTimer = 0;

        endScreen.exists = true;
        HUDLayer.remove(endScreen, false);
        endScreen = null;

        player.continuePlayingAfterEndScreenContinue();

        menu.blackBKG.alpha = 0;
    }

    /// <summary>
    /// Callback for the leaderboard request that update sends. A reply arriving after the 8-second
    /// timeout finds timeoutOccured set, clears it and is dropped; otherwise gotResponse is set and
    /// a successful reply is stored in the field.
    /// </summary>
    private void onLeaderboardsReceived(GetUsersForNextTaskResponse2 response)
    {
        log("received response!!");
        
        if (timeoutOccured)
        {
            timeoutOccured = false;
            return;
        }

        gotResponse = true;

        if (response.success)
        {
            this.response = response;
        }
        else
        {
            response = null;
        }
    }
    
    /// <summary>
    /// Schedules the goal texts again: update shows them once the timer passes 0.2 seconds, so
    /// passing 0.15 shows them after about 0.05 more seconds while the player is not reviving.
    /// </summary>
    public void resetGoalTextsShown(float time = 0)
    {
        level.setGoalTextAfterTimerComplete = true;
        level.sinceSetGoalTextWasSetLastTimeTimer = time;
    }

    /// <summary>
    /// Called by the DOTween sequence when the landing animation ends.
    /// </summary>
    private void onHelicopterLanded()
    {
        helicopterLandedState = true;
        propelerSound.Stop();
        player.scaleX = player.scaleY = 1;
    }
    
    /// <summary>
    /// Per-frame driver. It handles the overdrive, menu and music keys, then runs the goal-text and
    /// leaderboard step, cursor visibility, base.update and cheats. Next it runs the started-game
    /// passes, the intro countdown or the wait for the goal text, and at the end it clears the
    /// moved flags.
    /// </summary>
    public override void update()
    {
        FlxMouse.forceShowMouseTimer -= timeElapsed;
        
        if (Input.GetKeyDown(KeyCode.I))
        {
            Const.OVERDRIVE_ENERGY_INDICATOR_ENABLED = !Const.OVERDRIVE_ENERGY_INDICATOR_ENABLED;

            if (overdriveParticles != null)
            {
                overdriveParticles.exists = Const.OVERDRIVE_ENERGY_INDICATOR_ENABLED;
            }
        }

        if (Controls.MENU_OPTIONS)
        {
            game.menu.openMainMenu();
        }

        if (Controls.NEXT_MUSIC)
        {
            SoundManager.Next();
        }
        
        // The time scale returns to 1 on every frame before the code below reads it.
        FlxG.timeScale = 1;
        helicopterLandedState = true;
        menuShow = true;

        if (!helicopterLandedState)
        {
            float trss = 1.6f;
            float startScale = 500f;
            if (!helicopterLandingAnimationStarted)
            {
                helicopterLandingAnimationStarted = true;
                propelerSound = SFX.PlayerPropellerRotationLoop();
                float startingScale = 3.5f;
                player.scaleX = player.scaleY = startingScale;
                player.propeler.scaleX = player.propeler.scaleY = startingScale;
                float startAngle = 405;
                player.angle = startAngle;
                float startX = FlxG.center + lengthdir_x(startScale, startAngle + 180);
                float startY = FlxG.center + lengthdir_y(startScale, startAngle + 180);
                player._x = startX;
                player._y = startY;

                Sequence sequence = DOTween.Sequence();
                sequence.Append(DOTween.To(delegate (float newX)
                {
                    player.scaleX = newX;

                }, startingScale, 1f, trss).SetEase(Ease.InQuad));
                sequence.Join(DOTween.To(delegate (float newX)
                {
                    player.scaleY = newX;

                }, startingScale, 1f, trss).SetEase(Ease.InQuad));
                sequence.Join(DOTween.To(delegate (float newX)
                {
                    player.angle = newX;

                }, startAngle, 270, trss).SetEase(Ease.InQuad));
                sequence.Join(DOTween.To(delegate (float newX)
                {
                    player.propeler.scaleX = newX;

                }, startingScale, 1f, trss).SetEase(Ease.InQuad));
                sequence.Join(DOTween.To(delegate (float newX)
                {
                    player.propeler.scaleY = newX;

                }, startingScale, 1f, trss).SetEase(Ease.InQuad));
                sequence.AppendCallback(onHelicopterLanded);
                sequence.Play();
            }

            float t = scaleclamp(landingTimer, 0.0f, trss, 0, 1);
            float distScale = scaleclamp(UTween.quadInOut(t), 0, 1f, startScale, 0);
            player._x = FlxG.center + lengthdir_x(distScale, player.angle + 180);
            player._y = FlxG.center + lengthdir_y(distScale, player.angle + 180);

            landingTimer += timeElapsed;
            if (landingTimer > trss * 0.7f)
            {
                menuShow = true;
            }
            

            FlxG.camera.shake(0.05f, 0.5f, null, true);
        }
        

        if (menuShow)
        {
            // The goal-text step pauses while the player revives. Otherwise it disables the player
            // during the transition, and after 0.2 seconds it builds the task UI, either at once
            // or after the leaderboard step.
            if (level.setGoalTextAfterTimerComplete)
            {
                if (player.isReviving() == false)
                {
                    player.disablePlayerDuringUITransition();

                    level.sinceSetGoalTextWasSetLastTimeTimer += timeElapsed;
                    if (level.sinceSetGoalTextWasSetLastTimeTimer > 0.2f)
                    {
                        // Non-survival levels with survivalLevel above 2 wait for leaderboard data
                        // first. callLeaderboards lets the request go out only once, and it clears
                        // any earlier reply and timeout state.
                        if (level.survivalLevel > 2 && level.isSurvival == false)
                        {
                            if (level.callLeaderboards)
                            {
                                response = null;
                                timeoutOccured = false;
                                responseTimeoutTimer = 0;
                                RPServer.GetUsersForNextTask2(saveData.read<int>(SaveData.TOTAL_SCORE + Level.buttonName), level.wantedTargetScore,
                                         onLeaderboardsReceived);
                                level.callLeaderboards = false;
                            }

                            // Any reply, successful or not, builds the task UI and ends the step.
                            if (gotResponse)
                            {
                                responseTimeoutTimer = 0;
                                gotResponse = false;


                                if (response != null)
                                {
                                    level.createGoalTasksUI();
                                }
                                else
                                {
                                    level.createGoalTasksUI();
                                }
                                level.callLeaderboards = false;
                                level.setGoalTextAfterTimerComplete = false;
                            }
                            else
                            {
                                // Without a reply the timer runs. After 8 seconds timeoutOccured
                                // is set so a late callback is ignored, and the task UI is built
                                // without data.
                                responseTimeoutTimer += timeElapsed;
                                if (responseTimeoutTimer > 8)
                                {
                                    timeoutOccured = true;
                                    response = null;
                                    level.callLeaderboards = false;
                                    
                                    level.setGoalTextAfterTimerComplete = false;
                                    level.createGoalTasksUI();
                                }
                            }
                        }
                        else
                        {
                            // Other levels build the task UI as soon as the 0.2-second delay ends.
                            level.callLeaderboards = false;
                            level.setGoalTextAfterTimerComplete = false;
                            level.createGoalTasksUI();
                        }
                    }
                }
            }
        
        }


        if (level.enabledShooting == false)
        {
            playerCursor.disableText = true;
        }

        
        // The cursor is forced visible while the end screen exists, when forceCursorVisible is
        // set, or while the level is not spawning.
        if (endScreen != null) playerCursor.visible = true;
        if (forceCursorVisible) playerCursor.visible = true;
        if (!level.isSpawningEnabled) playerCursor.visible = true;

        if (level.levelCompleted || !player.exists)
        {
            FlxG.timeScale = 1;
        }

        // Children, including the level and the pools in the layers, update before the overlap
        // passes below.
        base.update();

        cheatsManager();

        //call game methods
        if (levelStarted == true)
        {
            // endingScene is called on every frame while the level is completed or the player is
            // dead; its own state decides what each call does.
            if (level.levelCompleted || player.isAlive == false)
            {
                endingScene();
            }

            timeSinceLastAmmoSpawned -= timeElapsed;
            timeSinceLastPowerUpSpawned -= timeElapsed;

            cameraFollowPlayer();

            // Enemies whose overlapPriority is true are handled in the first pass and all others
            // in the second; bullets and explosions follow.
            checkOverlapBetweenEnemiesAndObjects(true);
            checkOverlapBetweenEnemiesAndObjects(false);
            checkOverlapBetweenEnemyBulletsAndObjects();
            checkOverlapBetweenExplosionsAndObjects();
            
            //combo slowdown
            if (enemySlowDownTimer > 0)
            {
                enemySlowDownTimer -= timeElapsed;
            }

            if (player.isAlive == false)
            {
                player._x = FlxG.mouse.x;
                player._y = FlxG.mouse.y;
            }

            //special attack flash
            if (specialAttackFlash.exists)
            {
                // At 3 alpha per second, a flash starting at alpha 1 disappears after about 0.33
                // seconds.
                if (specialAttackFlash.alpha > 0)
                {
                    specialAttackFlash.alpha -= 3 * timeElapsed;
                    if (specialAttackFlash.alpha <= 0)
                    {
                        specialAttackFlash.exists = false;
                    }
                }
            }

            // Separation runs after the overlaps and before the counts refresh.
            SeparateEnemies();
            
            countEnemies();

        }
        else if (countDownStart)
        {
            // At 10 per second the 0.25 threshold is crossed after about 0.025 seconds. At 60
            // frames per second each frame adds about 0.167, so the game starts on the second
            // frame.
            countdownStartTimer += 10 * timeElapsed;
            //check if ready to start
            if (countdownStartTimer > 0.25f)
            {
                // Starting hides the intro message, title and description, removes the intro
                // group, marks the level started, shows the progress group and notifies the level.
                gameStarted = true;
                
                introGroup.onClose();
                introGroup.exists = false;
                remove(introGroup, false);

                introMSG.exists = false;
                missionTitleText.exists = false;
                missionDescText.exists = false;

                levelStarted = true;
                
                game.menu.progressGroup.exists = true;
                level.OnStarted();
                
            }
        }
        else if (startGameTimer > 0 || goalText != null && goalText.startedMovingToHUD == true)
        {
            // The timer rises from zero once goalText begins moving to the HUD, so startGame is
            // called on that same frame. Later frames take the countdown branch above instead.
            startGameTimer += 5.0f * timeElapsed;
            if (startGameTimer > 0)
            {
                startGame();
            }
        }
        
        // The moved flags on gases, soldiers and camera enemies are cleared at the end of every
        // frame, whether or not the level has started.
        for (int i = 0; i < game.poisonGases.members.Count; i++)
        {
            GasPoison p = game.poisonGases.members[i];
            p.moved = false;
        }

        for (int i = 0; i < game.gasBullets.members.Count; i++)
        {
            GasPoison p = game.gasBullets.members[i];
            p.moved = false;
        }
        

        for (int i = 0; i < game.allSoldiers.members.Count; i++)
        {
            Enemy p = game.allSoldiers.members[i];
            p.moved = false;
        }

        for (int i = 0; i < game.fireGases.members.Count; i++)
        {
            FireGas p = game.fireGases.members[i];
            p.moved = false;
        }

        for (int i = 0; i < game.shieldGases.members.Count; i++)
        {
            GasBlack p = game.shieldGases.members[i];
            p.moved = false;
        }

        for (int i = 0; i < game.allCameraEnemies.members.Count; i++)
        {
            CameraEnemyBase p = game.allCameraEnemies.members[i];
            p.moved = false;
        }
    }

    /// <summary>
    /// Takes the object out of play by clearing exists.
    /// </summary>
    public void explodeIntoParts(FlxSprite _object, int columns = 3, int rows = 4)
    {
        _object.exists = false;
    }

    /// <summary>
    /// Draws the group, then the menu's highlight sections on top. During the goal-text step, once
    /// a leaderboard reply has been awaited for more than 0.2 seconds, it also draws the intro's
    /// loading text.
    /// </summary>
    public override void draw()
    {
        base.draw();
        if (menu != null)
        {
            menu.drawHighlightSections();

        }

        if (responseTimeoutTimer > 0.2f && level.setGoalTextAfterTimerComplete)
        {
            introGroup.loadingTasksText.draw();
            
        }
    }

    /// <summary>
    /// Advances one step per call. State 0 moves to 1. State 1 waits 0.8 seconds of timeElapsed,
    /// then kills every existing enemy, drone and mine and moves to 2. State 2 stops the propeller
    /// loop and adds a new EndScreen to HUDLayer, and state 3 does nothing until
    /// continuePlayingAfterEndScreenShown resets it to 0.
    /// </summary>
    protected void endingScene()
    {

        if (endState == 0)
        {
            endState = 1;
        }

        else if (endState == 1)
        {
            endStateTimer += timeElapsed;
            if (endStateTimer > 0.8f)
            {
                endState = 2;

                // Only members that still exist are killed, so pool entries that are already dead
                // are left alone.
                for (int i = 0; i < enemies.members.Count; i++)
                {
                    Enemy e = enemies.members[i];
                    if (e != null)
                    {
                        if (e.exists)
                        {
                            e.kill();
                        }
                    }
                }

                for (int i = 0; i < dronBullets.members.Count; i++)
                {
                    Dron e = dronBullets.members[i];
                    if (e != null)
                    {
                        if (e.exists)
                        {
                            e.kill();
                        }
                    }
                }

                for (int i = 0; i < mineBullets.members.Count; i++)
                {
                    Mine e = mineBullets.members[i];
                    if (e != null)
                    {
                        if (e.exists)
                        {
                            e.kill();
                        }
                    }
                }
            }
        }

        else if (endState == 2)
        {
            //stop propeller loop
            if (propelerSound != null)
            {
                propelerSound.stop();
            }

            endState = 3;
            endScreen = FlxNew.Create<EndScreen>();
            endScreen.Construct();
            HUDLayer.add(endScreen);
        }
    }
        
    /// <summary>
    /// Only arms the countdown; update starts the level a little later.
    /// </summary>
    public void startGame()
    {
        countDownStart = true;
    }

    /// <summary>
    /// Handles contact between on-screen enemies of one overlapPriority and the player body,
    /// allies, the propeller, player bullets, fire gases and parts. An enemy qualifies when it
    /// exists, has spawned, is not immortal and passes onScreen with margin -10.
    /// isThereEnemyOnScreen is cleared on entry, so after update's two calls it reflects only the
    /// second pass.
    /// </summary>
    public void checkOverlapBetweenEnemiesAndObjects(bool priority)
    {
        isThereEnemyOnScreen = false;

        for (int i = 0; i < enemies.members.Count; i++)
        {
            Enemy enemy = enemies.members[i];
            //is spawned and the camera is close to it
            if (enemy != null && enemy.exists && enemy.spawned && !enemy.immortal && priority == enemy.overlapPriority && enemy.onScreen(null, -10))
            {
                // The wider margin-40 test runs only until the flag is set.
                if (!isThereEnemyOnScreen)
                {
                    if (enemy.onScreen(null, 40))
                    {
                        isThereEnemyOnScreen = true;
                    }
                }

                // Body contact is skipped in fury mode. Ground enemies that are not soldiers are
                // tested with maskScale 0.65, and the original scale is restored after the test.
                if (!player.propeler.isInFuryMode && player.isInteractionWithOtherObjectsEnabled())
                {
                    float saveMaskScale = enemy.maskScale;
                    if (!enemy.isFlying && !enemy.isSoldier)
                    {
                        enemy.maskScale = 0.65f;
                    }
                    // Contact needs the bouncing build off and enemy damage above 0.01; both sides
                    // receive onHit after the player records the hit position.
                    if (Const.IS_BOUNCING_BUILD == false && enemy.damage > 0.01f && player.overlapMask.SATOverlap(enemy) && player.isInteractionWithOtherObjectsEnabled())
                    {
                        enemy.deathType = Tags.PLAYER;
                        player.memorizeHitObjectPosition(enemy);
                        enemy.onHit(player);
                        player.onHit(enemy);
                    }
                    enemy.maskScale = saveMaskScale;
                }

                // Ground enemies kill any ally they touch. Each ally's mask is enlarged by 0.6 for
                // the test and restored afterwards, and six blood sparks spawn at the ally, aimed
                // away from the enemy.
                if (!enemy.isFlying)
                {
                    for (int j = 0; j < allias.Count; j++)
                    {
                        Ally a = allias[j];
                        float saveMaskScaleForAlliasProcted = a.maskScale;
                        a.maskScale += 0.6f;
                        if (a != null && a.exists && enemy.SATOverlap(a))
                        {
                            for (int k = 0, z = 6; k < z; k++)
                            {
                                AutoCannonBulletHitEffect w = game.bulletSparksEffects.recycleFromThis();
                                if (w._constructed == false)
                                {
                                    w.Construct();
                                }
                                w.reset();
                                w.ini(a._x, a._y, enemy.angleTowards(a._x, a._y) + 180);
                                w.animation.play("blood", false, 0);
                            }
                            a.kill();
                        }
                        a.maskScale = saveMaskScaleForAlliasProcted;
                    }
                }

                // pieceWasDestroyedDuringContact records a propeller hit this frame; when it is
                // set, player bullets neither change deathType nor damage the enemy.
                bool foundPiece = false;
                bool pieceWasDestroyedDuringContact = false;
                //enemy hitby propeler
                if (!foundPiece && player.isInteractionWithOtherObjectsEnabled())
                {

                    //if this expression is detected, it means that we are hitting this enemy with the propeller
                    for (int k = 0, z = 1; k < z; k++)
                    {
                        // The loop runs once and reads only member 0 of propelerPieces; the
                        // overlap itself is tested against the player's propeller.
                        PropelerPiece piece = propelerPieces.members[k];
                        if (piece != null && piece.exists && player.propeler.checkPieceOverlap(enemy))
                        {
                            // Any propeller contact pauses the combo timer for 0.1 seconds at the
                            // enemy's position.
                            player.setPauseComboTimer(0.1f, enemy._x, enemy._y);

                            //store bullets hit
                            if (enemy.isSoldier)
                            {
                                piece.killedSoldier = true;
                            }

                            //this thing is causing the sound
                            piece.onHit(enemy);

                            enemy.deathType = Tags.PROPELER;
                            pieceWasDestroyedDuringContact = true;
                            //make destrotion process more fair - lower damage to soldiers
                            if (enemy.isSoldier)
                            {
                                // Soldiers take a flat 0.35, with no decay over time.
                                piece.damage = 0.35f;
                                piece.isReducingDamageOverTime = false;
                                enemy.onHit(piece);
                            }
                            else
                            {
                                // Other enemies take coef × propelerDamageMulti × 60 ×
                                // min(maxDamageHealth, startHealth) × 0.09 × the enemy's
                                // multiplier, where coef is 1 in fury mode and 0.35 otherwise. For
                                // example, outside fury with both multipliers at 1, a max of 10
                                // and a start health of 4, that is 0.35 × 60 × 4 × 0.09 = 7.56.
                                float furyModeDamageCoef = 1;
                                if (!player.propeler.isInFuryMode)
                                {
                                    furyModeDamageCoef = 0.35f;
                                }
                                piece.damage = furyModeDamageCoef * player.propelerDamageMulti * 60 * Math.Min(player.propeler.maxDamageHealth, enemy.startHealth) * 0.09f * enemy.propelerDamageMulti;
                                //add propeler pushback
                                if (!player.propeler.isInFuryMode && enemy.canPushPlayer)
                                {
                                    // Pushback depends on enemy size. A 40 by 30 enemy at
                                    // maskScale 1 has pushRange 20, so scaleclamp takes the force
                                    // from the distance between 38 and 48 pixels with end values
                                    // 1000 and 0. Only distances under 48 move the player, by 9
                                    // percent of that force times timeElapsed, along the direction
                                    // from enemy to player.
                                    float dist = player.distanceTo(enemy._x, enemy._y);
                                    float pushRange = 0.5f * Math.Max(enemy.width, enemy.height) * enemy.maskScale;
                                    float playerExtentionWhoSpatialIscount = 18;
                                    float optimalLength = pushRange + playerExtentionWhoSpatialIscount + 10;
                                    float playerMoveForce = scaleclamp(dist, pushRange + playerExtentionWhoSpatialIscount, optimalLength, 1000, 0.0f);
                                    player.movedByForce = true;
                                    if (dist < optimalLength)
                                    {
                                        playerMoveForce *= 0.09f;
                                        float direction = enemy.angleTowards(player._x, player._y);
                                        player.x += lengthdir_x(playerMoveForce * timeElapsed, direction);
                                        player.y += lengthdir_y(playerMoveForce * timeElapsed, direction);
                                    }
                                }
                                piece.isReducingDamageOverTime = true;
                                enemy.onHit(piece);
                            }
                            
                            // If the hit killed the enemy, deathType stays PROPELER, and a soldier
                            // kill adds 0.5 percent of MAX_SPECIAL to dealtDamageLastFrame.
                            enemy.hitWithPropeler = true;
                            if (!enemy.exists)
                            {
                                enemy.deathType = Tags.PROPELER;
                                if (enemy.isSoldier)
                                {
                                    player.dealtDamageLastFrame += 0.005f * player.MAX_SPECIAL;
                                }
                            }
                            break;
                        }
                    }
                }

                // isHittingWithSuperWeapon is set only for the bullet loop below and cleared right
                // after it.
                if (player.isUsingPowerUpWeapon)
                {
                    player.isHittingWithSuperWeapon = true;
                }

                for (int j = 0; j < pBullets.members.Count; j++)
                {
                    EnemyHitBullet bullet = pBullets.members[j];
                    // A bullet is skipped for the enemy it last hit.
                    if (bullet != null && bullet.exists && bullet.lastHitEnemy != enemy)
                    {
                        // Since && binds tighter than ||, the test reads: either the enemy is
                        // immortal to bullets, has a shield and the bullet meets that shield, or
                        // the bullet meets the body. An enemy that is immortal to bullets and has
                        // a shield takes the bullet's hit on the shield.
                        if (enemy.immortalToBullets && enemy.shield != null && bullet.SATOverlap(enemy.shield) || bullet.SATOverlap(enemy))
                        {
                            if (Const.FILLS_SPECIAL_BY_DAMAGING_WITH_SHOOTING) player.setPauseComboTimer(0.1f, enemy._x, enemy._y);
                            if (!pieceWasDestroyedDuringContact)
                            {
                                enemy.deathType = Tags.MINIGUN_BULLET;
                            }

                            player.dealtDamageLastFrameWithWeapon = 5.0f;
                            if (enemy.immortalToBullets && enemy.shield != null)
                            {
                                bullet.onHit(enemy.shield);
                            }
                            else
                            {
                                bullet.onHit(enemy);
                            }


                            // Bullet damage to the enemy needs the level to allow it, an unarmored
                            // enemy that is not immortal to bullets, and no propeller hit this
                            // frame; the bullet's own onHit above runs in every case.
                            if (level.allEnemiesImmortalToBullets == false && enemy.isArmored == false && !pieceWasDestroyedDuringContact && enemy.immortalToBullets == false)
                            {
                                enemy.onHit(bullet);
                            }
                            //if killed with gun
                            if (enemy.exists == false && bullet.isPlayerBullet && enemy.isSoldier)
                            {
                                // A gun kill of a soldier adds 0.5 percent of MAX_SPECIAL only
                                // when the shooting-fills-special constant is on.
                                if (Const.FILLS_SPECIAL_BY_DAMAGING_WITH_SHOOTING) player.special += 0.005f * player.MAX_SPECIAL;
                            }
                        }
                    }
                }

                player.isHittingWithSuperWeapon = false;

                for (int j = 0; j < game.fireGases.members.Count; j++)
                {
                    FireGas fireGas = game.fireGases.members[j];
                    if (fireGas != null && fireGas.exists && fireGas.SATOverlap(enemy))
                    {
                        if (Const.FILLS_SPECIAL_BY_DAMAGING_WITH_SHOOTING) player.setPauseComboTimer(0.1f, fireGas._x, fireGas._y);

                        // Fire deals 10 damage per second. The flag set below lets only the first
                        // overlapping gas in this call deal it, and each such hit also adds
                        // timeElapsed to that gas's burnLife.
                        if (enemy.wasHitWithFireLastFrame == false)
                        {
                            enemy.hurt(10 * timeElapsed); //experimental damage dealt
                            fireGas.burnLife += timeElapsed;
                            SFX.FireGasDealingDamageToEnemiesOnTouch();
                        }

                        enemy.wasHitWithFireLastFrame = true;
                    }
                }

                // Parts and enemies exchange onHit when they overlap.
                for (int j = 0; j < parts.members.Count; j++)
                {
                    Part part = parts.members[j];
                    if (part != null && part.exists && part.SATOverlap(enemy))
                    {
                        enemy.onHit(part);
                        part.onHit(enemy);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handles every existing, damaging enemy bullet in order: propeller deflection, dummy
    /// deflection, shotgun deflection, damage to enemies after deflection, player hit, then allies.
    /// A propeller or dummy deflection sets timeSinceDeflected to 1.0, which blocks another
    /// deflection and keeps the bullet out of the player-hit test, which needs 0.2 or less.
    /// </summary>
    protected void checkOverlapBetweenEnemyBulletsAndObjects()
    {
        if (dummyPlayer != null)
        {
            // Reset on each call so the dummy's overdrive triggers at most once per call.
            dummyPlayer.wasAnyBulletNearby = false;
        }

        for (int i = 0; i < eBullets.members.Count; i++)
        {
            Bullet bullet = eBullets.members[i];
            if (bullet != null && bullet.exists)
            {
                if (bullet.damaging)
                {
                    bool deflected = false;
                    if (!deflected)
                    {
                        for (int j = 0; j < player.propeler.pieces.Count; j++)
                        {
                            PropelerPiece piece = player.propeler.pieces[j];
                            // A piece deflects only bullets with pushPlayerOnHit that are outside
                            // their post-deflection window, and only while the piece is damaging;
                            // the first matching piece ends the loop.
                            if (bullet.pushPlayerOnHit == true && piece.exists && player.propeler.checkPieceOverlap(bullet) && bullet.timeSinceDeflected <= 0 && piece.isDamaging)
                            {
                                bullet.onHit(piece);
                                piece.onHit(bullet);
                                deflected = true;
                                
                                // A bullet removed by the hit is revived as a deflected
                                // projectile; one that survives the hit is left as it is.
                                if (!bullet.exists)
                                {
                                    // some bullets give after n hits one point if they are deflected (not to destroy with the propeller)
                                    EnemyBullet.counter++;
                                    // When the upgrade is owned, every scoreEachX-th removal
                                    // counted across all bullets scores. With scoreEachX 3, the
                                    // 3rd, 6th and 9th qualify, each giving level.calculateScore
                                    // of 4 × killPoints at a point within 20 pixels of the bullet.
                                    if ((EnemyBullet.counter % (bullet.scoreEachX)) == 0 && player.upgrade_deflecting_bullets_gives_points)
                                    {
                                        level.addScore(level.calculateScore(4f * bullet.killPoints), bullet._x + randomRange(20f, -20f), bullet._y + randomRange(20f, -20f), true, false, false);
                                    }

                                    level.deflectedBullets++;

                                    player.dealtDamageLastFrame += 0.005f * player.MAX_SPECIAL;

                                    player.slowDownTimer = 0.35f;

                                    //set bullet to be visually damaging and damage after
                                    bullet.timeSinceDeflected = 1.0f;
                                    bullet.exists = true;
                                    bullet.deflected = true;
                                    bullet.deflectedVelocity = Point.recycle(player.velocity.x, player.velocity.y);
                                    bullet.startSpeedBeforeDeflection = 800f;
                                    totalBulletsDeflectedInThisRun++;

                                    // The speed is kept, and the heading becomes the angle from
                                    // bullet to player plus 180, sending the bullet straight away
                                    // from the player.
                                    bullet.setVelocity(bullet.totalVelocity(), bullet.angleTowards(player._x, player._y) + 180);

                                    // With the upgrade the bullet grows to scale 1.5, remembering
                                    // its old scale, and damages enemies in the pass below.
                                    if (player.deflectedBulletsDealDamage)
                                    {
                                        bullet.scaleBeforeDeflection = bullet.scaleX;
                                        bullet.scaleY = bullet.scaleX = 1.5f;
                                        bullet.damagesEnemiesAfterDeflected = true;
                                    }
                                }
                                break;
                            }
                        }
                    }
                    //dummies
                    if (!deflected && dummyPlayer != null)
                    {
                        DummyPropeller piece = dummyPlayer.propeller;
                        
                        // A bullet within 90 pixels of the dummy's propeller activates its
                        // overdrive, once per call.
                        if (dummyPlayer.wasAnyBulletNearby == false && piece.distanceTo(bullet._x, bullet._y) < 90)
                        {
                            dummyPlayer.activateOverdrive();
                            dummyPlayer.wasAnyBulletNearby = true;
                        }
                        
                        // The dummy deflects like the player's propeller, but it sends the bullet
                        // away from the dummy, skips bullets already deflected, and gives no score
                        // or statistics.
                        if (bullet.pushPlayerOnHit == true && dummyPlayer.propeller.checkPieceOverlap(bullet) && bullet.timeSinceDeflected <= 0 && piece.isDamaging && !bullet.deflected)
                        {
                            bullet.onHit(piece);
                            piece.onHit(bullet);
                            deflected = true;
                            
                            if (!bullet.exists)
                            {
                                player.slowDownTimer = 0.35f;
                                
                                bullet.timeSinceDeflected = 1.0f;
                                bullet.exists = true;
                                bullet.deflected = true;
                                bullet.deflectedVelocity = Point.recycle(player.velocity.x, player.velocity.y);
                                bullet.startSpeedBeforeDeflection = 800f;
                                bullet.setVelocity(bullet.totalVelocity(), bullet.angleTowards(dummyPlayer._x, dummyPlayer._y) + 180);
                            }
                            break;
                        }
                    }


                    // A shotgun pellet touching a bullet that is not yet deflected is killed and
                    // turns the bullet away from the player. Bullets slower than 80 get speed 560,
                    // others four times their speed, and the result is raised to at least 800: 150
                    // becomes 600 then 800, while 300 becomes 1200.
                    if (bullet.exists && bullet.deflected == false)
                    {
                        for (int j = 0; j < shotgunBullets.members.Count; j++)
                        {
                            ShotgunBullet shotgun = shotgunBullets.members[j];
                            if (shotgun != null && shotgun.exists && shotgun.SATOverlap(bullet))
                            {
                                shotgun.kill();
                                SFX.EnemyBulletDeflectedByShotgunBullet();
                                bullet.deflected = true;
                                bullet.deflectedVelocity = Point.recycle(player.velocity.x, player.velocity.y);
                                bullet.startSpeedBeforeDeflection = 800f;

                                totalBulletsDeflectedInThisRun++;

                                {
                                    if (bullet.totalVelocity() < 80)
                                    {
                                        bullet.setVelocity(560, bullet.angleTowards(player._x, player._y) + 180);
                                    }
                                    else
                                    {
                                        bullet.setVelocity(4 * bullet.totalVelocity(), bullet.angleTowards(player._x, player._y) + 180);
                                    }

                                    if (bullet.totalVelocity() < 800f)
                                    {
                                        bullet.setVelocity(800f, bullet.getDirection());
                                    }

                                    // At weapon level 3 or above, the deflected bullet also grows
                                    // and damages enemies.
                                    if (player.mainWeapon.weaponLevel >= 3)
                                    {
                                        bullet.scaleY = bullet.scaleX = 1.5f;
                                        bullet.damagesEnemiesAfterDeflected = true;
                                    }

                                }

                                break;
                            }
                        }
                    }

                    //causes damage to enemies after deflected here
                    if (bullet.exists && bullet.damagesEnemiesAfterDeflected)
                    {
                        // Deflected bullets that damage enemies hit each qualifying enemy they
                        // touch. Around the two onHit calls the bullet's damage is set to 5 and
                        // deflected is cleared, then both are restored, and the loop stops once
                        // the bullet is gone.
                        for (int j = 0; j < enemies.members.Count; j++)
                        {
                            Enemy enemy = enemies.members[j];
                            if (enemy != null && enemy.exists && enemy.spawned && !enemy.immortal && enemy.onScreen(null, -10))
                            {
                                if (bullet.SATOverlap(enemy))
                                {
                                    if (Const.FILLS_SPECIAL_BY_DAMAGING_WITH_SHOOTING) player.setPauseComboTimer(0.1f, enemy._x, enemy._y);

                                    {
                                        float saveDamage = bullet.damage;
                                        bool saveDeflected = bullet.deflected;
                                        bullet.damage = 5.0f;
                                        bullet.deflected = false;
                                        bullet.onHit(enemy);
                                        enemy.onHit(bullet);
                                        
                                        bullet.deflected = saveDeflected;
                                        bullet.damage = saveDamage;
                                    }

                                    if (!bullet.exists)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    //hit player
                    if (bullet.exists && bullet.timeSinceDeflected <= 0.2f && player.exists && player.isInteractionWithOtherObjectsEnabled())
                    {
                        // With body deflection active and special at 20 percent or more of
                        // MAX_SPECIAL, bullets cannot hurt the player here. Bullets within 32
                        // pixels and at 0.1 or less since deflection bounce back at four times
                        // their speed.
                        if (player.deflectBulletsWithBody && player.special >= 0.2f * player.MAX_SPECIAL)
                        {
                            if (player.distanceTo(bullet._x, bullet._y) < 32 && bullet.timeSinceDeflected <= 0.1f)
                            {
                                bullet.onHit(player);

                                bullet.timeSinceDeflected = 1.0f;
                                bullet.exists = true;
                                bullet.setVelocity(4 * bullet.totalVelocity(), bullet.angleTowards(player._x, player._y) + 180);
                            }
                        }
                        else
                        {
                            // Otherwise an undeflected bullet that overlaps the player's mask
                            // hits, and instant-death mode first drops lives to 1; the bullet is
                            // killed after both onHit calls.
                            if (!bullet.deflected && player.overlapMask.SATOverlap(bullet))
                            {
                                if (player.instantDeathFromBullets)
                                {
                                    player.lives = 1;
                                }

                                player.memorizeHitObjectPosition(bullet);
                                {
                                    if (player.isInteractionWithOtherObjectsEnabled())
                                    {
                                        bullet.onHit(player);
                                    }
                                    player.onHit(bullet);
                                    bullet.kill();
                                }
                            }
                        }
                    }
                }

                //damage allias
                if (bullet.exists && bullet.deflected == false)
                {
                    // Undeflected bullets kill every non-immortal ally they overlap and keep
                    // flying.
                    for (int j = 0; j < allias.Count; j++)
                    {
                        Ally allias = this.allias[j];
                        if (allias != null && allias.exists && allias.immortal == false && bullet.SATOverlap(allias))
                        {
                            allias.kill();
                            allias.exists = false;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// For each existing explosion: it hurts the player when it deals damage and fury mode is off,
    /// and it kills any overlapping ally even when it deals no damage. It hurts enemies that have
    /// spawned, or any enemy when it is an end explosion. It also destroys every overlapping enemy
    /// bullet and, if the level allows, pushes gases away.
    /// </summary>
    protected void checkOverlapBetweenExplosionsAndObjects()
    {
        for (int i = 0; i < explosions.members.Count; i++)
        {
            Explosion explosion = explosions.members[i];
            if (explosion != null && explosion.exists)
            {
                if (explosion.dealsDamage && player.isInteractionWithOtherObjectsEnabled())
                {
                    if (explosion.SATOverlap(player.overlapMask) && !player.propeler.isInFuryMode)
                    {
                        player.memorizeHitObjectPosition(explosion);
                        explosion.onHit(player);
                    }
                }

                for (int j = 0; j < allias.Count; j++)
                {
                    Ally allias = this.allias[j];
                    if (allias != null && allias.exists && explosion.SATOverlap(allias))
                    {
                        allias.kill();
                    }

                }

                for (int e = 0; e < enemies.members.Count; e++)
                {
                    Enemy enemy = enemies.members[e];
                    if (enemy != null && enemy.exists && explosion.dealsDamage)
                    {
                        //also if we shot a turret when its burying
                        if (enemy.spawned || explosion.endExplosion)
                        {
                            // Enemies must be mortal, not immune to explosions, and within
                            // onScreen margin -50.
                            if (!enemy.immortal && !enemy.immortalToExplosion && enemy.onScreen(null, -50))
                            {
                                if (explosion.SATOverlap(enemy))
                                {
                                    //can damage with a shield
                                    enemy.deathType = Tags.EXPLOSION;
                                    explosion.onHit(enemy);
                                }
                            }
                        }
                    }
                }

                for (int j = 0; j < eBullets.members.Count; j++)
                {
                    Bullet bullet = eBullets.members[j];
                    if (bullet != null && bullet.exists && explosion.SATOverlap(bullet))
                    {
                        // With the upgrade and a scoring explosion, each destroyed bullet gives
                        // calculateScore of 4 × killPoints.
                        if (player.upgrade_explosions_give_score_when_they_destroy_bullets && explosion.giveScore)
                        {
                            level.addScore(level.calculateScore(4f * bullet.killPoints), bullet._x + randomRange(20f, -20f), bullet._y + randomRange(20f, -20f), true, false, false);
                        }
                        bullet.kill();
                    }
                }

                for (int j = 0; j < gases.members.Count; j++)
                {
                    FlxSprite gas = gases.members[j];
                    if (gas != null && gas.exists && level.explosionPushAwayGases && explosion.SATOverlap(gas))
                    {
                        // Each frame a gas overlaps, it gets 1200 × timeElapsed of motion away
                        // from the explosion centre.
                        gas.motion_add(1200 * timeElapsed, explosion.angleTowards(gas._x, gas._y));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Resets each count, then counts existing poison soldiers, all soldiers, boss part guns and
    /// non-immortal swimmers. Any count that finds nothing is raised to 1, so 0 and 1 both read as
    /// 1.
    /// </summary>
    private void countEnemies()
    {
        poisonSoldiersCount = 0;
        poisonSwimmerSoldiersCount = 0;
        allSoldiersCount = 0;
        swimmerSoldiersCount = 0;
        enemyboss2PartGunCount = 0;

        for (int i = 0; i < game.poisonSoldiers.members.Count; i++)
        {
            PoisonSoldier p = game.poisonSoldiers.members[i];
            if (p != null && p.exists)
            {
                poisonSoldiersCount++;
            }
        }
        if (poisonSoldiersCount < 1)
        {
            poisonSoldiersCount = 1;
        }

        for (int i = 0; i < game.poisonSoldierSwimmers.members.Count; i++)
        {
            PoisonSoldierSwimmer p = game.poisonSoldierSwimmers.members[i];
            if (p != null && p.exists && !p.immortal)
            {
                poisonSwimmerSoldiersCount++;
            }
        }
        if (poisonSwimmerSoldiersCount < 1)
        {
            poisonSwimmerSoldiersCount = 1;
        }

        for (int i = 0; i < game.allSoldiers.members.Count; i++)
        {
            Enemy p = game.allSoldiers.members[i];
            if (p != null && p.exists)
            {
                allSoldiersCount++;
            }
        }
        if (allSoldiersCount < 1)
        {
            allSoldiersCount = 1;
        }

        for (int i = 0; i < game.soldierSwimmers.members.Count; i++)
        {
            SoldierSwimmer p = game.soldierSwimmers.members[i];
            if (p != null && p.exists && !p.immortal)
            {
                swimmerSoldiersCount++;
            }
        }
        if (swimmerSoldiersCount < 1)
        {
            swimmerSoldiersCount = 1;
        }

        for (int i = 0; i < EnemyBoss2PartGun.group.members.Count; i++)
        {
            Enemy p = EnemyBoss2PartGun.group.members[i];
            if (p != null && p.exists)
            {
                enemyboss2PartGunCount++;
            }
        }
        if (enemyboss2PartGunCount < 1)
        {
            enemyboss2PartGunCount = 1;
        }
    }

    /// <summary>
    /// Pushes overlapping pairs apart, group by group. When a pair's squared distance is below the
    /// squared radius, power = (dist − checkDist) × pushStrength × timeElapsed, which is negative,
    /// so applying it along the a-to-b angle moves a away from b and b the other way. For example,
    /// gases 20 pixels apart at 1/60 second give (400 − 900) × 0.00333 × 0.7 ≈ −1.17 pixels.
    /// </summary>
    private void SeparateEnemies()
    {
        //bullets, push away
        int checkDist = 30 * 30;
        int multi = 1;
        float arrangement = pushStrength * timeElapsed * multi;

        int counter = 0;

        // Only gases with a negative touchedBulletTimer take the push, through movedX and movedY.
        // The inner loop starts at i, so each pair is seen once, and the b != a test skips the
        // self pair.
        counter = gases.members.Count;
        for (int i = 0; i < counter; i++)
        {
            var a = gases.members[i];
            if (a == null || a.exists == false)
            {
                continue;
            }

            for (int j = i; j < counter; j++)
            {
                var b = gases.members[j];

                if ( b != null && b.exists && b != a)
                {
                    float validateSight1 = a.x;
                    float validateSight2 = b.x;
                    float validateSight3 = a.y;
                    float validateSight4 = b.y;
                    float dist = (validateSight2 - validateSight1) * (validateSight2 - validateSight1) + (validateSight4 - validateSight3) * (validateSight4 - validateSight3);
                    if (dist < checkDist)
                    {
                        float direction = UMath.atan2(b.y - a.y, b.x - a.x) * UMath.RAD_TO_DEG;
                        float power = ((dist - checkDist) * (arrangement));
                        float powerDirectionalX = lengthdir_x(power, direction) * 0.7f;
                        float powerDirectionalY = lengthdir_y(power, direction) * 0.7f;

                        if (a.touchedBulletTimer < 0)
                        {
                            a.movedX += powerDirectionalX;
                        }
                        if (a.touchedBulletTimer < 0)
                        {
                            a.movedY += powerDirectionalY;
                        }
                        if (b.touchedBulletTimer < 0)
                        {
                            b.movedX += -powerDirectionalX;
                        }
                        if (b.touchedBulletTimer < 0)
                        {
                            b.movedY += -powerDirectionalY;
                        }
                    }
                }
            }
        }

        //cameraEnemies
        checkDist = 25 * 25;
        // Camera enemies, starships, tesla towers and tutorial targets are moved directly through
        // x and y rather than the moved accumulators, using radii of 25, 34, 34 and 34.
        counter = allCameraEnemies.members.Count;
        for (int i = 0; i < counter; i++)
        {
            var a = allCameraEnemies.members[i];
            if (a == null || a.exists == false)
            {
                continue;
            }

            for (int j = i; j < counter; j++)
            {
                var b = allCameraEnemies.members[j];

                if (b != null && b.exists && b != a)
                {
                    float validateSight1 = a.x;
                    float validateSight2 = b.x;
                    float validateSight3 = a.y;
                    float validateSight4 = b.y;
                    float dist = (validateSight2 - validateSight1) * (validateSight2 - validateSight1) + (validateSight4 - validateSight3) * (validateSight4 - validateSight3);
                    if (dist < checkDist)
                    {
                        float direction = UMath.atan2(b.y - a.y, b.x - a.x) * UMath.RAD_TO_DEG;
                        float power = ((dist - checkDist) * (arrangement));
                        float powerDirectionalX = lengthdir_x(power, direction) * 0.7f;
                        float powerDirectionalY = lengthdir_y(power, direction) * 0.7f;
                        a.x += powerDirectionalX;
                        a.y += powerDirectionalY;

                        b.x += -powerDirectionalX;
                        b.y += -powerDirectionalY;
                    }
                }
            }
        }
        //starships
        checkDist = 34 * 34;
        counter = starships.members.Count;
        for (int i = 0; i < counter; i++)
        {
            var a = starships.members[i];
            if (a == null || a.exists == false)
            {
                continue;
            }

            for (int j = i; j < counter; j++)
            {
                var b = starships.members[j];

                if (b != null && b.exists && b != a)
                {
                    float validateSight1 = a.x;
                    float validateSight2 = b.x;
                    float validateSight3 = a.y;
                    float validateSight4 = b.y;

                    float dist = (validateSight2 - validateSight1) * (validateSight2 - validateSight1) + (validateSight4 - validateSight3) * (validateSight4 - validateSight3);
                    if (dist < checkDist)
                    {
                        float direction = UMath.atan2(b.y - a.y, b.x - a.x) * UMath.RAD_TO_DEG;
                        float power = ((dist - checkDist) * (arrangement));
                        float powerDirectionalX = lengthdir_x(power, direction) * 0.7f;
                        float powerDirectionalY = lengthdir_y(power, direction) * 0.7f;
                        a.x += powerDirectionalX;
                        a.y += powerDirectionalY;

                        b.x += -powerDirectionalX;
                        b.y += -powerDirectionalY;
                    }
                }
            }
        }

        checkDist = 34 * 34;
        counter = teslaTowers.members.Count;
        for (int i = 0; i < counter; i++)
        {
            var a = teslaTowers.members[i];
            if (a == null || a.exists == false)
            {
                continue;
            }

            for (int j = i; j < counter; j++)
            {
                var b = teslaTowers.members[j];

                if (b != null && b.exists && b != a)
                {
                    float validateSight1 = a.x;
                    float validateSight2 = b.x;
                    float validateSight3 = a.y;
                    float validateSight4 = b.y;

                    float dist = (validateSight2 - validateSight1) * (validateSight2 - validateSight1) + (validateSight4 - validateSight3) * (validateSight4 - validateSight3);
                    if (dist < checkDist)
                    {
                        float direction = UMath.atan2(b.y - a.y, b.x - a.x) * UMath.RAD_TO_DEG;
                        float power = ((dist - checkDist) * (arrangement));
                        float powerDirectionalX = lengthdir_x(power, direction) * 0.7f;
                        float powerDirectionalY = lengthdir_y(power, direction) * 0.7f;
                        a.x += powerDirectionalX;
                        a.y += powerDirectionalY;

                        b.x += -powerDirectionalX;
                        b.y += -powerDirectionalY;
                    }
                }
            }
        }

        checkDist = 34 * 34;
        counter = tutorialShootTargets.members.Count;
        for (int i = 0; i < counter; i++)
        {
            var a = tutorialShootTargets.members[i];
            if (a == null || a.exists == false)
            {
                continue;
            }

            for (int j = i; j < counter; j++)
            {
                var b = tutorialShootTargets.members[j];

                if (b != null && b.exists && b != a)
                {
                    float validateSight1 = a.x;
                    float validateSight2 = b.x;
                    float validateSight3 = a.y;
                    float validateSight4 = b.y;

                    float dist = (validateSight2 - validateSight1) * (validateSight2 - validateSight1) + (validateSight4 - validateSight3) * (validateSight4 - validateSight3);
                    if (dist < checkDist)
                    {
                        float direction = UMath.atan2(b.y - a.y, b.x - a.x) * UMath.RAD_TO_DEG;
                        float power = ((dist - checkDist) * (arrangement));
                        float powerDirectionalX = lengthdir_x(power, direction) * 0.7f;
                        float powerDirectionalY = lengthdir_y(power, direction) * 0.7f;
                        a.x += powerDirectionalX;
                        a.y += powerDirectionalY;

                        b.x += -powerDirectionalX;
                        b.y += -powerDirectionalY;
                    }
                }
            }
        }

        // Soldiers use radius 20, and checkDist becomes 26 squared when an alien pair is met. The
        // test uses foundCheckDist and foundArrangement, which are computed once per call from the
        // first eligible pair's collideMulti and collidePushAdd and reused for every later pair.
        checkDist = 20 * 20;
        counter = allSoldiers.members.Count;
        bool foundSoldierLogic = false;
        bool foundSoldierArmoredLogic = false;
        float foundCheckDist = checkDist;
        float foundArrangement = 0;
        for (int i = 0; i < counter; i++)
        {
            
            var a = allSoldiers.members[i];
            if (a == null || a.exists == false)
            {
                continue;
            }

            for (int j = i; j < counter; j++)
            {
                var b = allSoldiers.members[j];

                if (b != null && b.exists && b != a && a.separates && b.separates)
                {
                    //separate NANOSOLDIERS further
                    if (foundSoldierLogic == false && a.isAlien && b.isAlien)
                    {
                        checkDist = 26 * 26;
                        foundSoldierLogic = true;
                    }

                    float validateSight1 = a.x;
                    float validateSight2 = b.x;
                    float validateSight3 = a.y;
                    float validateSight4 = b.y;

                    float dist = (validateSight2 - validateSight1) * (validateSight2 - validateSight1) + (validateSight4 - validateSight3) * (validateSight4 - validateSight3);
                    if (foundSoldierArmoredLogic == false)
                    {
                        foundCheckDist = checkDist * (a.collideMulti + b.collideMulti) * 0.5f;
                        foundSoldierArmoredLogic = true;
                        foundArrangement = arrangement * (0.7f + a.collidePushAdd + b.collidePushAdd);
                    }
                    if (dist < foundCheckDist)
                    {
                        float direction = UMath.atan2(b.y - a.y, b.x - a.x) * UMath.RAD_TO_DEG;
                        float power = ((dist - foundCheckDist) * (foundArrangement));
                        float powerDirectionalX = lengthdir_x(power, direction);
                        float powerDirectionalY = lengthdir_y(power, direction);
                        a.movedX += powerDirectionalX;
                        a.movedY += powerDirectionalY;

                        b.movedX += -powerDirectionalX;
                        b.movedY += -powerDirectionalY;
                    }
                }
            }
        }

        //check for collision only those who have allias, (all others should not collide)
        counter = allias.Count;
        // Allies use radius 18 and take the push through movedX and movedY.
        checkDist = 18 * 18;
        for (int i = 0; i < counter; i++)
        {
            var a = allias[i];
            if (a == null || a.exists == false)
            {
                continue;
            }

            for (int j = i; j < counter; j++)
            {
                var b = allias[j];
                if (b != null && b.exists && b != a)
                {
                    float validateSight1 = a.x;
                    float validateSight2 = b.x;
                    float validateSight3 = a.y;
                    float validateSight4 = b.y;

                    float dist = (validateSight2 - validateSight1) * (validateSight2 - validateSight1) + (validateSight4 - validateSight3) * (validateSight4 - validateSight3);
                    if (dist < checkDist)
                    {
                        float direction = UMath.atan2(b.y - a.y, b.x - a.x) * UMath.RAD_TO_DEG;
                        float power = ((dist - checkDist) * (arrangement));
                        float powerDirectionalX = lengthdir_x(power, direction) * 0.7f;
                        float powerDirectionalY = lengthdir_y(power, direction) * 0.7f;
                        a.movedX += powerDirectionalX;
                        a.movedY += powerDirectionalY;

                        b.movedX += -powerDirectionalX;
                        b.movedY += -powerDirectionalY;
                    }
                }
            }
        }

        // Power-ups that are not being attracted spread out to 80 pixels; this push is multiplied
        // by timeElapsed a second time.
        checkDist = 80 * 80;
        counter = powerUps.members.Count;
        for (int i = 0; i < counter; i++)
        {
            var a = powerUps.members[i];
            if (a == null || a.exists == false || a.attracted == true)
            {
                continue;
            }

            for (int j = i; j < counter; j++)
            {
                var b = powerUps.members[j];
                if (b != null && b.exists && b.attracted == false && b != a)
                {
                    float validateSight1 = a.x;
                    float validateSight2 = b.x;
                    float validateSight3 = a.y;
                    float validateSight4 = b.y;

                    float dist = (validateSight2 - validateSight1) * (validateSight2 - validateSight1) + (validateSight4 - validateSight3) * (validateSight4 - validateSight3);
                    if (dist < checkDist)
                    {
                        float direction = UMath.atan2(b.y - a.y, b.x - a.x) * UMath.RAD_TO_DEG;
                        float power = ((dist - checkDist) * (arrangement));
                        float powerDirectionalX = lengthdir_x(power, direction) * 0.7f * timeElapsed;
                        float powerDirectionalY = lengthdir_y(power, direction) * 0.7f * timeElapsed;
                        a.movedX += powerDirectionalX;
                        a.movedY += powerDirectionalY;

                        b.movedX += -powerDirectionalX;
                        b.movedY += -powerDirectionalY;
                    }
                }
            }
        }

        // When any spawned part of one boss is within 40 pixels of a spawned part of another, the
        // two bosses are pushed apart by 30 × timeElapsed through movedX and movedY. The return
        // ends the whole method after the first such pair, so at most one boss pair moves per
        // call, and the final boss pass is then skipped.
        counter = enemyBoss2List.Count;
        for (int i = 0; i < counter; i++)
        {
            var a = game.enemyBoss2List[i];
            if (a != null && a.exists)
            {
                if (a.partsGroup != null)
                {
                    for (int l = 0, m = a.partsGroup.Count; l < m; l++)
                    {
                        for (int b = 0, c = a.partsGroup[l].Count; b < c; b++)
                        {
                            EnemyBoss2Part p = a.partsGroup[l][b];
                            if (p != null && p.exists && p.spawningFinished)
                            {
                                for (int j = i; j < counter; j++)
                                {
                                    var b2 = game.enemyBoss2List[j];
                                    if ((b2 != a) && b2 != null && b2.exists && b2.partsGroup != null)
                                    {
                                        int count2 = b2.partsGroup.Count;
                                        for (int k = 0; k < count2; k++)
                                        {
                                            for (int n = 0, o = b2.partsGroup[k].Count; n < o; n++)
                                            {
                                                EnemyBoss2Part p2 = b2.partsGroup[k][n];
                                                if (p2 != null && p2.exists && p2.spawningFinished)
                                                {
                                                    float dist1 = p.distanceTo(p2._x, p2._y);
                                                    if (dist1 < 40)
                                                    {
                                                        float direction1 = a.angleTowards(p2.parentBoss._x, p2.parentBoss._y) + 180;
                                                        float power1 = 30 * timeElapsed;
                                                        float powerDirectionalX1 = lengthdir_x(power1, direction1);
                                                        float powerDirectionalY1 = lengthdir_y(power1, direction1);
                                                        a.movedX += powerDirectionalX1;
                                                        a.movedY += powerDirectionalY1;
                                                        p2.parentBoss.movedX += -powerDirectionalX1;
                                                        p2.parentBoss.movedY += -powerDirectionalY1;
                                                        return;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // The same pass for finalEnemyBoss2List, reached only when no EnemyBoss2 pair was pushed.
        counter = finalEnemyBoss2List.Count;
        for (int i = 0; i < counter; i++)
        {
            var a = game.finalEnemyBoss2List[i];
            if (a != null && a.exists)
            {
                if (a.partsGroup != null)
                {
                    for (int l = 0, m = a.partsGroup.Count; l < m; l++)
                    {
                        for (int b = 0, c = a.partsGroup[l].Count; b < c; b++)
                        {
                            FinalEnemyBoss2Part p = a.partsGroup[l][b];
                            if (p != null && p.exists && p.spawningFinished)
                            {
                                for (int j = i; j < counter; j++)
                                {
                                    var b2 = game.finalEnemyBoss2List[j];
                                    if ((b2 != a) && b2 != null && b2.exists && b2.partsGroup != null)
                                    {
                                        int count2 = b2.partsGroup.Count;
                                        for (int k = 0; k < count2; k++)
                                        {
                                            for (int n = 0, o = b2.partsGroup[k].Count; n < o; n++)
                                            {
                                                FinalEnemyBoss2Part p2 = b2.partsGroup[k][n];
                                                if (p2 != null && p2.exists && p2.spawningFinished)
                                                {
                                                    float dist1 = p.distanceTo(p2._x, p2._y);
                                                    if (dist1 < 40)
                                                    {
                                                        float direction1 = a.angleTowards(p2.parentBoss._x, p2.parentBoss._y) + 180;
                                                        float power1 = 30 * timeElapsed;
                                                        float powerDirectionalX1 = lengthdir_x(power1, direction1);
                                                        float powerDirectionalY1 = lengthdir_y(power1, direction1);
                                                        a.movedX += powerDirectionalX1;
                                                        a.movedY += powerDirectionalY1;
                                                        p2.parentBoss.movedX += -powerDirectionalX1;
                                                        p2.parentBoss.movedY += -powerDirectionalY1;
                                                        return;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Creates the seven layers as children of this Game. Flixel draws group members in the order
    /// they were added, so tiles draw first and the HUD last, and HUDLayer stays fixed to the
    /// screen instead of scrolling.
    /// </summary>
    protected void addLayers()
    {
        //MUST STAY THIS ORDER (ARBITRARY)
        tileLayer = addGroup(this);
        backLayer = addGroup(this);
        middleLayer = addGroup(this);
        playerLayer = addGroup(this);
        frontLayer = addGroup(this);
        glassLayer = addGroup(this);
        HUDLayer = addGroup(this);
        HUDLayer.scrollsWithCamera = false;
        HUDLayer.inheritScrollingFromGroup = true;
    }

    /// <summary>
    /// Creates a size-0 group, adds it to the given layer and returns it.
    /// </summary>
    protected FlxGroup addGroup(FlxGroup layer)
    {
        var grp = FlxNew.Create<FlxGroup>();
        grp.Construct(0);
        layer.add(grp);
        return grp;
    }

    protected void cameraFollowPlayer()
    {
    }

    /// <summary>
    /// Destroys the listed groups through destroyFlxBasic, then the group and its children through
    /// base.destroy, and finally clears the shared FlxBasic references and this instance's fields.
    /// Static pools with dontDestroy are left untouched, so the next Construct finds them non-null
    /// and reuses them.
    /// </summary>
    public override void destroy()
    {
        if (autoNukeTargets != null)
        {
            autoNukeTargets.destroy();
        }
        destroyFlxBasic(standardNukeTargets);
        destroyFlxBasic(starShipShields);
        destroyFlxBasic(poisonGases);
        destroyFlxBasic(smallPoisonGases);
        destroyFlxBasic(standardAirplanes);
        destroyFlxBasic(enemyConstructCores);
        destroyFlxBasic(smallAirplanes);
        destroyFlxBasic(basicTanks);
        destroyFlxBasic(poisonTanks);
        destroyFlxBasic(laserTanks);
        destroyFlxBasic(bigTanks);
        destroyFlxBasic(chinooks);
        destroyFlxBasic(zepelins);
        destroyFlxBasic(zepelinsAndChinooks);
        destroyFlxBasic(enemyMines);
        destroyFlxBasic(homingMissileSubmarines);
        destroyFlxBasic(rowMissileSubmarines);
        destroyFlxBasic(laserSubmarines);
        destroyFlxBasic(bigLaserSubmarines);
        destroyFlxBasic(laserSubmarinesRot);
        destroyFlxBasic(laserSubmarinesRot2);
        destroyFlxBasic(MIGs);
        destroyFlxBasic(multiShotTanks);
        destroyFlxBasic(nukeTanks);
        destroyFlxBasic(poisonNukeTanks);
        destroyFlxBasic(saucers);
        destroyFlxBasic(starships);
        destroyFlxBasic(teslaTowers);
        destroyFlxBasic(miniTeslaTowers);
        destroyFlxBasic(missileSubmarineMissiles);
        destroyFlxBasic(zepelinMissiles);
        destroyFlxBasic(nukeMissiles);
        destroyFlxBasic(thunderPlanes);
        destroyFlxBasic(soldiers);
        destroyFlxBasic(starshipSoldiers);
        destroyFlxBasic(suicideSoldiers);
        destroyFlxBasic(soldierSwimmers);
        destroyFlxBasic(soldierStarshipSwimmers);
        destroyFlxBasic(soldierSuicideSwimmers);
        destroyFlxBasic(poisonSoldierSwimmers);
        destroyFlxBasic(poisonSoldiers);
        destroyFlxBasic(boss2Layer);
        destroyFlxBasic(boss3Layer);
        destroyFlxBasic(boss1Layer);
        destroyFlxBasic(dronBullets);
        destroyFlxBasic(nukeTruckArea);

        base.destroy();

        // Clearing FlxBasic._level means the next Construct depends on its level chain to set it
        // again.
        nukeTruckArea = null;
        FlxBasic._explosions = null;
        FlxBasic._effects = null;
        FlxBasic._eBullets = null;
        FlxBasic._enemies = null;
        FlxBasic._level = null;
        edges = null;
        endScreen = null;
        introMSG = null;
        missionTitleText = null;
        missionDescText = null;
        menu = null;
        nukeTargets = null;
        autoNukeTargets = null;
        standardNukeTargets = null;
        starShipShields = null;
        poisonGases = null;
        smallPoisonGases = null;
        standardAirplanes = null;
        smallAirplanes = null;
        basicTanks = null;
        poisonTanks = null;
        laserTanks = null;
        bigTanks = null;
        chinooks = null;
        zepelins = null;
        zepelinsAndChinooks = null;
        enemyMines = null;
        homingMissileSubmarines = null;
        rowMissileSubmarines = null;
        laserSubmarines = null;
        laserSubmarinesRot = null;
        laserSubmarinesRot2 = null;
        MIGs = null;
        multiShotTanks = null;
        nukeTanks = null;
        poisonNukeTanks = null;
        saucers = null;
        starships = null;
        teslaTowers = null;
        miniTeslaTowers = null;
        missileSubmarineMissiles = null;
        zepelinMissiles = null;
        nukeMissiles = null;
        thunderPlanes = null;
        soldiers = null;
        starshipSoldiers = null;
        suicideSoldiers = null;
        soldierSwimmers = null;
        soldierStarshipSwimmers = null;
        soldierSuicideSwimmers = null;
        poisonSoldierSwimmers = null;
        poisonSoldiers = null;
        boss2Layer = null;
        boss1Layer = null;
        boss3Layer = null;

    }
}
