/*
 * Maps game and menu events to sound playback. String fields hold the keys passed to SoundManager,
 * and lists group keys that belong to the same event. Each static method plays one or more keys
 * for its event, some by passing a list to PH.choose or by drawing from a Chance<string>. Two
 * pieces of static state are shared across calls: a list of nuke-truck ticking sources that later
 * ticks fade and prune, and a timer that update lowers and SoldierEnemyDies reads to space out its
 * sound. update must run each frame for that spacing to expire, and reset drops the tracked
 * ticking sources.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A static-only holder with no instance members. Every field is a mutable public or protected
/// static, so any code can reassign a key at run time. The lists below keep the string they
/// captured when the type was initialized, so reassigning a key field later does not change what a
/// list plays.
/// </summary>
public class SFX
{	
	/// <summary>
	/// Each value is the exact key that SoundManager.playSound receives. Changing a string changes
	/// which sound is requested, while renaming the field only affects callers.
	/// </summary>
	public static string SndHeartBreak = "sndheartbreak";

	public static string SndMissionUnlocked = "quest_unlocked";
	
	public static string SndType = "sndType";

	public static string SndPowerUpSpawned = "chest open";
	
	public static string SndBoss2PartKilled = "boss2hit";
	
	public static string SndBossSpawnAlarm1 = "bossspawnalarm";
	
	public static string SndBossSpawnPart1 = "bossspawnpart";

	/// <summary>
	/// The three SndSwineBulletHit keys hold the same strings as SndBulletHit1 to 3 further down,
	/// so both sets request the same sounds.
	/// </summary>
	public static string SndSwineBulletHit1 = "sndBulletHit1";

	public static string SndSwineBulletHit2 = "sndBulletHit2";
	
	public static string SndSwineBulletHit3 = "sndBulletHit3";

	/// <summary>
	/// The twelve progress keys are numbered by suffix, and progressSounds lists them in that order
	/// so an index selects the n-th note.
	/// </summary>
	public static string SndProgressNotify1 = "progressNotify1";
	
	public static string SndProgressNotify2 = "progressNotify2";
	
	public static string SndProgressNotify3 = "progressNotify3";
	
	public static string SndProgressNotify4 = "progressNotify4";
	
	public static string SndProgressNotify5 = "progressNotify5";	
	
	public static string SndProgressNotify6 = "progressNotify6";

	public static string SndProgressNotify7 = "progressNotify7";
	
	public static string SndProgressNotify8 = "progressNotify8";
	
	public static string SndProgressNotify9 = "progressNotify9";
	
	public static string SndProgressNotify10 = "progressNotify10";
	
	public static string SndProgressNotify11 = "progressNotify11";
	
	public static string SndProgressNotify12 = "progressNotify12";

	public static string SndVoiceBonusSpecial = "sndVoiceBonusSpecial";
	
	public static string SndVoiceBonusScore = "sndVoiceBonusScore";
	
	public static string SndVoiceDron = "sndWeaponDron";
	
	public static string SndVoiceMissionComplete = "sndVoiceMissionComplete";
	
	public static string SndNormalBullet1 = "sndNormalBullet1";

	public static string SndShotgunShot1 = "sndShotgunShot1";

	public static string SndShotgunShot2 = "sndShotgunShot2";

	public static string SndShotgunShot3 = "sndShotgunShot3";

	public static string SndShotgunShot4 = "sndShotgunShot4";
	
	public static string SndPlayerLaserShot = "playerLaserShot";

	public static string SndPlayerMissile = "sndPlayerMissile2";

	public static string SndPlayerMissileHit = "playerMissileHit";

	public static string SndBulletHit1 = "sndBulletHit1";

	public static string SndBulletHit2 = "sndBulletHit2";

	public static string SndBulletHit3 = "sndBulletHit3";

	public static string SndPlayerLaserHit = "playerLaserHit";
	
	public static string SndSuperPlayerLaserHit = "playerSuperLaserHit";
	
	public static string SndPlayerLaserGunShot = "laser_shot";
	
	public static string SndDialog = "sndDialog";
	
	public static string SndMineSet = "punch15";
	
	public static string SndStarGained = "sndStarGained";
	
	public static string SndHealthpack = "healthpack";
	
	public static string SndNoAmmo = "no_ammo";
	
	public static string SndWeaponMinigunPick = "sndWeaponMinigun";
	
	public static string SndWeaponLasergunPick = "sndWeaponLaser";
	
	public static string SndWeaponMissilesPick = "sndWeaponMissiles";
	
	public static string SndWeaponShotgunPick = "sndWeaponShotgun";
	
	public static string SndWeaponMinesPick = "sndWeaponMine";
	
	public static string SndWeaponSpreadPick = "sndWeaponSpread";
	
	public static string SndWeaponSuperPick = "sndWeaponSuper";
	
	//nuke
	public static string SndPickUpMinigun = "sndPickUpMinigun";
	
	//overdrive
	public static string SndPickUpOverdrive = "sndPickUpOverdrive";
	
	//spread minigun
	public static string SndPickUpSpread = "sndPickUpSpread";
	
	//shotgun
	public static string SndPickUpShotgun = "sndPickUpShotgun";
	
	//missiles
	public static string SndPickUpMissiles = "sndPickUpMissiles";
	
	//laser
	public static string SndPickUpLaser = "sndPickUpLaser";
	
	public static string SndBasicTankShot = "BASIC_TANK_SHOOT_4";

	public static string SndLaserTankShoot1 = "sndLaserTankShoot1";
	
	public static string SndLaserTankShoot2 = "sndLaserTankShoot2";
	
	public static string SndLaserTankShoot3 = "sndLaserTankShoot3";
	
	public static string SndLaserTankShoot4 = "sndLaserTankShoot4";
	
	public static string SndMissileSubmarineShot = "sndMissileSubmarineShot";
	
	public static string SndComboWarning = "combo_warning";
	
	public static string SndMaxCombo = "sndMaxCombo";
	
	//MS EXPLOSIONS
	public static string SndExplosion1 = "MS_EXPLOSION_1";	
	
	/// <summary>
	/// SndTest1 is the key played by KeyDestroyedMissionLock, NukeExplosion and
	/// MultipleExplosionsWhileNukeIsGrowing.
	/// </summary>
	public static string SndTest1 = "Test1";

	public static string SndTest2 = "Test2";
	
	public static string SndPropellerSlice1 = "sndPropellerSlice1";
	
	public static string SndPropellerSlice2 = "sndPropellerSlice2";
	
	public static string SndPropellerSlice3 = "sndPropellerSlice3";
	
	public static string SndPropellerSlice4 = "sndPropellerSlice4";
	
	public static string SndPropellerSlice5 = "sndPropellerSlice5";
	
	public static string SndNukeExplosion = "NUKE_EXPLOSION_4";
	
	public static string SndPlayerNukeExplosion = "NUKE_EXPLOSION_6";
	
	public static string SndSoldiersShooting = "sndSoldiersShooting";
	
	public static string SndMusic1 = "TeltaVan_1_Master";
	
	public static string SndMusic2 = "TeltaVan_2_Master";
	
	public static string SndMusic3 = "TeltaVan_3_Master";
	
	public static string SndMenu = "TeltaVan_Menu";
	
	public static string SndHellPropelers = "propelers";
	
	public static string SndPropelerHit = "sndPropelerHit";
	
	public static string SndSpecialAttack = "SPECIAL_ATTACK_RELEASE_1";

	public static string SndLaserSubmarineCharge = "sndLaserSubCharge";
	
	public static string SndLaserSubmarineShot = "sndLaserSubShot";
	
	public static string SndLaserSubmammaCharge = "sndLaserSubMammaCharge";
	
	public static string SndLaserSubmammaShot = "sndLaserSubMammaShot";
	
	public static string SndLightningGun = "sndLightGun";
	
	public static string SndButtonFall = "sndButtonFall";
	
	public static string SndButton = "sndButton1";
	
	public static string SndSoldierDeath = "soldierDeath5";
	
	public static string SndGateClose = "sndGateClose";

	public static string SndRicochet = "sndRicochet";

	public static string SndSpawnCloud = "sndSpawnCloud";

	public static string SndGasHit = "sndGasHit";

	public static string SndPropelerWhoosh = "propeler_whoosh";

	public static string SndNukeTankCharge = "sndNukeTankCharge";

	public static string SndTaskStarting = "sndTaskStarting";
	
	public static string SndAchievementUnlocked = "sndAchievementUnlocked";
	
	public static string SndTrophyReached = "sndTrophyReached";
	
	public static string SndAwardProgressBarCharging = "sndAwardProgressBarCharging";
	
	public static string SndAwardProgressBarFinished = "sndAwardProgressBarFinished";
	
	public static string SndAwardBoxAppears = "sndAwardBoxAppears";
	
	public static string SndAwardBoxFlying = "sndAwardBoxFlying";
	
	public static string SndAwardBoxReached = "sndAwardBoxReached";
	
	public static string SndAwardBoxClaimClick = "sndAwardBoxClaimClick";

	public static string SndWeaponPick = "sndWeaponPick";
	
	public static string SndAmmoPick = "sndAmmoPick";

	public static string SndAllyPick = "sndAllyPick";
	
	public static string SndBuy = "BUY_UPGRADE_1";
	
	public static string SndNukeCharge = "sndNukeCharge";

	public static string SndHelicopterReady = "sndHelicopterReady";
	
	public static string SndPlayerHit = "Player_hit_002";
	
	public static string SndPlayerDying = "player_dying";

	public static string SndShieldActive = "laugh_001";
	
	public static string SndSpecialNearFull = "SpecialNearFull_001";
	
	public static string SndNextWave = "NextWave_002";
	
	public static string SndHeartBeat1 = "sndHeartBeat1";

	public static string SndHeartBeat2 = "sndHeartBeat2";
	
	public static string SndHeartBeat3 = "sndHeartBeat3";
	
	public static string SndBodyImpact1 = "sndSoldierHit1";
	
	public static string SndBodyImpact2 = "sndSoldierHit2";
	
	public static string SndBodyImpact3 = "sndSoldierHit3";

	public static string SndBodyImpact4 = "sndSoldierHit4";
	
	public static string SndBodyImpact5 = "sndSoldierHit5";
	
	public static string SndBodyImpact6 = "sndSoldierHit6";
	
	public static string SndBodyImpact7 = "sndSoldierHit7";
	
	public static string SndBodyImpact8 = "sndSoldierHit8";
	
	public static string SndBodyImpact9 = "sndSoldierHit9";
	
	public static string SndLevelSelected1 = "sndLevelSelected1";
	
	public static string SndLevelSelected2 = "sndLevelSelected2";
	
	public static string SndMenuObjectives = "sndMenuObjectives";
	
	public static string SndMenuTransition = "sndMenuTransition";

	public static string SndAwardOpened = "award_opened";
	
	public static string SndOpeningAward = "sndPowerUpRandom";
	
	public static string SndMoneyAdd = "money_add";

	public static string SndNoticeSFX = "noticed_sfx";

	public static string SndKinderEggShake = "kinderEggShake";
	
	/// <summary>
	/// SndEngineFury and SndPropelerRage share one key, so both request the same sound.
	/// </summary>
	public static string SndEngineFury = "spinning_top";
	
	public static string SndPropelerRage = "spinning_top";

	public static string SndNewHighscore = "sndNewHighscore";

	public static string SndHover1 = "hover1";

	public static string SndHoverLocked = "hover5";

	public static string SndKeyDestroyed = "sndKeyDestroyed";

	public static string SndProgressionIcons = "sndProgressionIcons";

	public static string SndTypingFinished = "sndTypingFinished";
	
	public static string SndGoalCheckmark = "sndGoalCheckmark";
	
	public static string SndTaskWindowMoving = "sndTaskWindowMoving";
	
	public static string SndTaskWindowReached = "sndTaskWindowReached";
	
	public static string SndEmptyIcons = "sndEmptyIcons";
	
	public static string SndArrowMoving = "sndArrowMoving";
	
	public static string SndSlideBar = "sndSlideBar";
	
	public static string SndCardsGroup = "sndCardsGroup";
	
	public static string SndAwardBox = "sndAwardBox";
	
	public static string SndAwardBoxClaim = "sndAwardBoxClaim";

	/// <summary>
	/// SndAwardCardFlying holds the same string as SndAwardBoxFlying.
	/// </summary>
	public static string SndAwardCardFlying = "sndAwardBoxFlying";

	public static string SndFinishedProgressTowardsMissionGoal = "sndFinishedProgressTowardsMissionGoal";
	
	public static string SndMigEntered = "sndMigEntered";
	
	public static string SndAirplaneEntered = "sndAirplaneEntered";

	public static string SndEnemySpawnArena = "sndEnemySpawnArena";

	public static string SndEnemySpawnWater = "sndEnemySpawnWater";
	
	public static string SndEnemySpawnTower = "sndEnemySpawnTower";
	
	public static string SndEnemySpawnFire = "sndEnemySpawnFire";
	
	public static string SndFireGasDamage = "sndFireGasDamage";
	
	public static string SndFireGasPushed = "sndFireGasPushed";
	
	public static string SndFireGasExplode = "sndFireGasExplode";

	public static string SndFireGasSpawn = "sndFireGasSpawn";

	public static string SndPlayerResurrect = "sndPlayerResurrect";
	
	public static string SndAlienRespawningParts = "sndAlienRespawningParts";

	public static string SndAlienPartSliced1 = "sndAlienPartSliced1";
	
	public static string SndAlienPartSliced2 = "sndAlienPartSliced2";
	
	public static string SndAlienPartSliced3 = "sndAlienPartSliced3";

	public static string SndAlienHeartSliced = "sndAlienHeartSliced";

	public static string SndAlienPartDestroyed = "sndAlienPartDestroyed";

	public static string SndAlienPartExplodes = "sndAlienPartExplodes";

	public static string SndAlienPartSpawnsGas = "sndAlienPartSpawnsGas";
	
	public static string SndAlienShieldDestroysBullet1 = "sndAlienShieldDestroysBullet1";
	
	public static string SndAlienShieldDestroysBullet2 = "sndAlienShieldDestroysBullet2";
	
	public static string SndAlienShieldDestroysBullet3 = "sndAlienShieldDestroysBullet3";
	
	public static string SndAlienKilled = "sndAlienKilled";
	
	/// <summary>
	/// Holds ticking sources started by NukeTruckChargingTickingBeforeExplosion that are still
	/// being faded, with the newest last. An entry leaves the list when it has faded low or has
	/// stopped playing, and reset replaces the whole list.
	/// </summary>
	private static List<AudioSource> lastNukeTruckChargingTickingBeforeExplosionSounds = new List<AudioSource>();
	
	/// <summary>
	/// Scratch list that collects the sources to drop during one NukeTruck call. Removal happens
	/// after the loop because removing from a List while a foreach enumerates it throws
	/// InvalidOperationException. The list is replaced with a fresh one after each use and by
	/// reset.
	/// </summary>
	private static List<AudioSource> garbage = new List<AudioSource>();

	/// <summary>
	/// Index 0 to 11 maps to progressNotify1 to 12; a counter or index outside 0..11 throws
	/// ArgumentOutOfRangeException from the List indexer. Static initializers run in textual order,
	/// so this list must stay below the fields it reads, or it would capture nulls.
	/// </summary>
	public static List<string> progressSounds = new List<string>{
		SndProgressNotify1,
		SndProgressNotify2,
		SndProgressNotify3,
		SndProgressNotify4,
		SndProgressNotify5,
		SndProgressNotify6,
		SndProgressNotify7,
		SndProgressNotify8,
		SndProgressNotify9,
		SndProgressNotify10,
		SndProgressNotify11,
		SndProgressNotify12

	};
	
	/// <summary>
	/// Holds a single key. ExplosionBulletTank and PlayerMissileExplosionsOnHit read element [0]
	/// directly, so this list must keep at least one entry.
	/// </summary>
	public static List<string> explosionSounds = new List<string>{
		SndExplosion1
	};
	
	/// <summary>
	/// minigunBulletHitSounds, shotgunBulletHitSounds and propellerHitSounds hold the same three
	/// keys. They are separate List objects, so adding a key to one leaves the others unchanged.
	/// </summary>
	public static List<string> minigunBulletHitSounds = new List<string>{
		SndBulletHit1,SndBulletHit2,SndBulletHit3
	};
	
	public static List<string> shotgunBulletHitSounds = new List<string>{
		SndBulletHit1,SndBulletHit2,SndBulletHit3
	};
	
	/// <summary>
	/// Holds the first four propeller slice keys, used by PlayerPropellerHitSoldiers.
	/// </summary>
	public static List<string> propellerHittingSoldiersSounds = new List<string>{
		SndPropellerSlice1, SndPropellerSlice2, SndPropellerSlice3, SndPropellerSlice4
	};

	public static List<string> propellerHitSounds = new List<string>{
		SndBulletHit1, SndBulletHit2, SndBulletHit3
	};
	
	public static List<string> alienSlicedSounds = new List<string>{
		SndAlienPartSliced1,
		SndAlienPartSliced2,
		SndAlienPartSliced3
	};
	
	public static List<string> alienShieldSounds = new List<string>{
		SndAlienShieldDestroysBullet1,
		SndAlienShieldDestroysBullet2,
		SndAlienShieldDestroysBullet3
	};
	
	/// <summary>
	/// All eight per-level bullet lists hold only SndNormalBullet1, so every bullet level currently
	/// plays the same key. Adding keys to one list changes the sound for that level only.
	/// </summary>
	protected static List<string> weakLevelBulletSounds = new List<string>{
		SndNormalBullet1
	};
	
	protected static List<string> lv1LevelBulletSounds = new List<string>{
		SndNormalBullet1
	};
	
	protected static List<string> lv2LevelBulletSounds = new List<string>{
		SndNormalBullet1
	};
	
	protected static List<string> lastLevelBulletSounds = new List<string>{
		SndNormalBullet1
	};

	public static List<string> shotgunShotSounds = new List<string>{
		SndShotgunShot1,
		SndShotgunShot2,
		SndShotgunShot3,
		SndShotgunShot4
	};

	protected static List<string> laserTankSounds = new List<string>{
		SndLaserTankShoot1,
		SndLaserTankShoot2,
		SndLaserTankShoot3,
		SndLaserTankShoot4
	};

	protected static List<string> superweakLevelBulletSounds = new List<string>{
		SndNormalBullet1
	};
	
	protected static List<string> superlv1LevelBulletSounds = new List<string>{
		SndNormalBullet1
	};
	
	protected static List<string> superlv2LevelBulletSounds = new List<string>{
		SndNormalBullet1
	};
	
	public static List<string> superlastLevelBulletSounds = new List<string>{
		SndNormalBullet1
	};

	/// <summary>
	/// PlayerMinigunShootingLoop indexes this list by bulletSoundLevel: 0 is weak, 1 is lv1, 2 is
	/// lv2, 3 is last, and 4 to 7 are the super lists in the same order. Valid levels are 0..7.
	/// Like progressSounds, this list must sit below the lists it references, since an initializer
	/// that ran first would store null entries.
	/// </summary>
	protected static List<List<string>> soundBulletArrays = new List<List<string>>() {
		weakLevelBulletSounds,
		lv1LevelBulletSounds,
		lv2LevelBulletSounds,
		lastLevelBulletSounds,
		superweakLevelBulletSounds,
		superlv1LevelBulletSounds,
		superlv2LevelBulletSounds,
		superlastLevelBulletSounds
	};

	/// <summary>
	/// Wraps nine body-impact keys in a Chance&lt;string&gt;. AllyKilled and SoldierEnemyDies both
	/// draw from it with getRndElement.
	/// </summary>
	protected static Chance<string> gruntSounds = new Chance<string>(new List<string>{
		SndBodyImpact1,
		SndBodyImpact2,
		SndBodyImpact3,
		SndBodyImpact4,
		SndBodyImpact5,
		SndBodyImpact6,
		SndBodyImpact7,
		SndBodyImpact8,
		SndBodyImpact9
    });

	/// <summary>
	/// HoverSounds and HoverLockedSounds wrap one key each. ButtonHovers and ButtonHoversCheckbox
	/// share HoverSounds.
	/// </summary>
	public static Chance<string> HoverSounds = new Chance<string>(new List<string> {
		SndHover1
	});
	
	public static Chance<string> HoverLockedSounds = new Chance<string>(new List<string> {
		SndHoverLocked
	});

	/// <summary>
	/// Throttle timer for SoldierEnemyDies, in the same units as FlxG.unscaledElapsed. update
	/// subtracts from it, and SoldierEnemyDies plays only while it is below zero, then sets it to
	/// 0.1. Because it starts at 0, no soldier death sound plays until update has run at least once
	/// with a positive elapsed value.
	/// </summary>
	private static float sinceSoldierEnemyDiesPlayedTimer = 0f;
	
    /// <summary>
    /// A string-keyed map that starts empty when the type is initialized.
    /// </summary>
    public static Dictionary<string, Point> badgesPoints = new Dictionary<string, Point>();

    public static void EnemyBulletDeflectedByShotgunBullet()
	{
	}
	
	/// <summary>
	/// Each PowerUpCollected method plays one pick-up key at volume 1 through the seven-argument
	/// playSound form. The nuke variant plays SndPickUpMinigun.
	/// </summary>
	public static void PowerUpCollectedNuke()
	{
		SoundManager.playSound(SndPickUpMinigun, 1f, 0f, false, false, false, false);
	}

	public static void PowerUpCollectedOverdrive()
	{
		SoundManager.playSound(SndPickUpOverdrive, 1f, 0f, false, false, false, false);
	}

	public static void PowerUpCollectedSpreadMinigun()
	{
		SoundManager.playSound(SndPickUpSpread, 1f, 0f, false, false, false, false);
	}

	public static void PowerUpCollectedShotgun()
	{
		SoundManager.playSound(SndPickUpShotgun, 1f, 0f, false, false, false, false);
	}

	public static void PowerUpCollectedHomingMissiles()
	{
		SoundManager.playSound(SndPickUpMissiles, 1f, 0f, false, false, false, false);
	}

	public static void PowerUpCollectedLaser()
	{
		SoundManager.playSound(SndPickUpLaser, 1f, 0f, false, false, false, false);
	}

	public static void MAXComboReached()
	{
		SoundManager.playSound(SndMaxCombo, 1f, 0f, false, false, false, false);
	}


	/// <summary>
	/// Plays SndKeyDestroyed while the key is still flying; KeyDestroyedMissionLock, which handles
	/// the destruction itself, plays SndTest1 instead.
	/// </summary>
	public static void KeyFlyingTowardsMissionLock()
	{		
		SoundManager.playSound(SndKeyDestroyed, 1f, 0f, false, false, false, false);
	}

	public static void KeyDestroyedMissionLock()
	{
		SoundManager.playSound(SndTest1, 1f, 0f, false, false, false, false);
	}

	public static void MissionLockPartsFlyingDownOrDisappearing()
	{
		
	}

	/// <summary>
	/// Returns the AudioSource from playSound so the caller can adjust or stop the opening sound.
	/// Callers should allow for null, as NukeTruckChargingTickingBeforeExplosion does.
	/// </summary>
	public static AudioSource AwardNewUpgradeOpening(float shakingTimer)
	{
		AudioSource a2 = SoundManager.playSound(SndOpeningAward, 1f, 0f, false, false, false, false);
		return a2;
	}

	/// <summary>
	/// counter selects a rising note from progressSounds, so 0 gives progressNotify1 and 11 gives
	/// progressNotify12. The note plays at 0.9 with the button-fall sound layered on top in the
	/// same call.
	/// </summary>
	public static void OnAwardShown(int counter)
	{
		string id = progressSounds[counter];
		SoundManager.playSound(id, 0.9f, 0f, false, false, false, false);
		SoundManager.playSound(SndButtonFall, 1f, 0f, false, false, false, false);
	}

	public static void OnButtonFall()
	{
		SoundManager.playSound(SndButtonFall, 1f, 0f, false, false, false, false);
	}

	public static void HelicopterReadyRoboticSounds()
	{
		SoundManager.playSound(SndHelicopterReady, 1f, 0f, false, false, false, false);
	}

	public static void ProgressionIconsFallingDown()
	{
		SoundManager.playSound(SndProgressionIcons, 1f, 0f, false, false, false, false);
	}

	/// <summary>
	/// Typing-finished and checkmark moments use two separate keys, so the checkmark can be tuned
	/// independently of the end of typing.
	/// </summary>
	public static void DialogueTypingFinished()
	{
		SoundManager.playSound(SndTypingFinished, 1f, 0f, false, false, false, false);
	}

	public static void GoalTextGreenCheckmarkAppearedAfterTypingFinished()
	{
		SoundManager.playSound(SndGoalCheckmark, 1f, 0f, false, false, false, false);
	}

	public static void TaskWindowScalingMovingTowardsRightSide()
	{

	}

	public static void TaskWindowReachedRightSide()
	{
		SoundManager.playSound(SndTaskWindowReached, 1f, 0f, false, false, false, false);
	}

	public static void EmptyProgressionIconsAppearing()
	{
		SoundManager.playSound(SndEmptyIcons, 1f, 0f, false, false, false, false);
	}

	public static void ArrowMovingTowardsNextTask()
	{
		SoundManager.playSound(SndArrowMoving, 1f, 0f, false, false, false, false);
	}

	public static void SlideBarChangingValue()
	{
		SoundManager.playSound(SndSlideBar, 1f, 0f, false, false, false, false);
	}

	public static void MIGEnteredScreen()
	{
		SoundManager.playSound(SndMigEntered, 1f, 0f, false, false, false, false);
	}

	public static void AirplaneEnteredScreenAfterSpawned()
	{
		SoundManager.playSound(SndAirplaneEntered, 1f, 0f, false, false, false, false);
	}

	public static void EnemySpawnedDirectlyInsideOfArena()
	{
		SoundManager.playSound(SndEnemySpawnArena, 1f, 0f, false, false, false, false);
	}

	public static void EnemySpawnedOnWater()
	{
		SoundManager.playSound(SndEnemySpawnWater, 1f, 0f, false, false, false, false);
	}

	public static void SignalTowerSpawnedInArena()
	{
		SoundManager.playSound(SndEnemySpawnTower, 1f, 0f, false, false, false, false);
	}

	public static void FireContainerSpawnedInArena()
	{
		SoundManager.playSound(SndEnemySpawnFire, 1f, 0f, false, false, false, false);
	}

	/// <summary>
	/// The four fire gas methods below map one-to-one onto the four SndFireGas keys at volume 1.
	/// </summary>
	public static void FireGasDealingDamageToEnemiesOnTouch()
	{
		SoundManager.playSound(SndFireGasDamage, 1f, 0f, false, false, false, false);
	}

	public static void FireGasPushedWithPropellers()
	{
		SoundManager.playSound(SndFireGasPushed, 1f, 0f, false, false, false, false);
	}

	public static void FireGasContainerExplodingIntoFire()
	{
		SoundManager.playSound(SndFireGasExplode, 1f, 0f, false, false, false, false);
	}

	public static void GasSpawnedByAirDrop()
	{
		SoundManager.playSound(SndFireGasSpawn, 1f, 0f, false, false, false, false);
	}

	public static void PlayerResurrected()
	{
		SoundManager.playSound(SndPlayerResurrect, 1f, 0f, false, false, false, false);
	}

	public static void AlienRespawnedPart()
	{
		SoundManager.playSound(SndAlienRespawningParts, 1f, 0f, false, false, false, false);
	}
	
	/// <summary>
	/// Passes the three-key alienSlicedSounds list to PH.choose and plays the key it returns.
	/// AlienShieldPartDestroyingBulletsOnTouch follows the same pattern with alienShieldSounds.
	/// </summary>
	public static void AlienPartDestroyed()
	{
		SoundManager.playSound(PH.choose<string>(alienSlicedSounds), 1f, 0f, false, false, false, false);
	}
	
	public static void AlienHeartDestroyed()
	{
		SoundManager.playSound(SndAlienKilled, 1f, 0f, false, false, false, false);
	}

	public static void AliensHeartReceivingDamageFromSlicingPropellers()
	{
		SoundManager.playSound(SndAlienHeartSliced, 1f, 0f, false, false, false, false);
	}

	public static void AlienPartExplodesIntoBulletsWhenDestroyed()
	{
		SoundManager.playSound(SndAlienPartExplodes, 1f, 0f, false, false, false, false);
	}

	public static void AlienPartReleasesGasWhenDestroyed()
	{
		SoundManager.playSound(SndAlienPartSpawnsGas, 1f, 0f, false, false, false, false);
	}

	public static void AlienShieldPartDestroyingBulletsOnTouch()
	{
		SoundManager.playSound(PH.choose<string>(alienShieldSounds), 1f, 0f, false, false, false, false);
	}

	/// <summary>
	/// Each of the award sequence methods below plays one key, and nothing in this class enforces
	/// the order in which they are called.
	/// </summary>
	public static void TrophyReachedAwardProgressBarAndFalledIntoIt()
	{
		SoundManager.playSound(SndTrophyReached, 1f, 0f, false, false, false, false);
	}

	public static void AwardProgressBarChargingUp()
	{
		SoundManager.playSound(SndAwardProgressBarCharging, 1f, 0f, false, false, false, false);
	}

	public static void AwardProgressBarFinishedCharging()
	{
		SoundManager.playSound(SndAwardProgressBarFinished, 1f, 0f, false, false, false, false);
	}
	
	public static void SmallAwardBoxAppearsOnTheProgressBar()
	{
		SoundManager.playSound(SndAwardBoxAppears, 1f, 0f, false, false, false, false);
	}
	

	public static void AwardBoxFlyingToCenterOfScreen()
	{
		SoundManager.playSound(SndAwardBoxFlying, 1f, 0f, false, false, false, false);
	}

	public static void AwardBoxReachedCenterOfScreen()
	{
		SoundManager.playSound(SndAwardBoxReached, 1f, 0f, false, false, false, false);
	}

	public static void AwardBoxClaimButtonAppears()
	{
		SoundManager.playSound(SndAwardBoxClaim, 1f, 0f, false, false, false, false);
	}

	public static void AwardBoxClaimButtonClicked()
	{
		SoundManager.playSound(SndAwardBoxClaimClick, 1f, 0f, false, false, false, false);
	}

	/// <summary>
	/// AllyCollected and AllyAutomaticallyCollectedAtEndOfLevel play the same key.
	/// </summary>
	public static void AllyCollected()
	{
		SoundManager.playSound(SndAllyPick, 1f, 0f, false, false, false, false);
	}

	/// <summary>
	/// Draws from gruntSounds like SoldierEnemyDies, but without the 0.1 throttle, so every call
	/// plays a sound.
	/// </summary>
	public static void AllyKilled()
	{
		SoundManager.playSound(gruntSounds.getRndElement(), 1f, 0f, false, false, false, false);
	}

	public static void AllyAutomaticallyCollectedAtEndOfLevel()
	{
		SoundManager.playSound(SndAllyPick, 1f, 0f, false, false, false, false);
	}

	/// <summary>
	/// From here on the shorter four-argument playSound form is used. PoisonGasDeflected and
	/// ShieldGasDeflected share the propeller whoosh key.
	/// </summary>
	public static void PoisonGasDeflected()
	{
		SoundManager.playSound(SndPropelerWhoosh, 1f, 0f, false);
	}
	
	public static void ShieldGasDeflected()
	{
		SoundManager.playSound(SndPropelerWhoosh, 1f, 0f, false);
	}

	public static void GasHitByBullet()
	{
		SoundManager.playSound(SndGasHit, 1f, 0f, false);
	}

	public static void SpawnGas()
	{
		SoundManager.playSound(SndSpawnCloud, 1f, 0f, false);
	}
	
	public static void PlayerShotgunBulletHit()
	{
		SoundManager.playSound(PH.choose<string>(shotgunBulletHitSounds), 1f, 0f, false);
	}
	
	/// <summary>
	/// Passes the four shotgun shot keys to PH.choose and plays the key it returns.
	/// </summary>
	public static void PlayerShotgunShot()
	{
		SoundManager.playSound(PH.choose<string>(shotgunShotSounds), 1f, 0f, false);
	}

	public static void MenuTransition()
	{
		SoundManager.playSound(SndMenuTransition, 1f, 0f, false);
	}

	public static void MenuObjectives()
	{
		SoundManager.playSound(SndMenuObjectives, 1f, 0f, false);
	}
	
	public static void SubmammaReleasesLaser()
	{
		SoundManager.playSound(SndLaserSubmammaShot, 1f, 0f, false);
	}
	
	public static void SubmammaCharging()
	{
		SoundManager.playSound(SndLaserSubmammaCharge, 1f, 0f, false);
	}
	
	public static void ExplosionEffectStarship()
	{
		SoundManager.playSound(PH.choose<string>(explosionSounds), 1f, 0f, false);
	}
	
	public static void ShootBulletsTutorial2Boss()
	{
		SoundManager.playSound(SndBasicTankShot, 1f, 0f, false);
	}

	public static void ShootMissilesZepelin()
	{
		SoundManager.playSound(SndMissileSubmarineShot, 1f, 0f, false);
	}

	public static void AwardOpened()
	{		
		SoundManager.playSound(SndAwardOpened, 1f, 0f, false);
	}

	public static void OldBoss1Dying()
	{
		SoundManager.playSound(SndPlayerDying, 1f, 0f, false);
	}
	
	/// <summary>
	/// volume scales the level linearly, so passing 0.5 plays at 0.5 and the default plays at 1.
	/// </summary>
	public static void OldBoss1EndingExplosions(float volume = 1)
	{
		SoundManager.playSound(PH.choose<string>(explosionSounds), volume * 1f, 0f, false);
	}

	public static void OldBoss2RespawnsNewParts()
	{
		SoundManager.playSound(SndBossSpawnAlarm1, 1f, 0f, false);
	}

	public static void OldBoss2PartDestroyed()
	{
		SoundManager.playSound(SndBoss2PartKilled, 1f, 0f, false);
	}
	
	public static void OldBoss2SinglePartSpawned()
	{
		SoundManager.playSound(SndBossSpawnPart1, 1f, 0f, false);
	}
	
	public static void BulletNormalDestroyed()
	{
		SoundManager.playSound(SndRicochet, 1f, 0f, false);
	}
	
	/// <summary>
	/// Reads explosionSounds[0] without PH.choose; while that list holds its single entry, this
	/// plays SndExplosion1.
	/// </summary>
	public static void ExplosionBulletTank()
	{
		SoundManager.playSound(explosionSounds[0], 1f, 0f, false);
	}
	
	/// <summary>
	/// Builds a new one-element list holding SndExplosion1 on each call and passes it to PH.choose.
	/// The list is separate from explosionSounds, so editing that field's list does not change this
	/// sound.
	/// </summary>
	public static void ExplosionStarshipShieldDestroyed()
	{
		var array = new List<string>
		{
			SndExplosion1
		};
		SoundManager.playSound(PH.choose<string>(array), 1f, 0f, false);
	}

	public static void ButtonHovers()
	{
		SoundManager.playSound(HoverSounds.getRndElement(), 1f, 0f, false);
	}

	public static void ButtonLockedHovers()
	{
		SoundManager.playSound(HoverLockedSounds.getRndElement(), 1f, 0f, false);
	}

	public static void ButtonHoversCheckbox()
	{
		SoundManager.playSound(HoverSounds.getRndElement(), 1f, 0f, false);
	}

	public static void ButtonJustPressed()
	{
		SoundManager.playSound(SndButton, 1f, 0f, false);
	}

	/// <summary>
	/// Plays a supplied AudioClip rather than a key, calling SoundManager.PlaySFX with
	/// SoundDuckingSetting.NO_DUCKING and float.MaxValue among its arguments. It returns the source
	/// so the caller can stop the preview.
	/// </summary>
	public static AudioSource UpgradePreviewSFX(AudioClip previewSFX)
	{
		return SoundManager.PlaySFX(previewSFX, false, 0, 1, float.MaxValue, default(Vector3), null, SoundDuckingSetting.NO_DUCKING, 0, 1f);
	}

	public static void TransitionGateClosed()
	{
		SoundManager.playSound(SndGateClose, 1f, 0f, false);
	}

	public static void StarGainedOnMap()
	{
		SoundManager.playSound(SndStarGained, 1f, 0f, false);
	}

	/// <summary>
	/// Draws from laserTankSounds, which holds the four SndLaserTankShoot keys, and plays the key
	/// PH.choose returns.
	/// </summary>
	public static void BasicTankFiresBullet()
	{
		SoundManager.playSound(PH.choose<string>(laserTankSounds), 1f, 0f, false);
	}

	/// <summary>
	/// Returns the source so the caller can manage it. Because volume is multiplied by 1.0, the
	/// level equals volume. This plays the same SndTest1 key as
	/// MultipleExplosionsWhileNukeIsGrowing.
	/// </summary>
	public static AudioSource NukeExplosion(float volume = 1)
	{
		return SoundManager.playSound(SndTest1, volume * 1.0f, 0f, false);
	}

	public static void MultipleExplosionsWhileNukeIsGrowing(float volume = 1)
	{
		SoundManager.playSound(SndTest1, volume, 0f, false);
	}

	/// <summary>
	/// Uses the same pairing as OnAwardShown: the note at progressSounds[counter] plays at 0.9,
	/// with counter in 0..11, and then the button-fall key plays through UIElementsHitsGround.
	/// </summary>
	public static void OnMapButtonShown(int counter)
	{
		string id = progressSounds[counter];
		SoundManager.playSound(id, 0.9f, 0f, false);
		
		UIElementsHitsGround();
	}

	public static void UIElementsHitsGround()
	{
		SoundManager.playSound(SndButtonFall, 1f, 0f, false);
	}

	public static void VoiceMissionComplete()
	{
		// Requests 6 times WeaponBox.voiceVolumeMulti, so a multiplier of 0.5 asks for 3.0 and any
		// multiplier above 1/6 asks for more than 1.
		SoundManager.playSound(SndVoiceMissionComplete, 1f * 6f * WeaponBox.voiceVolumeMulti, 0f, false);
	}

	public static void SFXTrophyUnlocked()
	{
		SoundManager.playSound(SndAchievementUnlocked, 1f, 0f, false);
	}

	/// <summary>
	/// Plays the button fall, then the first progress note at volume 1 rather than the 0.9 that
	/// OnAwardShown uses.
	/// </summary>
	public static void NewUpgradeUnlockedTransitionToInventoryFinished()
	{
		SoundManager.playSound(SndButtonFall, 1f, 0f, false);
		SoundManager.playSound(progressSounds[0], 1f, 0f, false);
	}

	public static void EndScreenUIElementsAppearingSingle()
	{
		SoundManager.playSound(SndAchievementUnlocked, 1f, 0f, false);
	}

	public static void PlayerLifeLost()
	{
		SoundManager.playSound(SndHeartBreak, 1f, 0f, false);
	}

	/// <summary>
	/// Starts the highscore sound and then passes Voices.NewHighscore to Voices.playVoice, so two
	/// sounds begin in the same call.
	/// </summary>
	public static void NewHighscore()
	{
		SoundManager.playSound(SndNewHighscore, 1f, 0f, false);
		Voices.playVoice(Voices.NewHighscore);
	}

	/// <summary>
	/// index must fall within progressSounds' 0..11 range. The note plays at 0.7, quieter than the
	/// 0.9 used by the award and map variants.
	/// </summary>
	public static void GainedProgressTowardsMissionGoal(int index)
	{
		string id = progressSounds[index];
		SoundManager.playSound(id, 0.7f, 0f, false);
	}

	public static void FinishedProgressTowardsMissionGoal()
	{
		SoundManager.playSound(SndFinishedProgressTowardsMissionGoal, 1f, 0f, false);
	}

	public static void SoldiersShooting()
	{
		SoundManager.playSound(SndSoldiersShooting, 1f, 0f, false);
	}
	
	public static void DialogOpened()
	{
		SoundManager.playSound(SndDialog, 1f, 0f, false);
	}
	
	/// <summary>
	/// DialogTyping and GoalTextTyping share SndType, while DialogOpened, Next, Previous and Skip
	/// all share SndDialog.
	/// </summary>
	public static void DialogTyping()
	{
		SoundManager.playSound(SndType, 1f, 0f, false);
	}

	public static void GoalTextTyping()
	{
		SoundManager.playSound(SndType, 1f, 0f, false);
	}
	
	public static void DialogNext()
	{
		SoundManager.playSound(SndDialog, 1f, 0f, false);
	}
	
	public static void DialogPrevious()
	{
		SoundManager.playSound(SndDialog, 1f, 0f, false);
	}
	
	public static void DialogSkip()
	{
		SoundManager.playSound(SndDialog, 1f, 0f, false);
	}
	
	public static void SurvivalNextWaveNotify()
	{
		SoundManager.playSound(SndNextWave, 1f, 0f, false);
	}
	
	/// <summary>
	/// EnemyExplosion and NukeTruckExplosions pass explosionSounds to PH.choose at volume 1.
	/// </summary>
	public static void EnemyExplosion()
	{
		SoundManager.playSound(PH.choose<string>(explosionSounds), 1f, 0f, false);
	}

	public static void AmmoCollected()
	{
		SoundManager.playSound(SndAmmoPick, 1f, 0f, false);
	}
	
	/// <summary>
	/// Passes true as the sixth playSound argument, unlike the other explosion methods in this
	/// class.
	/// </summary>
	public static void ExplosionEnemyParts(float volume, float expVolumeMulti)
	{
		SoundManager.playSound(PH.choose<string>(explosionSounds), 1f, 0f, false, false, true, false);
	}

	public static void ExplosionEnemyPartsFinal(float expVolumeMulti)
	{
		SoundManager.playSound(PH.choose<string>(explosionSounds), 1f, 0f, false, false, true, false);
	}

	public static void PlayerLifeGained()
	{
		SoundManager.playSound(SndHealthpack, 1f, 0f, false);
	}

	public static void PlayerJustHurtByDamage()
	{
		SoundManager.playSound(SndPlayerHit, 1f, 0f, false);
	}

	public static void PlayerFullOverdriveNotify()
	{
		SoundManager.playSound(SndSpecialNearFull, 1f, 0f, false);
	}

	public static void PlayerNoAmmoWarning()
	{
		SoundManager.playSound(SndNoAmmo, 1f, 0f, false);
	}

	public static void PlayerDying()
	{
		SoundManager.playSound(SndPlayerDying, 1f, 0f, false);
	}

	public static void PlayerExplosionEffects(float volume)
	{
		SoundManager.playSound(PH.choose<string>(explosionSounds), 1f, 0f, false);
	}
	
	public static void PlayerCollectedWeaponPowerUp()
	{
		SoundManager.playSound(SndWeaponPick, 1f, 0f, false);
	}

	/// <summary>
	/// Passes true as the fourth and seventh playSound arguments and returns the source. Nothing in
	/// this class stops it, so the caller holding the returned AudioSource is responsible for
	/// ending it.
	/// </summary>
	public static AudioSource PlayerPropellerRotationLoop()
	{
		return SoundManager.playSound(SndHellPropelers, 1f, 0f, true, false, false, true);
	}

	public static AudioSource PlayerPropellerCuttingLoop()
	{
		return SoundManager.playSound(SndPropelerHit, 1f, 0f, true, false, false, true);
	}

	/// <summary>
	/// This method and its 2 variant draw from two lists that hold the same three bullet-hit keys.
	/// </summary>
	public static void PlayerPropellerSingleHitSFXSimilarToBullets()
	{
		SoundManager.playSound(PH.choose<string>(minigunBulletHitSounds), 1f, 0f, false);
	}

	public static void PlayerPropellerSingleHitSFXSimilarToBullets2()
	{
		SoundManager.playSound(PH.choose<string>(propellerHitSounds), 1f, 0f, false);
	}

	public static void PlayerPropellerHitSoldiers()
	{
		SoundManager.playSound(PH.choose<string>(propellerHittingSoldiersSounds), 1f, 0f, false);
	}

	public static void PlayerLaserBulletHit()
	{
		SoundManager.playSound(SndPlayerLaserHit, 1f, 0f, false);
	}

	public static void PlayerSuperLaserBulletHit()
	{
		SoundManager.playSound(SndSuperPlayerLaserHit, 1f, 0f, false);
	}

	public static void PlayerMinigunBulletHit()
	{
		SoundManager.playSound(PH.choose<string>(minigunBulletHitSounds), 1f, 0f, false);
	}

	public static void PlayerMissileHit()
	{
		SoundManager.playSound(SndPlayerMissileHit, 1f, 0f, false);
	}

	public static void PlayerMissileExplosionsOnHit()
	{
		SoundManager.playSound(explosionSounds[0], 1f, 0f, false);
	}

	public static void SpawnTargetFiredSpawnsBullets()
	{
		SoundManager.playSound(SndBasicTankShot, 1f, 0f, false);
	}

	public static void SpawnTargetFiredSpawnsAmmo()
	{
		SoundManager.playSound(SndBasicTankShot, 1f, 0f, false);
	}

	/// <summary>
	/// Plays two keys together on each call, the laser shot and the laser gun shot. The fourth
	/// argument is false here, unlike the propeller loop methods, which pass true.
	/// </summary>
	public static void PlayerLaserShootingLoop()
	{
		SoundManager.playSound(SndPlayerLaserShot, 1f, 0f, false);
		SoundManager.playSound(SndPlayerLaserGunShot, 1f, 0f, false);
	}
	
	
	/// <summary>
	/// bulletSoundLevel indexes soundBulletArrays within 0..7; level 5, for example, selects
	/// superlv1LevelBulletSounds. shootSoundVolume becomes the playback volume, and a level outside
	/// 0..7 throws ArgumentOutOfRangeException.
	/// </summary>
	public static void PlayerMinigunShootingLoop(int bulletSoundLevel, float shootSoundVolume)
	{
		string a = PH.choose<string>(soundBulletArrays[bulletSoundLevel]);
		SoundManager.playSound(a, shootSoundVolume * 1f, 0f, false);
	}

	public static void LaserSubmarineReleasesLaser()
	{
		SoundManager.playSound(SndLaserSubmarineShot, 1f, 0f, false);
	}

	public static void LaserSubmarineCharging()
	{
		SoundManager.playSound(SndLaserSubmarineCharge, 1f, 0f, false);
	}

	public static void PlayerMissilesShootingLoop()
	{
		SoundManager.playSound(SndPlayerMissile, 1f, 0f, false);
	}

	/// <summary>
	/// Plays the laser submarine shot key at volume 2.4 rather than using a key from
	/// laserTankSounds.
	/// </summary>
	public static void LaserTankReleasesLaser()
	{
		SoundManager.playSound(SndLaserSubmarineShot, 2.4f, 0f, false);
	}

	public static void MissileSubmarineReleasesMissiles()
	{
		SoundManager.playSound(SndMissileSubmarineShot, 1f, 0f, false);
	}

	public static void MissionCardAvailable()
	{
	}

	/// <summary>
	/// Replaces both lists with empty ones, dropping references to tracked ticking sources without
	/// touching their playback. Those sources are then no longer faded by later ticks.
	/// </summary>
	public static void reset()
	{
		garbage = new List<AudioSource>();
		lastNukeTruckChargingTickingBeforeExplosionSounds = new List<AudioSource>();
	}
	
	/// <summary>
	/// Starts a new ticking sound and fades every earlier one by one step, so the newest tick is
	/// the loudest. With volumeSFXMultiplier at 1, a tick starts at 1.0, falls to 0.8, 0.6, 0.4 and
	/// 0.2 over the next four calls, and on the fifth reaches about 0 and is dropped from tracking.
	/// </summary>
	public static void NukeTruckChargingTickingBeforeExplosion()
	{
		AudioSource nukeBulletExplosionTicking = SoundManager.playSound(SndNukeTankCharge, 1f, 0f, false);
		
		// Sets the new tick to full volume scaled by volumeSFXMultiplier. It first removes that
		// source from the list in case playSound returned one that is already tracked, so it is
		// neither faded in this call nor added twice.
		if (nukeBulletExplosionTicking != null)
		{
			nukeBulletExplosionTicking.volume = 1f * SoundManager.volumeSFXMultiplier;
			lastNukeTruckChargingTickingBeforeExplosionSounds.Remove(nukeBulletExplosionTicking);	
		}
		
		foreach (AudioSource audioSource in lastNukeTruckChargingTickingBeforeExplosionSounds)
		{
			// Each older source that is still playing loses 0.2 of the multiplier. Once its volume
			// is at or below 0.1 of the multiplier, it is queued for removal but keeps its current
			// volume.
			if (audioSource != null && audioSource.isPlaying)
			{
				audioSource.volume -= 0.2f * SoundManager.volumeSFXMultiplier;

				if (audioSource.volume <= 0.1f * SoundManager.volumeSFXMultiplier)
				{
					garbage.Add(audioSource);
				}
			}

			// Sources that have stopped playing are queued too. The two checks cannot both hold
			// for the same source in one pass, so no source is queued twice.
			if (audioSource != null && !audioSource.isPlaying)
			{
				garbage.Add(audioSource);
			}
		}

		// Removal waits until after the loop because the list cannot change while its foreach is
		// running.
		if (garbage.Count > 0)
		{
			foreach (AudioSource audioSource in garbage)
			{
				lastNukeTruckChargingTickingBeforeExplosionSounds.Remove(audioSource);
			}

			garbage = new List<AudioSource>();
		}
		
		// Added last, after pruning, so the new tick only starts fading on the next call.
		if (nukeBulletExplosionTicking != null)
		{
			lastNukeTruckChargingTickingBeforeExplosionSounds.Add(nukeBulletExplosionTicking);
		}
	}

	public static void TaskStarting()
	{
		SoundManager.playSound(SndTaskStarting, 1f, 0f, false);
	}

	public static void NukeTruckExplosions()
	{
		SoundManager.playSound(PH.choose<string>(explosionSounds), 1f, 0f, false);
	}

	/// <summary>
	/// Must run once per frame for SoldierEnemyDies to become able to play again. The timer keeps
	/// going negative between deaths, which only means the next death plays at once.
	/// </summary>
	public static void update()
	{
		sinceSoldierEnemyDiesPlayedTimer -= FlxG.unscaledElapsed;
	}

	public static void SoldierEnemyDies()
	{
		// Allows at most one soldier death sound per 0.1 of elapsed time. With 0.016 per update,
		// the timer goes 0.1, 0.084 and so on, and drops below zero on the seventh update (0.1 −
		// 0.112 = −0.012).
		if (sinceSoldierEnemyDiesPlayedTimer < 0)
		{
			AudioSource a = SoundManager.playSound(gruntSounds.getRndElement(), 1f, 0f, false);
			sinceSoldierEnemyDiesPlayedTimer = 0.1f;
		}
	}
}
