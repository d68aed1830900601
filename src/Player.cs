/*
 * Runs the player's helicopter. Each frame, update reads input, aims, moves, charges the special
 * (overdrive) meter, drains power-up ammo and clamps the position to the arena. draw places and
 * draws the shadow, trail, muzzle flashes, glow and propeller around the body. Construct builds
 * the helper sprites and calls init, which reads save data, sorts the unlocked HelicopterData
 * entries into lists and weighted Chance pools, resets upgrades and creates one instance of each
 * weapon. A power-up travels through createPowerUp (queued), collectPowerUp (stored) and
 * updatePowerAmmo, which applies its upgrade names through setPowersFromUpgrade and falls back to
 * the minigun when power ammo runs out. A hit goes through onHit and hurt, which take a life and
 * start the hurtState sequence that updateHurtState advances until the player revives or kill
 * runs.
 */
using System.Collections.Generic;
using UnityEngine;
using Flixel;

public class Player : FlxSprite {
	/// <summary>
	/// Starts true. While it is set, isInteractionWithOtherObjectsEnabled returns false, aim leaves
	/// the angle as it is, and draw does not update the main weapon.
	/// </summary>
	public bool playerInteractionDisabled = true;
	public System.Collections.Generic.List<HelicopterData> newUnlockedPowerUpsList;
	/// <summary>
	/// Static, and rebuilt by InitWeapons. Its order sets the order of weapons, so its first entry
	/// (Minigun) becomes mainWeapon.
	/// </summary>
	public static System.Collections.Generic.List<System.Type> equippedWeaponTypes = new System.Collections.Generic.List<System.Type>();
	/// <summary>
	/// Static and filled only by the first addTrail call, so every later trail on any Player reuses
	/// the first offset. draw passes it to PH.attachToPart.
	/// </summary>
	protected static Point trailOffset = null;
	/// <summary>
	/// Static scratch points that draw reuses for both muzzle flashes. They are overwritten with
	/// setTo before each use.
	/// </summary>
	protected static Point muzzlePos = new Point(0f, 0f, 0f, 0);
	protected static Point muzzleOff = new Point(0f, 0f, 0f, 0);
	/// <summary>
	/// Unlocked power-ups that remain after init's evolve, remove and merge passes. Lower levels of
	/// a type must come before higher ones, because init picks the first and last entry of each
	/// type.
	/// </summary>
	public System.Collections.Generic.List<HelicopterData> unlockedPowerupsList;
	/// <summary>
	/// Holds the first entry of each powerUpType in list order, except MINIGUNNUKE. The weapon
	/// cheats spawn from it.
	/// </summary>
	public System.Collections.Generic.List<HelicopterData> unlockedPowerupsListFirstLevels;
	/// <summary>
	/// Holds the last entry of each powerUpType, except RANDOM, FULLSPECIAL and MINIGUNNUKE.
	/// upgrade_random_high_level_powerup draws from this list through its Chance pool.
	/// </summary>
	public System.Collections.Generic.List<HelicopterData> unlockedPowerupsListMaxLevels;
	/// <summary>
	/// Unlocked entries that are not power-ups. setPowersFromUpgrade applies their upgrade names
	/// again on every call, before any collected power-up.
	/// </summary>
	public System.Collections.Generic.List<HelicopterData> unlockedConstantUpgradedList;
	/// <summary>
	/// These three weighted pools are built at the end of init, after the lists they wrap are
	/// final.
	/// </summary>
	public Chance<HelicopterData> unlockedPowerupsListFirstLevelsChances;
	public Chance<HelicopterData> unlockedPowerupsListAllLevelsChances;
	public Chance<HelicopterData> unlockedPowerupsListMaxLevelsChances;

	/// <summary>
	/// Created only when at least one unlocked power-up appears in tutorialPowerUpsList. Otherwise
	/// it stays null.
	/// </summary>
	public Chance<HelicopterData> newUnlockedPowerUpsChances;


	/// <summary>
	/// Names read from SaveData.POWERUP_NEW and split on '|'. Stays null when nothing is saved.
	/// </summary>
	public string[] tutorialPowerUpsList;
	public float totalComboReducedWithGodMode;
	public bool touchingGas;
	public bool constantSuperSpeed;
	public float startAddedMaxSpeed;
	public float startAddedMaxSpeedLife;
	public float addedMaxSpeedLife = 1f;
	public bool movedByForce = true;

	public bool isUsingPowerUpWeapon;
	public bool isHittingWithSuperWeapon;

	public bool autoAims;
	public bool slowDownTimeWarningOnProximityWithDanger;
	public bool deflectedBulletsDealDamage;

	/// <summary>
	/// Starts true, and resetUpgrades does not clear it. Whether hurt releases its nuke also
	/// depends on sinceLastNukeOnHitReleasedTimer and level.releaseExplosionOnPlayersDeath.
	/// </summary>
	public bool releaseNukeWhenHit = true;
	public bool deflectBulletsWithBody;
	public bool infiniteSpread;
	public bool infiniteSuper;
	public bool spawnsSmoke;
	private float spawnSmokeTimer = 3f;
	public bool spawnsFireWhenGrinding;
	public bool spawnsSmokeWhenGrinding;
	public bool enemiesCreateExplosionOnDeath;
	public bool instantDeathFromBullets;

	public float upgradeSpawningMulti = 1f;
	public float propelerScoreMulti = 1f;
	public bool choseRandomUpgradeOfAnyLevel;
	private float nukeTestTimer;
	public FlxSprite hitByObject;
	/// <summary>
	/// resetUpgrades copies maxLives into lives only once. The upgrade_health_max_* names overwrite
	/// both values each time they are parsed.
	/// </summary>
	public int maxLives = 3;
	public int lives = 3;
	public bool isAlive = true;
	protected float noAmmoTimer = 0.1f;
	private MuzzleFlash muzzleFlashSprite1;
	private MuzzleFlash muzzleFlashSprite2;
	protected FlxSprite damageOverlay;
	protected bool hurtAnimationAlphaIncreasingFlag = true;
	protected float hurtTimer;
	protected System.Type propelerType = typeof(Propeler);
	public Weapon mainWeapon;
	public System.Collections.Generic.List<Weapon> weapons;
	public Propeler propeler;
	public float invisibleTimer;
	public PlayerExplosionEffect playerExplosionEffect;
	public float addedMaxSpeed;
	public bool speedUpWhileUsingSpecial;
	public float mineAmmo;
	public GameText ammoText;
	public FlxSprite cursor;
	public float superAmmo;
	public float spreadAmmo;
	public float propelerAmmo;
	public int specialLevel;
	public int magnetLevel;
	public int maxHealthLevel;
	public int regenHealthLevel;
	public int maxAmmoLevel;
	public int comboLevel;
	public int propelerSpreadLevel;
	public int radarLevel;
	public int randomPowerUpOnStartLevel;
	public float maxSpeed;
	public int MAX_HEALTH;
	public float MAX_SPECIAL;
	public float MAX_AMMO = 20f;
	/// <summary>
	/// Starts as infinity. upgrade_regen_10s lowers it to 8, and upgrade_health_max_2_with_regen
	/// lowers it to 14.
	/// </summary>
	protected float HEALTH_REGEN_SPEED = UMath.Infinity;
	protected float POISON_REGEN_SPEED;
	public float specialRegenLevel;
	public int SINGLE_SPECIAL_VALUE;
	protected float MOVE_SPEED;
	protected int AIM_SPEED;
	public float MAGNET_STRENGTH = 1;
	protected float changeDirectionSpeed = 2f;
	public float MONEY_MULTI = 1;
	protected FlxSprite damagedOverlay;
	protected PlayerSpecialGlow specialOverlay;
	public FlxSprite overlapMask;
	public float dealtDamageLastFrameWithWeapon;
	public bool unlockedPowerUps;


	
	

	
	public int healthPacksLevel;
	public int superLevel;
	public int spreadLevel;
	public int nukeLevel;
	public float propelerDamageMulti = 1f;
	public float propelerCostMulti = 2f;
	public float propelerRegenMulti = 1f;
	public int minigunLevel;
	public int laserLevel;
	public int missilesLevel;
	public int shotgunLevel;
	public int lightningLevel;
	public int grenadesLevel;
	public int firegunLevel;
	public int dronLevel;
	public bool hittingEdge;
	public int hitEdgeIDX = -1;
	public int hitEdgeIDY = -1;
	public bool propelerHittingEnemy;


	public float totalSlowDown = 1f;

	/// <summary>
	/// Power-up ammo. updatePowerAmmo caps it at maxPowerAmmo (1.5) and drains it only while
	/// shooting.
	/// </summary>
	public float powerAmmo;
	public float maxPowerAmmo = 1.5f;
	public string powerUp = string.Empty;
	/// <summary>
	/// Makes resetUpgrades refill lives only on its first call, so later calls through
	/// setPowersFromUpgrade keep the current count.
	/// </summary>
	private bool livesSet;
	protected float pickAllyTimer;
	public int propelerLevel;
	public float pauseComboTimer;
	/// <summary>
	/// The kill multiplier, starting at 1. addComboNew caps it at MAX_COMBO, and updateCombo shows
	/// it in the HUD.
	/// </summary>
	public float combo = 1f;
	public float comboTimer;
	public int MAX_COMBO = 99;
	public float maxTime = 5f;
	protected float lastCombo = -1f;
	/// <summary>
	/// Collects fractional kill values. The combo grows only once this reaches 1.
	/// </summary>
	protected float killComboCount;
	/// <summary>
	/// Edge flag that makes the max-combo sound play once each time the cap is reached.
	/// </summary>
	private bool wasComboMax;
	/// <summary>
	/// Lets repeated presses of the same weapon cheat step to the next chained level.
	/// </summary>
	private HelicopterData lastSpawnedPowerUpByCheat;
	private bool comboStarted;
	
	
	public float dealtDamageLastFrame;
	public FlxMover warningOverlapMask;
	/// <summary>
	/// The PowerUp shown in the menu's next-power-up group. createPowerUp hides and removes the old
	/// one before replacing it.
	/// </summary>
	public PowerUp nextPowerUp;
	public FlxSprite hitSprite;
	/// <summary>
	/// Set by collectPowerUp. updatePowerAmmo consumes it and clears it on the next frame with
	/// power ammo above 0.
	/// </summary>
	private HelicopterData collectedPowerUp;
	/// <summary>
	/// Chaining source. selectRandomPowerup offers its nextLevelHelicopterData while power ammo
	/// remains.
	/// </summary>
	private HelicopterData lastSelectedPowerUp;
	/// <summary>
	/// Rises by 1 for each chained level step and returns to 0 on a fresh random pick.
	/// </summary>
	public int powerAmmoComboLevel;
	private int changePowerCount = 2;
	protected ChanceStruct<int> changePowerUpCountsChances = new ChanceStruct<int>(new System.Collections.Generic.List<int> { 3, 4, 5 }, true);
	private HelicopterData lastSelectedPowerUpStatic;
	
	public bool refillsOverdriveWhenDamagingWithSmallPropellers;
	public bool upgrade_special_2xlonger_when_touching_gas;
	public bool upgrade_deflecting_bullets_gives_points;
	public bool upgrade_explosions_give_score_when_they_destroy_bullets;
	public bool upgrade_missiles_destroy_poison_gas;
	public bool upgrade_overdrive_combo_freeze;
	public bool upgrade_after_hit_full_overdrive;
	public bool upgrade_regen_special_slightly_when_not_shooting;
	public bool upgrade_powerup_full_overdrive;
	public bool upgrade_ally_combo;
	public bool upgrade_minigun_nukes_combined;
	private bool setunlockedPowerupsListFirstLevelsChances;
	/// <summary>
	/// Set when upgrade_random_high_level_powerup is parsed. It blocks chaining on the next
	/// selection, and selectRandomPowerup clears it again.
	/// </summary>
	public bool lastPowerUpWasRandom;

	protected bool isMovingUp;
	protected bool isMovingDown;
	protected bool isMovingRight;
	protected bool isMovingLeft;
	protected bool isMovingUpWasLastPressed;
	protected bool isMovingDownWasLastPressed;
	protected bool isMovingLeftWasLastPressed;
	protected bool isMovingRightWasLastPressed;
	/// <summary>
	/// Derived in inputCheck from the four direction flags. move uses it to decide, per axis,
	/// whether to steer toward the target or brake.
	/// </summary>
	protected bool isMovingHorizontal;
	protected bool isMovingVertical;
	public bool isShooting;
	/// <summary>
	/// In degrees. The keyboard path uses -1 when no direction is chosen.
	/// </summary>
	public float targetMovementAngle;
	public bool isMovementPressed;
	private float timeSinceLastMoved;
	/// <summary>
	/// Speed multiplier. It rises with the propeller's furyTimer during fury mode and afterwards
	/// falls back to 1 at 4 per second.
	/// </summary>
	public float furyModeMulti = 1f;
	private float multiMotionIncrease;
	private float onEdgeTimer;
	protected PropelerTrailEffect trail;
	protected float trailOffsetX;
	protected float trailOffsetY;
	protected bool deathSet;
	protected float hurtStateTimer;
	/// <summary>
	/// 0 means normal play. hurt sets 1, updateHurtState moves through 2, 3 and 4, and
	/// onExplosionFinished sets 0 or 4. Any nonzero value counts as reviving.
	/// </summary>
	protected int hurtState;
	private float emptyStateTimer;
	private float sinceHitTimer = 4f;
	public FlxSprite hittedByEnemy;
	/// <summary>
	/// Counts down in update. hurt may release its nuke only once this is below 0, then sets it to
	/// 0.25. It starts at 0, so the nuke becomes possible after the first gameplay update.
	/// </summary>
	private float sinceLastNukeOnHitReleasedTimer;
	public float slowDownTimer;
	public bool canSlowDownFlag = true;
	public float ammoCostMulti = 1f;
	/// <summary>
	/// Starts at a value ammo cannot equal, so the first updateAmmo refreshes the text and the
	/// cursor frame.
	/// </summary>
	protected float lastAmmo = -1000f;
	protected float distanceTraveled;
	public float lastX = 290f;
	public float lastY = 290f;
	protected float bulletSimulation;
	protected bool wasShieldActive = true;
	/// <summary>
	/// Previous frame's full-special state. update uses it to play the full-overdrive sound only on
	/// the frame the meter fills.
	/// </summary>
	protected bool wasSpecialFull;
	/// <summary>
	/// Makes the first gameplay update queue a power-up once.
	/// </summary>
	private bool createdFirstPowerUp;
	private float concentrationModeTimer;
	/// <summary>
	/// 0 means the kill sequence has not started. kill sets KILL_FINAL_KILL_STATE, and draw
	/// compares against KILL_EXPLODE_STATE and KILL_PROPELER_STATE to decide what to draw.
	/// </summary>
	public int killState;
	protected int KILL_MOVING_STATE = 1;
	protected int KILL_EXPLODE_STATE = 2;
	protected int KILL_PROPELER_STATE = 3;
	protected int KILL_FINAL_KILL_STATE = 4;
	protected int KILL_DESTROYED_BUT_ALIVE = 5;
	protected float killStateMovingTimer;
	public float killStatePropelerTimer;
	protected bool growingBody;
	protected float growingBodySpeed = 2f;
	protected float growMaxScale = 0.1f;
	protected float explosionTimer;
	protected float explosionSpeed = 1f;
	protected float propelerAngleMove;
	/// <summary>
	/// Previous frame's isShooting. draw uses it to detect when shooting starts and stops, for the
	/// muzzle flashes.
	/// </summary>
	private bool wasShooting;
	/// <summary>
	/// Reused by draw as the output point for the trail's attachment position.
	/// </summary>
	private Point pos = new Point(0f, 0f, 0f, 0);
	/// <summary>
	/// When set during a frame, update skips that frame's passive special regen and then clears it.
	/// </summary>
	public bool spreadPropellersLastFrame;
	/// <summary>
	/// Keeps the wide propeller change from stacking over repeated parses. resetUpgrades uses it to
	/// reverse the change exactly once.
	/// </summary>
	private bool widePropellerApplied;

	/// <summary>
	/// Picks every existing, non-null ally whose distToPlayer is under 60. update calls it only
	/// while interaction is enabled.
	/// </summary>
	protected void pickAllias() {
		for (int i = 0; i < game.allias.Count; i++) {
			Ally ally = (Ally)game.allias[i];
			if (ally != null && ally.exists && ally.distToPlayer < 60f) {
				pickAllyTimer += timeElapsed;
				pickAllyTimer = 0f;
				ally.pick();
			}
		}
	}

	/// <summary>
	/// True from hurt until updateHurtState or onExplosionFinished sets hurtState back to 0. draw
	/// hides the shadow during that time.
	/// </summary>
	public bool isReviving() {
		return hurtState != 0;
	}
/// <summary>
/// All five conditions must hold: not hurt, no pending goal text, interaction allowed, no hit
/// flicker left, and the helicopter is not landing.
/// </summary>
public bool isInteractionWithOtherObjectsEnabled() {
		return hurtState == 0 && !level.setGoalTextAfterTimerComplete && !playerInteractionDisabled && invisibleTimer <= 0f && !game.isHelicopterLanding;
	}
public void increaseComboTimer(float value) {
	}

	public void addCombo(float killValue) {
	}

	/// <summary>
	/// Acts through the shared player reference. It switches off fury mode and shooting for the
	/// transition.
	/// </summary>
	public void disablePlayerDuringUITransition () {
		player.playerInteractionDisabled = true;
		player.propeler.isInFuryMode = false;
		player.isShooting = false;		
	}

	private void onMaxComboReached() {
		SFX.MAXComboReached();
	}
	/// <summary>
	/// Example: values of 0.4 and 0.4 leave killComboCount at 0.8 and add nothing; a third 0.4
	/// makes it 1.2, which is added whole, raising combo from 1 to 2.2.
	/// </summary>
	public void addComboNew(float killValue) {
		killComboCount += killValue;
		if (killComboCount >= 1f) {
			if (!comboStarted) {
				// The first counted kill starts the combo with comboTimer and maxTime both at 10.
				comboTimer = maxTime = 10f;
				comboStarted = true;
			}
			combo += killComboCount;
			if (combo > MAX_COMBO) {
				// With the freeze upgrade, the overflow is subtracted from the propeller's
				// counter. For example, 98.5 + 1.2 = 99.7 subtracts 0.7, and combo becomes 99.
				if (player.upgrade_overdrive_combo_freeze) {
					propeler.comboLostDuringFreezeCounter -=combo - MAX_COMBO;
				}
				combo = MAX_COMBO;		
				if (!wasComboMax) {
					onMaxComboReached();
					wasComboMax = true;
				} 
			} else {
				// Dropping below the cap re-arms the sound for the next time the cap is reached.
				wasComboMax = false;
			}
			killComboCount = 0f;
		}
	}
/// <summary>
/// Runs every gameplay frame. An exact value of MAX_COMBO shows the localized HUD_MAX text; any
/// other value shows "x" followed by PH.roundDec(combo, 1f).
/// </summary>
protected void updateCombo() {
		if (combo == MAX_COMBO) {
			game.menu.comboText.text = TXT.Get(TXT.HUD_MAX);
		} else {
			game.menu.comboText.text = "x" + PH.roundDec(combo, 1f).ToString();
		}
	}
	
	private static Dictionary<string, int> dd;
	
/// <summary>
/// The first active cheat in the if-chain wins. Weapon and overdrive cheats choose a powerUpType
/// string; the health cheat spawns a health pack directly and stops there.
/// </summary>
public void cheatPowerUpSpawn() {
		string cheatType = string.Empty;
		if (Controls.CHEAT_WEAPON_MINIGUN) {
			cheatType = "MINIGUN";
		} else if (Controls.CHEAT_WEAPON_MISSILES) {
			cheatType = "MISSILES";
		} else if (Controls.CHEAT_WEAPON_LASER) {
			cheatType = "LASER";
		} else if (Controls.CHEAT_WEAPON_SHOTGUN) {
			cheatType = "SHOTGUN";
		} else if (Controls.CHEAT_WEAPON_NUKE) {
			cheatType = "NUKE";
		} else if (Controls.CHEAT_POWERUP_OVERDRIVE) {
			cheatType = "FULLSPECIAL";
		} else if (Controls.CHEAT_POWERUP_HEALTH) {
			// Places a health pack 100 units from the player toward the screen centre. Its target
			// is its own spot, so it stays there and can be picked up at once.
			PowerUp powerUp = game.powerUps.recycleFromThis(0);
			if (!powerUp._constructed) {
				powerUp.Construct();
			}
			powerUp.reset();
			powerUp.isFlyingToTargetPosition = false;
			powerUp.animation.play(PowerUp.HEALTHPACK, false, 0);
			float angleToCenter = player.angleTowards(FlxG.center, FlxG.center);
			float radius = 100f;
			powerUp.setPositionOfAmmo(player._x + lengthdir_x(radius, angleToCenter), player._y + lengthdir_y(radius, angleToCenter));
			powerUp.setTargetPosition(powerUp._x, powerUp._y);
			powerUp.canBePicked = true;
		}
		// Only the weapon and overdrive cheats reach this point with a type name.
		if (!(cheatType == string.Empty)) {
			foreach (HelicopterData h in unlockedPowerupsListFirstLevels) {
				if (cheatType == h.powerUpType) {
					HelicopterData helicopterData = h;
					// Pressing the same chainable cheat again spawns the next level of what was
					// spawned last, instead of the first level.
					if (lastSpawnedPowerUpByCheat != null && lastSpawnedPowerUpByCheat.powerUpType == cheatType && lastSpawnedPowerUpByCheat.canBeChained && lastSpawnedPowerUpByCheat.nextLevelHelicopterData != null) {
						helicopterData = lastSpawnedPowerUpByCheat.nextLevelHelicopterData;
					}
					PowerUp powerup = createPowerUp(helicopterData);
					powerup.startFlyingToArena();
					lastSpawnedPowerUpByCheat = helicopterData;
					// Afterwards createPowerUp(null) queues a new nextPowerUp in place of the one
					// just spawned.
					createPowerUp(null);
					break;
				}
			}
		}
	}


public void dropCombo() {
	}

	/// <summary>
	/// Only has an effect with refillsOverdriveWhenDamagingWithSmallPropellers. Then each call adds
	/// 16.2 per second (0.27 at 60 frames per second) to dealtDamageLastFrame, which update caps
	/// and moves into special.
	/// </summary>
	public void setPauseComboTimer (float value, float x, float y) {
		if (refillsOverdriveWhenDamagingWithSmallPropellers) {
			dealtDamageLastFrame += 16.2f * timeElapsed;
		}
	}

	public void addPauseComboTimer(float value, float x, float y) {
	}

/// <summary>
/// Base sprite first, then the static player registration, the helper sprites, init, and the body
/// stats. init must run after damageOverlay exists, and the muzzle flashes are built last.
/// </summary>
public void Construct() {
		base.Construct(0f, 0f, null, false);
		// Registers this instance in the static FlxBasic._player.
		FlxBasic._player = this;
		overlapMask = FlxNew.Create<FlxSprite>(false);
		overlapMask.Construct(0f, 0f, null, false);
		// A one-pixel graphic scaled by 10 serves as the collision shape. SATOverlap delegates to
		// it, and draw keeps it on the body's position and angle.
		overlapMask.loadGraphic(Data.instance.SpriteDotffffff, false, false, 0, 0);
		FlxSprite overlapSprite = overlapMask;
		float overlapScale = 10f;
		overlapMask.scaleY = overlapScale;
		overlapSprite.scaleX = overlapScale;
		float overlapMaskScale = 1f;
		overlapMask.maskScale = overlapMaskScale;
		warningOverlapMask = FlxNew.Create<FlxMover>(false);
		warningOverlapMask.Construct(0, 0);
		warningOverlapMask.makeRect(64f, 64f);
		damageOverlay = FlxNew.Create<FlxSprite>(false);
		damageOverlay.Construct(0f, 0f, Data.instance.SpritePlayerDamageOverlay, false);
		damageOverlay.visible = false;
		damageOverlay.checkOnScreen = false;
		FlxSprite overlaySprite = damageOverlay;
		float overlayScale = 1.1f;
		damageOverlay.scaleY = overlayScale;
		overlaySprite.scaleX = overlayScale;
		// init loads the sprite sheet and builds the propeller, power-up lists and weapons. The
		// stats set after it use the loaded graphic.
		init();
		maskScale = 0.2f;
		damage = 5f;
		isReducingDamageOverTime = true;
		tag = Tags.PLAYER;
		checkOnScreen = (overlapMask.checkOnScreen = false);
		isPlayer = true;
		angle = 270f;
		// One base update right after setup, with the facing angle at 270, the same angle aim uses
		// while shooting is disabled.
		base.update();
		muzzleFlashSprite1 = FlxNew.Create<MuzzleFlash>(false);
		muzzleFlashSprite1.Construct();
		muzzleFlashSprite2 = FlxNew.Create<MuzzleFlash>(false);
		muzzleFlashSprite2.Construct();
	}

	protected void cheats() {
	}

	
/// <summary>
/// Replaces the static weapon type list and WeaponBox.weaponNames. Five types are equipped
/// (Minigun, LaserCannon, MissileLauncher, Shotgun, FireGun), but only the first four get a name in
/// weaponNames.
/// </summary>
protected void InitWeapons() {
		equippedWeaponTypes = new System.Collections.Generic.List<System.Type>();
		WeaponBox.weaponNames = new Chance<string> (new System.Collections.Generic.List<string>(), true);
		equippedWeaponTypes.Add(typeof(Minigun));
		WeaponBox.weaponNames.addChance(Weapon.MINIGUN);
		// init calls this after setPowersFromUpgrade(false), so these levels of 1 stand until the
		// next setPowersFromUpgrade resets them.
		firegunLevel = laserLevel = missilesLevel = shotgunLevel = grenadesLevel = 1;
		equippedWeaponTypes.Add(typeof(LaserCannon));
		WeaponBox.weaponNames.addChance(Weapon.LASER);
		equippedWeaponTypes.Add(typeof(MissileLauncher));
		WeaponBox.weaponNames.addChance(Weapon.MISSILES);
		equippedWeaponTypes.Add(typeof(Shotgun));
		WeaponBox.weaponNames.addChance(Weapon.SHOTGUN);
		equippedWeaponTypes.Add(typeof(FireGun));
	}

	/// <summary>
	/// Calls data.init and skips entries that are neither unlocked nor auto-unlocked. Power-ups go
	/// into unlockedPowerupsList and all others into unlockedConstantUpgradedList.
	/// </summary>
	private void addHelicopterDataPowerToList(HelicopterData data) {
		data.init(0f);
		if (data.isUnlocked || data.autoUnlocked) {
			// The base pack is not stored itself. Its child objects are forced unlocked and then
			// sorted recursively.
			if (data.name == "upgrade_powerup_base_pack") {
				for (int i = 0; i < data.transform.childCount; i++) {
					HelicopterData childData = data.transform.GetChild(i).GetComponent<HelicopterData>();
					childData.autoUnlocked = childData.isUnlocked = true;
					addHelicopterDataPowerToList(childData);
				}
			} else if (data.isPowerUp) {
				unlockedPowerupsList.Add(data);
				// Each name in the saved tutorial list that matches marks this power-up as a
				// running tutorial, zeroes its collectedCount and adds it to
				// newUnlockedPowerUpsList once per match.
				if (tutorialPowerUpsList != null) {
					foreach (string stringPowerup in tutorialPowerUpsList) {
						if (stringPowerup == data.name) {
							data.isTutorialRunning = true;
							data.collectedCount = 0;
							newUnlockedPowerUpsList.Add(data);
						}
					}
				}
			} else {
				unlockedConstantUpgradedList.Add(data);
			}
		}	
	}

/// <summary>
/// Order matters: skin and graphics, propeller, power-up lists and their pruning, Chance pools,
/// upgrades, then weapons and HUD helpers. resetUpgrades needs the propeler created above, and
/// mainWeapon must exist before anything calls switchWeapon.
/// </summary>
protected void init() {
		Data.instance.setChopperPreviews();
		// The saved chopper skin index picks the sprite sheet and must be a valid index into
		// SpritePlayerChoppers.
		int playerChopperIndexFromMenu = saveData.read<int>(SaveData.CHOPPER_SKIN_INDEX);
		Sprite[] startSpriteSheet = Data.instance.SpritePlayerChoppers[playerChopperIndexFromMenu];
		Data.instance.SpritePlayer = startSpriteSheet;
		loadGraphic(Data.instance.SpritePlayer, false, false, 0, 0);
		var list = new List<int>();
		list.Add(0);
		// Single-frame animations "0" and "1". draw later plays whichever of these names the
		// propeller's animation has.
		animation.add("0", list, 30, true);
		var list2 = new List<int>();
		list2.Add(1);
		animation.add("1", list2, 30, true);
		animation.play("0", false, 0);
		specialOverlay = FlxNew.Create<PlayerSpecialGlow>(false);
		specialOverlay.Construct();
		specialOverlay.checkOnScreen = false;
		propeler = FlxNew.Create<Propeler>(false);
		propeler.Construct();
		
		unlockedPowerupsList = new System.Collections.Generic.List<HelicopterData>();
		unlockedConstantUpgradedList = new System.Collections.Generic.List<HelicopterData>();
		unlockedPowerupsListFirstLevels = new System.Collections.Generic.List<HelicopterData>();
		unlockedPowerupsListMaxLevels = new System.Collections.Generic.List<HelicopterData>();

		newUnlockedPowerUpsList = new System.Collections.Generic.List<HelicopterData>();
		// A null or empty value leaves tutorialPowerUpsList null, so no entry is marked as a
		// tutorial.
		string usedPowerups = saveData.read<string>(SaveData.POWERUP_NEW);
		if (usedPowerups != null && usedPowerups != string.Empty) {
			tutorialPowerUpsList = usedPowerups.Split('|');
		}

		for (int ii = 0; ii < Global.instance.powerupsDataList.transform.childCount; ii++) {
			HelicopterData data = Global.instance.powerupsDataList.transform.GetChild(ii).GetComponent<HelicopterData>();
			addHelicopterDataPowerToList(data);
		}

		if (newUnlockedPowerUpsList.Count > 0) {			
			newUnlockedPowerUpsChances = new Chance<HelicopterData> (newUnlockedPowerUpsList, true);
		}
		// Evolve and remove pass. When an entry evolves from another listed entry, it takes over
		// that entry's next level, predecessors pointing to the old entry are redirected to it,
		// and the old entry is removed.
		for (int ii = 0; ii < unlockedPowerupsList.Count; ii++) {
			HelicopterData data = (HelicopterData)unlockedPowerupsList [ii];
			if (data.evolvesFrom != null) {
				bool hasErased = false;
				for (int ij = 0; ij < unlockedPowerupsList.Count; ij++) {
					HelicopterData upData = (HelicopterData)unlockedPowerupsList [ij];
					if (upData == data.evolvesFrom) {
						// Example: with [A1, A2, B], where B evolves from A1 and A1.next is A2,
						// B.next becomes A2, anything pointing to A1 now points to B, and the list
						// becomes [A2, B].
						data.nextLevelHelicopterData = data.evolvesFrom.nextLevelHelicopterData;
						for (int ij1 = 0; ij1 < unlockedPowerupsList.Count; ij1++) {
							HelicopterData upData2 = (HelicopterData)unlockedPowerupsList [ij1];
							if (upData2.nextLevelHelicopterData == upData) {
								upData2.nextLevelHelicopterData = data;
							}
						}

						unlockedPowerupsList.Remove(upData);
						hasErased = true;
					}
				}
				// After a removal, ii goes back to 0, and the loop's increment then continues the
				// scan from index 1.
				if (hasErased) {
					ii = 0;
				}
			}
			// removesPowerUp drops the named entry from the unlocked list.
			if (data.removesPowerUp != null) {
				bool hasErased = false;
				for (int ij = 0; ij < unlockedPowerupsList.Count; ij++) {
					HelicopterData upData = (HelicopterData)unlockedPowerupsList [ij];
					if (upData == data.removesPowerUp) {
						unlockedPowerupsList.Remove(upData);
						hasErased = true;
					}
				}
				if (hasErased) {
					ii = 0;
				}
			}
		}

		// Merge pass: for each constant upgrade, pair i of mergePairsA and mergePairsB is merged
		// when both entries are still unlocked. mergePairsB needs at least as many entries as
		// mergePairsA.
		for (int ii = 0; ii < unlockedConstantUpgradedList.Count; ii++) {
			HelicopterData constantUpgrade  = (HelicopterData)unlockedConstantUpgradedList [ii];

			for (int ij = 0; ij < constantUpgrade.mergePairsA.Count; ij++) {


				HelicopterData upgradeDataA = null;
				HelicopterData upgradeDataB = null;
				if ((constantUpgrade.mergePairsA [ij] as HelicopterData) != null) {
					for (int ij1 = 0; ij1 < unlockedPowerupsList.Count; ij1++) {
						HelicopterData upData = (HelicopterData)unlockedPowerupsList [ij1];
						if (upData == (constantUpgrade.mergePairsA [ij] as HelicopterData)) {
							upgradeDataA = upData;
							break;
						}
					}
				}

				// The B side is looked up only among unlocked power-ups. Its upgrades are appended
				// to A's.
				if ((constantUpgrade.mergePairsB [ij] as HelicopterData) != null) {
					for (int ij1 = 0; ij1 < unlockedPowerupsList.Count; ij1++) {
						HelicopterData upData = (HelicopterData)unlockedPowerupsList [ij1];
						if (upData == (constantUpgrade.mergePairsB [ij] as HelicopterData)) {
							upgradeDataB = upData;
							break;
						}
					}
				}

				if (upgradeDataA != null && upgradeDataB != null) {
					foreach (UpgradeData u in upgradeDataB.upgrades) {
						upgradeDataA.upgrades.Add(u);
					}
					// The merged type is the two names joined; for example MINIGUN and NUKE give
					// MINIGUNNUKE. B is then removed.
					upgradeDataA.powerUpType = upgradeDataA.powerUpType + upgradeDataB.powerUpType;
					unlockedPowerupsList.Remove(upgradeDataB);
				}
			}
		}
		List<string> foundPowerUps = new System.Collections.Generic.List<string>();

		// The first occurrence of each type becomes its first level. MINIGUNNUKE is not recorded,
		// so the max-level pass skips it too.
		for (int ii = 0; ii < unlockedPowerupsList.Count; ii++) {
			HelicopterData data = (HelicopterData)unlockedPowerupsList [ii];
			if (!foundPowerUps.Contains(data.powerUpType) && data.powerUpType != "MINIGUNNUKE") {
				unlockedPowerupsListFirstLevels.Add(data);
				foundPowerUps.Add(data.powerUpType);
			}
		}

		// For each type found, the last matching entry in list order becomes its max level.
		for (int ii = 0; ii < foundPowerUps.Count; ii++) {
			string powerupName = foundPowerUps [ii];
			if (powerupName == "RANDOM" || powerupName == "FULLSPECIAL" || powerupName == "MINIGUNNUKE" ) { 
				continue;
			}

			HelicopterData lastUnlockedHD = null;
			for (int ij = 0; ij < unlockedPowerupsList.Count; ij++) {
				HelicopterData data = (HelicopterData)unlockedPowerupsList [ij];
				if (data.powerUpType == powerupName) {
					lastUnlockedHD = data;
				}
			}
			if(lastUnlockedHD != null) {
				unlockedPowerupsListMaxLevels.Add(lastUnlockedHD);
			}
		}

		// Built only after all pruning, so the pools hold the final entries.
		unlockedPowerupsListFirstLevelsChances = new Chance <HelicopterData> (unlockedPowerupsListFirstLevels, true);
		unlockedPowerupsListMaxLevelsChances = new Chance <HelicopterData> (unlockedPowerupsListMaxLevels, true);
		unlockedPowerupsListAllLevelsChances = new Chance <HelicopterData> (unlockedPowerupsList, true);

		minigunLevel = 0;
		resetUpgrades();
		setPowersFromUpgrade(false);
		// resetUpgrades has set MAX_SPECIAL to 40, so the meter starts at 20.
		special = MAX_SPECIAL / 2f;
		InitWeapons();
		weapons = new System.Collections.Generic.List<Weapon>();
		// Builds one weapon per equipped type, in list order. A type with no branch here would add
		// null.
		for (int j = 0; j < equippedWeaponTypes.Count; j++) {
			System.Type type = equippedWeaponTypes[j];
			global::Weapon weapon = null;
			if (type == typeof(Minigun)) {
				weapon = FlxNew.Create<Minigun>(false);
				(weapon as Minigun).Construct();
			} else if (type == typeof(LaserCannon)) {
				weapon = FlxNew.Create<LaserCannon>(false);
				(weapon as LaserCannon).Construct();
			} else if (type == typeof(MissileLauncher)) {
				weapon = FlxNew.Create<MissileLauncher>(false);
				(weapon as MissileLauncher).Construct();
			} else if (type == typeof(Shotgun)) {
				weapon = FlxNew.Create<Shotgun>(false);
				(weapon as Shotgun).Construct();
			} else if (type == typeof(FireGun)) {
				weapon = FlxNew.Create<FireGun>(false);
				(weapon as FireGun).Construct();
			}
			weapons.Add(weapon);
		}
		// weapons[0] is the Minigun, because InitWeapons adds it first.
		mainWeapon = weapons[0];
		mainWeapon.weaponParent = this;
		ammoText = FlxNew.CreateText<GameText>(false);
		ammoText.Construct(0f, 0f, 20f, System.Convert.ToString(ammo), 16, "center", 0u, string.Empty, (BlendModes.BlendMode)0);
		cursor = FlxNew.Create<FlxSprite>(false);
		cursor.Construct(0f, 0f, null, false);
		cursor.loadGraphic(Data.instance.SpriteCursor, true, false, 0, 0);
		// Frames "0" to "9" are registered. updateAmmo plays frames 0 to 8 according to the ammo
		// fraction.
		for (int k = 0; k < 10; k++) {
			var list3 = new List<int>();
			list3.Add(k);
			cursor.animation.add(System.Convert.ToString(k), list3, 30, true);
		}
		// Parks the cursor far off screen until something moves it.
		cursor._x = -1000f;
		cursor._y = -1000f;
		// A fresh empty pool, so totalDifferentPowerups is computed from an empty list here.
		PowerUp.powerupTypeChance = new Chance<string> (new System.Collections.Generic.List<string>(), true);
		PowerUp.totalDifferentPowerups = PowerUp.powerupTypeChance.getMaxLength();
		hitSprite = FlxNew.Create<FlxSprite>(false);
		hitSprite.Construct(0f, 0f, Data.instance.SpriteWeakSpot, false);
	}
/// <summary>
/// Recycles a pooled PowerUp, sets its data (null leaves the choice to setPowerUp), starts it at
/// the menu frame and sends it toward a clamped point 200 units from the player toward the screen
/// centre. It then replaces nextPowerUp.
/// </summary>
public PowerUp createPowerUp(HelicopterData powerUpForRankingUp = null) {
		// With no unlocked power-ups, nothing is queued and callers receive null.
		if (unlockedPowerupsList.Count == 0) {
			return null;
		}
		PowerUp powerUp = game.powerUps.recycleFromThis(0);
		if (!powerUp._constructed) {
			powerUp.Construct();
		}
		powerUp.reset();
		powerUp.setPowerUp(powerUpForRankingUp);
		// Angle from the player toward FlxG.center. The radius below works out to 200.
		float starAngle = player.angleTowards (FlxG.center, FlxG.center);
		float radius =200f + 0f * scaleclamp (game.player.powerAmmoComboLevel, 0, 5f, 0f, 400f);
		float px = player._x + lengthdir_x (radius, starAngle);
		float py = player._y + lengthdir_y (radius, starAngle);
		float limitPlace = 50f;
		// Both axes are clamped to [50, FlxG.height - 50]. For example, a target x of 20 becomes
		// 50, and with a height of 580 a target y of 560 becomes 530.
		if (px < limitPlace) {
			px = limitPlace;
		}
		if (px > FlxG.height - limitPlace) {
			px = FlxG.height - limitPlace;
		}
		if (py < limitPlace) {
			py = limitPlace;
		}
		if (py > FlxG.height - limitPlace) {
			py = FlxG.height - limitPlace;
		}

		// The power-up starts at the menu frame and gets its arena point as the target.
		powerUp._x = game.menu.framePowerUp._x;
		powerUp._y = game.menu.framePowerUp._y;
		powerUp.setTargetPosition (px, py);

		// Shown at 1.5 scale, paused on frame 1 of its current animation.
		powerUp.scaleX = powerUp.scaleY = 1.5f;

		powerUp.animation.play (powerUp.animation.name, true, 1);
		powerUp.animation.pause ();
		game.menu.nextPowerUpGroup.add(powerUp);
		// The previous queued power-up is hidden and removed from the group before the new one
		// takes its place.
		if (nextPowerUp != null) {
			nextPowerUp.exists = false;
			game.menu.nextPowerUpGroup.remove(nextPowerUp, false);
			nextPowerUp = null;
		}

		nextPowerUp = powerUp;
		return powerUp;
	}
/// <summary>
/// update calls this every gameplay frame after the special meter.
/// </summary>
public void updatePowerAmmo() {
		if (powerAmmo > maxPowerAmmo) {
			powerAmmo = maxPowerAmmo;
		}
		// While power ammo is above 0, a pending collected power-up is applied here on the next
		// frame.
		if (powerAmmo > 0f) {
			if (collectedPowerUp != null) {
				setPowersFromUpgrade(true);
				collectedPowerUp = null;
			}
			// Power ammo drains only while shooting.
			if (!isShooting) {
				return;
			}
			// Lower power-up levels drain slower: level 0 uses 0.7, level 1 uses 0.8, and level 2
			// or higher uses 1. A negative level matches none of these and keeps 1.
			float consumeMulti = 1f;
			float levelInNumber = PowerUp.lastSelectedPowerUpLevel;
			if (levelInNumber == 0) {
				consumeMulti *= 0.7f;
			} else if (levelInNumber == 1) {
				consumeMulti *= 0.8f;
			} else if (levelInNumber >= 2) {
				consumeMulti *= 1f;
			}
			// Example: ammoConsumeSpeed 0.5 at level 0 drains 0.35 per second, so a full 1.5 lasts
			// about 4.3 seconds of shooting.
			powerAmmo = powerAmmo - mainWeapon.ammoConsumeSpeed * consumeMulti * timeElapsed;
			// When power ammo runs out, upgrades are rebuilt from the permanent ones and the
			// minigun comes back at level 0. The level is set both before and after the switch,
			// since the switch re-equips with its default level.
			if (powerAmmo <= 0f) {
				if (lastSelectedPowerUp != null && nextPowerUp.selectedPowerUp.powerUpType == lastSelectedPowerUp.powerUpType) {

				}
				setPowersFromUpgrade(false);
				mainWeapon.weaponLevel = 0;
				switchWeapon(Weapon.MINIGUN);
				mainWeapon.weaponLevel = 0;
			}
		}
	}
	/// <summary>
	/// Restores the base stats before upgrades are parsed again. The upgrade_* flags and
	/// refillsOverdriveWhenDamagingWithSmallPropellers are not cleared here, so once parsed they
	/// stay set for the rest of this Player's life.
	/// </summary>
	public void resetUpgrades() {
		constantSuperSpeed = false;
		minigunLevel = 0;
		// -1 means not equipped, because setPowersFromUpgrade checks laser, shotgun and missiles
		// with > -1. firegunLevel uses 0 for off and is checked with > 0.
		laserLevel = shotgunLevel = missilesLevel = grenadesLevel = -1;
		magnetLevel = regenHealthLevel = dronLevel = spreadLevel = superLevel = nukeLevel = healthPacksLevel = 0;
		maxHealthLevel = maxAmmoLevel = 0;
		// The shared multiplier tables below are indexed directly: index 1 gives 0.92 and index 0
		// of the aim table gives 450.
		radarLevel = 2;
		specialRegenLevel = 0f;
		specialLevel = 1;
		comboLevel = 1;
		propelerSpreadLevel = 1;
		if (comboLevel > 1) {
			randomPowerUpOnStartLevel = 1;
		}
		health = (MAX_HEALTH = 100);
		// 1600 × 0.92 = 1472.
		MOVE_SPEED = 1600f * new System.Collections.Generic.List<float>
		{
			0.84f,
			0.92f,
			1f
		}[1];
		// 380 × 0.92 = 349.6. move overwrites maxSpeed with 322 on each call.
		maxSpeed = 380f * new System.Collections.Generic.List<float>
		{
			0.84f,
			0.92f,
			1f
		}[1];
		// 450 is the lowest aim speed in the table. upgrade_aim_max and upgrade_pentagun pick 900
		// from it.
		AIM_SPEED = new System.Collections.Generic.List<int>
		{
			450,
			600,
			900
		}[0];

		MAX_AMMO = 20f;
		if (maxAmmoLevel >= 2) {
			MAX_AMMO = 30f;
		}
		ammo = MAX_AMMO;
		SINGLE_SPECIAL_VALUE = 20;
		// Two units of SINGLE_SPECIAL_VALUE give a MAX_SPECIAL of 40.
		MAX_SPECIAL = (float)(SINGLE_SPECIAL_VALUE * 2);
		MAGNET_STRENGTH = new System.Collections.Generic.List<float>
		{
			0f,
			3f,
			3f
		}[0];
		MONEY_MULTI = 0f;
		
		propelerCostMulti = 2.25f;
		propelerDamageMulti = 1f;
		firegunLevel = 0;
		spawnsFireWhenGrinding = false;
		superLevel =  0;
		spreadLevel = 0;
		deflectBulletsWithBody = deflectedBulletsDealDamage = false;
		// lives is refilled from maxLives only on the first call.
		if (!livesSet) {
			lives = maxLives;
			livesSet = true;
		}
		// Infinity, so health regeneration stays off until a regen upgrade lowers it.
		HEALTH_REGEN_SPEED = UMath.Infinity;
		POISON_REGEN_SPEED = 0f;
		autoAims = false;
		instantDeathFromBullets = false;
		upgradeSpawningMulti = 1f;
		infiniteSpread = false;
		infiniteSuper = false;
		superAmmo = 0f;
		spreadAmmo = 0f;
		spawnsSmoke = false;
		spawnsSmokeWhenGrinding = false;
		enemiesCreateExplosionOnDeath = false;
		// Exactly reverses upgrade_wide_propeller: 40 is subtracted, and dividing by 0.75 undoes
		// the earlier multiplication.
		if (widePropellerApplied) {
			propeler.propelerMaximumSize -= 40f;
			propeler.damageBalanceTweak /= 0.75f;
			widePropellerApplied = false;
		}
	}
	/// <summary>
	/// Needs a non-random, chainable last selection and some power ammo left. An unlocked next
	/// level gives true; otherwise the result is a coin flip, so two calls can disagree.
	/// </summary>
	public bool isThereHigherRankingPowerUp() {
		if (!lastPowerUpWasRandom && lastSelectedPowerUp != null && powerAmmo > 0f && lastSelectedPowerUp.canBeChained) {
			if (lastSelectedPowerUp.nextLevelHelicopterData != null) {
				if (lastSelectedPowerUp.nextLevelHelicopterData.isUnlocked || lastSelectedPowerUp.nextLevelHelicopterData.autoUnlocked) {
					return true;
				}
			}
			// Random fallback: true with probability of about one half.
			if (UMath.random () > 0.5f) {
				return true;
			}
			return false;
		}
		return false;
	}
	/// <summary>
	/// Same rule for a given power-up. RANDOM types and non-chainable entries give false; an
	/// unlocked next level gives true, otherwise a coin flip.
	/// </summary>
	public bool isThereHigherRankingPowerUp(HelicopterData testedPowerUp) {
		if (testedPowerUp.powerUpType != "RANDOM" && testedPowerUp.canBeChained) {
			if (testedPowerUp.nextLevelHelicopterData != null) {
				if (testedPowerUp.nextLevelHelicopterData.isUnlocked || testedPowerUp.nextLevelHelicopterData.autoUnlocked) {
					return true;
				}
			}
			if (UMath.random () > 0.5f) {
				return true;
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// Linear search by object name over the unlocked power-ups. Returns the first match, or null.
	/// </summary>
	public HelicopterData getPowerUpByName(string name) {
		for (int i = 0; i < unlockedPowerupsList.Count; i++) {
			if (unlockedPowerupsList [i].name == name) {
				return unlockedPowerupsList [i];
			}
		}
		return null;
	}

	/// <summary>
	/// Chains to the last selection's next level when that is possible. Otherwise it draws from the
	/// all-levels pool, and on the fresh-draw path the entry must pass its spawnRate counter.
	/// </summary>
	public HelicopterData selectRandomPowerup(){
		HelicopterData result = null;
		// The chaining branch raises powerAmmoComboLevel. If the next level is missing or locked,
		// it takes one unfiltered random draw and breaks the chain.
		if (!lastPowerUpWasRandom && lastSelectedPowerUp != null && powerAmmo > 0f && lastSelectedPowerUp.canBeChained) {
			if (lastSelectedPowerUp.nextLevelHelicopterData != null && (lastSelectedPowerUp.nextLevelHelicopterData.isUnlocked || lastSelectedPowerUp.nextLevelHelicopterData.autoUnlocked)) {
				result = lastSelectedPowerUp.nextLevelHelicopterData;
				powerAmmoComboLevel++;
			} else {
				result = unlockedPowerupsListAllLevelsChances.getRndElement (true);
				powerAmmoComboLevel = 0;
				lastSelectedPowerUp = null;
			}
		} else {
			// An entry is accepted only on the draw where its spawnCounter reaches spawnRate. For
			// example, spawnRate 3 accepts an entry on its third draw. The loop needs some entry
			// that can still reach its spawnRate by counting up.
			bool spawnable = false;
			while (!spawnable) {
				result = unlockedPowerupsListAllLevelsChances.getRndElement (true);
				result.spawnCounter++;
				// The counter goes back to 0 when the entry is accepted, so the count starts
				// again.
				if (result.spawnRate == result.spawnCounter) {
					spawnable = true;
					result.spawnCounter = 0;
				}
			}
			powerAmmoComboLevel = 0;
			lastSelectedPowerUp = null;
		}
		// The random-high-level marker affects only this one selection.
		lastPowerUpWasRandom = false;
		return result;
	}

	/// <summary>
	/// Only stores the power-up. updatePowerAmmo applies it once power ammo is above 0.
	/// </summary>
	public void collectPowerUp(HelicopterData powerup) {
		collectedPowerUp = powerup;
		lastSelectedPowerUp = powerup;
	}

	/// <summary>
	/// Resets first, then applies the constant upgrades in list order, then, if asked, the
	/// collected power-up. A later name overrides an earlier one, so a power-up's
	/// upgrade_long_duration_propeler replaces a constant upgrade_strong_propeler.
	/// </summary>
	public void setPowersFromUpgrade(bool isPowerup = true) {
		resetUpgrades();
		// Every constant upgrade is parsed again on each call, including those with side effects
		// such as nuke release.
		for (int j = 0; j < unlockedConstantUpgradedList.Count; j++) {
			HelicopterData upgradeData = (HelicopterData)unlockedConstantUpgradedList[j];
			List<string> us = new System.Collections.Generic.List<string>();
			for (int k = 0; k < upgradeData.upgrades.Count; k++) {
				us.Add (upgradeData.upgrades [k].name);
			}
			parseUpgradeNamesIntoUpgrades(us);
		}
		// Needs collectedPowerUp to be set when isPowerup is true.
		if (isPowerup) {			
			List<string> upgradesNames = new System.Collections.Generic.List<string>();
			for (int k = 0; k < collectedPowerUp.upgrades.Count; k++) {
				upgradesNames.Add (collectedPowerUp.upgrades [k].name);
			}
			parseUpgradeNamesIntoUpgrades(upgradesNames);
			// Weapon priority: laser, then missiles, then shotgun, then firegun, and the minigun
			// otherwise, each at its parsed level.
			if (this.laserLevel > -1) {
				this.switchWeapon(Weapon.LASER, this.laserLevel);
			} else if (this.missilesLevel > -1) {
				this.switchWeapon(Weapon.MISSILES, this.missilesLevel);
			} else if (this.shotgunLevel > -1) {
				this.switchWeapon(Weapon.SHOTGUN, this.shotgunLevel);
			} else if (this.firegunLevel > 0) {
				this.switchWeapon(Weapon.FIREGUN, this.firegunLevel);
			} else {
				this.switchWeapon(Weapon.MINIGUN, this.minigunLevel);
			}	
		}
	}

	/// <summary>
	/// Returns the first first-level entry with the same powerUpType, or null when none matches.
	/// </summary>
	private HelicopterData findPowerUpOfSameTypeAndLowestLevel (HelicopterData type) {
		for (int ii = 0; ii < unlockedPowerupsListFirstLevels.Count; ii++) {
			HelicopterData hd = (HelicopterData)unlockedPowerupsListFirstLevels [ii];
			if (hd.powerUpType == type.powerUpType) {
				return hd;
			}
		}
		return null;
	}

	/// <summary>
	/// Applies each upgrade name by setting fields. Null names and unknown names are skipped, and
	/// names are handled in list order.
	/// </summary>
	private void parseUpgradeNamesIntoUpgrades(List<string> upgradesNames) {
		List<string> names = upgradesNames;
		for (int i = 0; i < names.Count; i++) {
			string upgradeName = names[i];
			if (upgradeName != null) {
				switch (upgradeName) {
					// Draws a max-level power-up and parses its upgrade names in place, so its
					// weapon levels feed into setPowersFromUpgrade's weapon choice.
					case "upgrade_random_high_level_powerup":
						lastPowerUpWasRandom = true;
						HelicopterData hd = unlockedPowerupsListMaxLevelsChances.getRndElement(true);	
						List<string> highUpgradedHD = new System.Collections.Generic.List<string>();
						for (int k = 0; k < hd.upgrades.Count; k++) {
							highUpgradedHD.Add (hd.upgrades [k].name);
						}
						parseUpgradeNamesIntoUpgrades (highUpgradedHD);
						break;
					// The propeller cost and damage pairs overwrite each other, so only the last
					// one parsed counts.
					case "upgrade_long_duration_propeler":
						this.propelerCostMulti = 0.75f;
						this.propelerDamageMulti = 0.5f;
						break;
					case "upgrade_strong_propeler":
						this.propelerCostMulti = 1.75f;
						this.propelerDamageMulti = 2.4f;
						break;
				case "upgrade_gain_special_from_small_propellers_damage":
					this.refillsOverdriveWhenDamagingWithSmallPropellers = true;
					break;
				case "upgrade_special_2xlonger_when_touching_gas":
						this.upgrade_special_2xlonger_when_touching_gas = true;
						break;
					case "upgrade_deflecting_bullets_gives_points":
						this.upgrade_deflecting_bullets_gives_points = true;
						break;
					case "upgrade_explosions_give_score_when_they_destroy_bullets":
						this.upgrade_explosions_give_score_when_they_destroy_bullets = true;
						break;
					case "upgrade_minigun_nukes_combined":
						this.upgrade_minigun_nukes_combined = true;
						break;

					case "upgrade_missiles_destroy_poison_gas":
						this.upgrade_missiles_destroy_poison_gas = true;
						break;			

				case "upgrade_overdrive_combo_freeze":
					this.upgrade_overdrive_combo_freeze = true;
					break;
					case "upgrade_after_hit_full_overdrive":
						this.upgrade_after_hit_full_overdrive = true;
						break;
					case "upgrade_regen_special_slightly_when_not_shooting":
						this.upgrade_regen_special_slightly_when_not_shooting = true;
						break;
					case "upgrade_powerup_full_overdrive":
						// Fills the meter through the shared player reference.
						this.upgrade_powerup_full_overdrive = true;
						player.special = MAX_SPECIAL;
						break;
					case "upgrade_ally_combo":
						this.upgrade_ally_combo = true;
						break;
					case "upgrade_firegun":
						this.firegunLevel = 1;
						break;
					case "upgrade_trickster_lvl1":
						this.minigunLevel = 0;
						this.shotgunLevel = this.missilesLevel = this.laserLevel = 2;
						break;
					case "upgrade_minigun_lvl1":
						this.minigunLevel = 0;
						break;
					case "upgrade_minigun_lvl2":
						this.minigunLevel = 1;
						break;
					case "upgrade_minigun_lvl3":
						this.minigunLevel = 2;
						break;
					case "upgrade_propeler_fire_generator":
						this.spawnsFireWhenGrinding = true;
						break;
					case "upgrade_laser_lvl1":
						this.laserLevel = 0;
						break;
					case "upgrade_laser_lvl2":
						this.laserLevel = 1;
						break;
					case "upgrade_laser_lvl3":
						this.laserLevel = 2;
						break;
					case "upgrade_missiles_lvl1":
						this.missilesLevel = 1;
						break;
					case "upgrade_missiles_lvl2":
						this.missilesLevel = 2;
						break;
					case "upgrade_missiles_lvl3":
						this.missilesLevel = 3;
						break;
					case "upgrade_shotgun_lvl1":
						this.shotgunLevel = 1;
						break;
					case "upgrade_shotgun_lvl2":
						this.shotgunLevel = 2;
						break;
					case "upgrade_shotgun_lvl3":
						this.shotgunLevel = 3;
						break;
					case "upgrade_super":
						this.superLevel = 1;
						this.infiniteSuper = true;
						this.superAmmo = 30f;
						break;
					case "upgrade_spread":
						this.spreadLevel = 1;
						this.spreadAmmo = 30f;
						this.infiniteSpread = true;
						break;
					// Sets several weapons to high levels and raises aim speed to 900 and move
					// speed to 1600 × 1 = 1600.
					case "upgrade_pentagun":
						this.spreadLevel = 1;
						this.superLevel = 1;
						this.nukeLevel = 2;
						this.minigunLevel = 2;
						this.laserLevel = this.missilesLevel = 2;
						this.AIM_SPEED = new System.Collections.Generic.List<int>
						{
							450,
							600,
							900
						}[2];
						this.MOVE_SPEED = 1600f * new System.Collections.Generic.List<float>
						{
							0.84f,
							0.92f,
							1f
						}[2];
						break;
					case "upgrade_deflect_bullets_with_body":
						this.deflectBulletsWithBody = true;
						break;
					// Sets both lives and maxLives, which refills lives every time this name is
					// parsed.
					case "upgrade_health_max_2":
						this.lives = (this.maxLives = 2);
						break;
					case "upgrade_health_max_1":
						this.lives = (this.maxLives = 1);
						break;
					case "upgrade_health_max_5":
						this.lives = (this.maxLives = 5);
						break;

					case "upgrade_special_super_speed":
						this.speedUpWhileUsingSpecial = true;
						break;
					case "upgrade_regen_10s":
						this.HEALTH_REGEN_SPEED = 8f;
						break;
					case "upgrade_poison_10s":
						this.POISON_REGEN_SPEED = 20f;
						break;
					case "upgrade_aim_max":
						this.AIM_SPEED = new System.Collections.Generic.List<int>
						{
							450,
							600,
							900
						}[2];
						break;
					case "upgrade_auto_aim":
						this.autoAims = true;
						break;
					case "upgrade_low_aim":
						this.AIM_SPEED = 100;
						break;
					case "upgrade_achilles_heel":
						this.instantDeathFromBullets = true;
						break;
					case "upgrade_propeler_deflected_damages_enemies":
						this.deflectedBulletsDealDamage = true;
						break;
					case "upgrade_release_nuke_when_hit":
						this.releaseNukeWhenHit = true;
						break;
					// Each nuke level releases a nuke at once, on every parse, including each
					// setPowersFromUpgrade call made while it is a constant upgrade.
					case "upgrade_nuke_lvl1":
						
						this.nukeLevel = 1;
						this.releaseNukePowerup();
						break;
					case "upgrade_nuke_lvl2":
						this.nukeLevel = 2;
						this.releaseNukePowerup();
						break;
					case "upgrade_nuke_lvl3":
						this.nukeLevel = 3;
						this.releaseNukePowerup();
						break;
					case "upgrade_health_max_2_with_regen":
						this.HEALTH_REGEN_SPEED = 14f;
						this.lives = (this.maxLives = 2);
						break;
					case "upgrade_high_manouvers":
						this.constantSuperSpeed = true;
						break;
					// 1280 × 0.84 = 1075.2 acceleration, with a higher maxSpeed of 440.
					case "upgrade_highmax_slow_acceleration":
						this.MOVE_SPEED = 1280f * new System.Collections.Generic.List<float>
						{
							0.84f,
							0.92f,
							1f
						}[0];
						this.maxSpeed = 440f;
						break;
					case "upgrade_enemies_spawn_increased":
						this.upgradeSpawningMulti = 1.5f;
						break;
					case "upgrade_shortsight":
						this.radarLevel = 0;
						break;
					case "upgrade_constant_spread":
						this.infiniteSpread = true;
						this.spreadAmmo = 30f;
						break;
					case "upgrade_constant_super":
						this.infiniteSuper = true;
						this.superAmmo = 30f;
						this.superLevel = 1;
						break;
					case "upgrade_smoke_spawner":
						this.spawnsSmoke = true;
						break;
					case "upgrade_smoke_while_grinding":
						this.spawnsSmokeWhenGrinding = true;
						break;
					case "upgrade_all_enemies_explode":
						this.enemiesCreateExplosionOnDeath = true;
						break;
					// Applied once: widens the propeller by 40 and multiplies its damage tweak
					// by 0.75. resetUpgrades undoes it.
					case "upgrade_wide_propeller":
						if (!this.widePropellerApplied) {
							this.propeler.propelerMaximumSize += 40f;
							this.propeler.damageBalanceTweak *= 0.75f;
							this.widePropellerApplied = true;
						}
						break;
				}
			}
		}
	}
	/// <summary>
	/// Spawns a pooled nuke explosion at the player. Its size depends on nukeLevel, and it also
	/// shakes the camera and makes a water splash.
	/// </summary>
	private void releaseNukePowerup() {
		PowerUpNukeExplosion powerupNukeExplosion = game.powerUpNukeExplosions.recycleFromThis(0);
		if (!powerupNukeExplosion._constructed) {
			powerupNukeExplosion.Construct();
		}
		powerupNukeExplosion.reset();
		// growSpeed is three times endSize: level 1 gives 1.8 and 5.4, level 2 gives 2.3 and 6.9,
		// level 3 gives 2.8 and 8.4.
		if (nukeLevel == 1) {
			powerupNukeExplosion.endSize = 1.8f;
			powerupNukeExplosion.growSpeed = powerupNukeExplosion.endSize * 3f;
		} else if(nukeLevel == 2) {
			powerupNukeExplosion.endSize = 2.3f;
			powerupNukeExplosion.growSpeed = powerupNukeExplosion.endSize * 3f;
		} else if(nukeLevel == 3) {
			powerupNukeExplosion.endSize = 2.8f;
			powerupNukeExplosion.growSpeed = powerupNukeExplosion.endSize * 3f;
		} else {
			// Other levels still place the explosion, using the sizes reset() left.
			Debug.LogWarning("wrong nuke level");
		}
		powerupNukeExplosion._x = this._x;
		powerupNukeExplosion._y = this._y;
		FlxG.camera.shake(0.01f, 0.3f, null, true, 0);
		game.createWaterSplash(this, powerupNukeExplosion.endSize);
	}
	protected float _ammo;
	/// <summary>
	/// A plain backing field. Clamping and display happen in updateAmmo.
	/// </summary>
	public float ammo {
		get {
			return this._ammo;
		} set {
			this._ammo = value;
		}
	}
	private float _special;
	/// <summary>
	/// Keeps special in [0, MAX_SPECIAL] and refreshes the HUD bar. specialLevel 0 pins it at 0.
	/// </summary>
	public float special {
		get {
			return this._special;
		} set {
			if (this.specialLevel == 0) {
				value = 0f;
			}
			this._special = value;
			// Clamps by assigning through the setter again. For example, setting 50 with a maximum
			// of 40 stores 50, the inner call stores 40 and updates the bar, then the outer call
			// updates the bar again with 40.
			if (this.special > this.MAX_SPECIAL) {
				this.special = this.MAX_SPECIAL;
			} else if (this.special < 0f) {
				this.special = 0f;
			}
			if (game.menu != null) {
				// The bar height is specialBarMulti times the filled fraction; 10 of 40 gives a
				// quarter.
				game.menu.specialBar.scaleY = game.menu.specialBarMulti * this.special / this.MAX_SPECIAL;
				// The bar turns grey while the fraction is below the propeller's activation limit
				// and white otherwise.
				if (this.special / this.MAX_SPECIAL < this.propeler.MINIMUM_SPECIAL_ACTIVATION_LIMIT) {
					game.menu.specialBar.color = 0x777777;
				} else {
					game.menu.specialBar.color = 0xFFFFFF;
				}
			}
		}
	}
/// <summary>
/// Starts a one-second slow-down whenever increaseProximityWithPlayerTimer returns true.
/// </summary>
public void activateWarningSlowDown(FlxSprite dangerObject) {
		if (increaseProximityWithPlayerTimer()) {
			player.slowDownTimer = 1f;
		}
	}
/// <summary>
/// Pressed either on the input device or through the PLAYER_SPECIAL_ACTIVATE control.
/// </summary>
public bool isSpecialPressed {
		get {
			if (Controls.input != null) {
				return Controls.input.isSpecialPressed || Controls.PLAYER_SPECIAL_ACTIVATE;
			}
			return Controls.PLAYER_SPECIAL_ACTIVATE;
		}
	}

	/// <summary>
	/// Maps key combinations to a target angle in degrees: up 270, down 90, left 180, right 0,
	/// up+left 225, up+right 315, down+left 135, down+right 45.
	/// </summary>
	private void checkMovementInputForKeyboard() {
		this.isMovingUp = Controls.PLAYER_MOVE_UP;
		this.isMovingDown = Controls.PLAYER_MOVE_DOWN;
		this.isMovingLeft = Controls.PLAYER_MOVE_LEFT;
		this.isMovingRight = Controls.PLAYER_MOVE_RIGHT;
		float unMoving = -1f;
		float left = 270f;
		float down = 90f;
		float right = 180f;
		float up = 0f;
		float upAndLeft = (left + right) * 0.5f;
		float upAndRight = 315f;
		float downAndLeft = (down + right) * 0.5f;
		float downAndRight = (down + up) * 0.5f;
		float newTargetMovementAngle = unMoving;
		// The left key counts only while hitEdgeIDX is not 0.
		bool notAllowLeft = this.isMovingLeft && this.hitEdgeIDX != 0;
		bool allowRight = this.isMovingRight;
		bool allow = this.isMovingUp;
		bool down2 = this.isMovingDown;
		this.isMovementPressed = true;
		// With three keys the two opposite keys cancel; for example left+right+up gives 270.
		// Opposite pairs alone, all four keys, or no keys give -1 with isMovementPressed false.
		if (notAllowLeft && allowRight && allow && down2) {
			newTargetMovementAngle = unMoving;
			this.isMovementPressed = false;
		} else if (notAllowLeft && allowRight && allow) {
			newTargetMovementAngle = left;
		} else if (notAllowLeft && allowRight && down2) {
			newTargetMovementAngle = down;
		} else if (allow && down2 && allowRight) {
			newTargetMovementAngle = up;
		} else if (allow && down2 && notAllowLeft) {
			newTargetMovementAngle = right;
		} else if (allow && notAllowLeft) {
			newTargetMovementAngle = upAndLeft;
		} else if (allow && allowRight) {
			newTargetMovementAngle = upAndRight;
		} else if (allow && down2) {
			newTargetMovementAngle = unMoving;
			this.isMovementPressed = false;
		} else if (down2 && notAllowLeft) {
			newTargetMovementAngle = downAndLeft;
		} else if (down2 && allowRight) {
			newTargetMovementAngle = downAndRight;
		} else if (notAllowLeft && allowRight) {
			newTargetMovementAngle = unMoving;
			this.isMovementPressed = false;
		} else if (allow) {
			newTargetMovementAngle = left;
		} else if (down2) {
			newTargetMovementAngle = down;
		} else if (notAllowLeft) {
			newTargetMovementAngle = right;
		} else if (allowRight) {
			newTargetMovementAngle = up;
		} else {
			this.isMovementPressed = false;
		}
		this.targetMovementAngle = newTargetMovementAngle;
	}

	/// <summary>
	/// Uses the input device when one exists. Shooting also requires level.enabledShooting.
	/// </summary>
	protected void inputCheck() {
		if (Controls.input != null) {
			this.isMovingUp = Controls.input.isMoveUpPressed;
			this.isMovingDown = Controls.input.isMoveDownPressed;
			this.isMovingLeft = Controls.input.isMoveLeftPressed;
			this.isMovingRight = Controls.input.isMoveRightPressed;
			this.isShooting = (level.enabledShooting && (Controls.input.isShootPressed || Controls.PLAYER_SHOOT) && true);
			this.isMovementPressed = (this.isMovingUp || this.isMovingDown || this.isMovingLeft || this.isMovingRight);
			this.targetMovementAngle = Controls.input.getMovementAngle(transform.position);
			// If the device reports no direction, the keyboard mapping overwrites the flags and
			// the angle.
			if (!this.isMovementPressed) {
				checkMovementInputForKeyboard();
			}
		} else {
			checkMovementInputForKeyboard();
			this.isShooting = (level.enabledShooting && Controls.PLAYER_SHOOT && true);
		}
		this.isMovingHorizontal = (this.isMovingLeft || this.isMovingRight);
		this.isMovingVertical = (this.isMovingUp || this.isMovingDown);
	}

/// <summary>
/// Dequips the current weapon and equips the weapons entry whose tag matches. weaponLevel -1 keeps
/// that weapon's current level.
/// </summary>
public void switchWeapon(string weaponType, int weaponLevel=-1) {
		this.mainWeapon.shootingTimer = 0f;
		this.mainWeapon.onDequip();
		for (int i = 0; i < this.weapons.Count; i++) {
			// With no matching tag, mainWeapon stays the dequipped weapon, but it is still updated
			// below.
			if (this.weapons[i].tag == weaponType) {
				this.mainWeapon = null;
				this.mainWeapon = this.weapons[i];
				this.mainWeapon.weaponParent = this;
				// The level is set before onEquip, so onEquip sees the new level.
				if (weaponLevel != -1) {
					this.mainWeapon.weaponLevel = weaponLevel;
				}
				this.mainWeapon.shootingTimer = 0f;
				this.mainWeapon.onEquip();
				break;
			}
		}
		this.mainWeapon.shootingTimer = 0f;
		this.mainWeapon.update();
		// Every weapon type except the minigun counts as a power-up weapon.
		if (weaponType == Weapon.MINIGUN) {
			isUsingPowerUpWeapon = false;
		} else {
			isUsingPowerUpWeapon = true;
		}
	}
/// <summary>
/// Computes the speed cap and per-frame acceleration, steers or brakes each axis separately, pushes
/// away from any edge being touched, then limits the velocity.
/// </summary>
protected void move() {
		// The cap starts each frame at 322.
		this.maxSpeed = 322f;
		totalVelocity();
		this.multiMotionIncrease = -1f;
		if (this.isMovementPressed && PH.getSmallerAngleDifference(this.targetMovementAngle, getDirection()) > 50f) {
			this.multiMotionIncrease = -1f;
		}
		float propelerMulti = 1.05f;
		if (this.multiMotionIncrease > 0f) {
			propelerMulti *= this.multiMotionIncrease;
		}
		// Touching an edge raises the multiplier from 1.05 to 1.323.
		if (this.hitEdgeIDX != -1 || this.hitEdgeIDY != -1) {
			propelerMulti *= 1.26f;
		}
		this.changeDirectionSpeed = 1.2305f;
		this.changeDirectionSpeed = 1f;
		// constantSuperSpeed only sets a turn speed of 3. Otherwise, in fury mode furyModeMulti
		// scales with furyTimer from 1 to 1.5, or to 2 with speedUpWhileUsingSpecial.
		if (this.propeler.isInFuryMode || this.constantSuperSpeed) {
			if (this.constantSuperSpeed) {
				this.changeDirectionSpeed = 3f;	
			} else if (this.speedUpWhileUsingSpecial) {
				this.furyModeMulti = scaleclamp(this.propeler.furyTimer, 0f, 1f, 1f, 2f);				
			} else {
				this.furyModeMulti = scaleclamp(this.propeler.furyTimer, 0f, 1f, 1f, 1.5f);
			}
		} else if (this.furyModeMulti > 1f) {
			// Outside fury mode the extra speed falls off at 4 per second until it reaches 1.
			this.furyModeMulti -= 4f * timeElapsed;
			if (this.furyModeMulti <= 1f) {
				this.furyModeMulti = 1f;
			}
		}
		// With no edge and no fury: 1.25 × 1.05 × 322 ≈ 422.6. Touching an edge gives about 532.5.
		this.maxSpeed = 1.25f * propelerMulti * this.maxSpeed * this.furyModeMulti;
		// About 2971.7 × timeElapsed, so about 49.5 per frame at 60 frames per second.
		float velocityChanged = 1.538125f * (propelerMulti * 1840f) * timeElapsed;
		float lastTotalVelocity = totalVelocity();
		// Acceleration grows from 20% at rest to 100% at a quarter of maxSpeed. Starting from rest
		// at 60 frames per second, it is about 9.9 per frame.
		velocityChanged = scaleclamp(totalVelocity(), 0f, this.maxSpeed *0.25f, velocityChanged * 0.2f, velocityChanged);
		float stopSpeed = velocityChanged;
		// An axis with input moves toward the target component. An axis without input brakes to 0,
		// unless an edge on that axis is touched or, in a bouncing build, a push or propeller hit
		// is in progress.
		if (this.isMovementPressed && this.isMovingHorizontal) {
			float newX = lengthdir_x(this.maxSpeed, this.targetMovementAngle);
			this.velocity.x = PH.towardValue(this.velocity.x, newX, velocityChanged);
		} else if (this.hitEdgeIDX != 0 && this.hitEdgeIDX != 1 && (!this.propelerHittingEnemy && !this.movedByForce || !Const.IS_BOUNCING_BUILD)) {
			this.velocity.x = PH.towardValue(this.velocity.x, 0f, stopSpeed);
		} 
		if (this.isMovementPressed && this.isMovingVertical) {
			float newY2 = lengthdir_y(this.maxSpeed, this.targetMovementAngle);
			this.velocity.y = PH.towardValue(this.velocity.y, newY2, velocityChanged);
		} else if (this.hitEdgeIDY != 2 && this.hitEdgeIDY != 3 && (!this.propelerHittingEnemy && !this.movedByForce || !Const.IS_BOUNCING_BUILD)) {
			this.velocity.y = PH.towardValue(this.velocity.y, 0f, stopSpeed);
		} 
		// At an edge, half of the frame's acceleration pushes away from it: ID 0 toward +x, 1
		// toward -x, 2 toward +y and 3 toward -y.
		float velocityWhenLimited = 0.5f * velocityChanged;
		if (this.hitEdgeIDX == 0) {
			this.velocity.x = this.velocity.x + velocityWhenLimited;
		} else {
			this.onEdgeTimer = 0f;
		}
		if (this.hitEdgeIDX == 1) {
			this.velocity.x = this.velocity.x + -velocityWhenLimited;
		}
		if (this.hitEdgeIDY == 2) {
			this.velocity.y = this.velocity.y + velocityWhenLimited;
		}
		if (this.hitEdgeIDY == 3) {
			this.velocity.y = this.velocity.y + -velocityWhenLimited;
		}
		// These per-frame flags are cleared, so the pushes they allow last only one frame unless
		// they are set again.
		this.propelerHittingEnemy = false;
		// The cap is applied after the edge pushes, so a push cannot exceed maxSpeed.
		limitVelocity(this.maxSpeed);
		this.timeSinceLastMoved += timeElapsed;
		if (this.isMovingVertical || this.isMovingHorizontal) {
			this.timeSinceLastMoved = 0f;
		}
		if (this.addedMaxSpeed < 0f) {
			this.addedMaxSpeed = 0f;
		}
		// movedByForce is cleared here and must be set again by whatever pushes the player.
		this.movedByForce = false;
	}

/// <summary>
/// Creates a propeller trail attached to this body. The offset centres the trail on the body, and
/// the static trailOffset keeps the first one computed.
/// </summary>
protected void addTrail() {
		this.trail = FlxNew.Create<PropelerTrailEffect>(false);
		this.trail.Construct();
		this.trail.reset();
		this.trail.parent = this;
		this.trail._x = this._x;
		this.trail._y = this._y;
		this.trail.angle = this.angle;
		this.trail.alphaMult = this.alpha;
		this.trail.lifeFadeSpeed = 10f;
		this.trailOffsetX = this.width / 2f - this.trail.width / 2f;
		this.trailOffsetY = this.height / 2f - this.trail.height / 2f;

		// Filled only once, so later trails with a different size still use the first offset.
		if (trailOffset == null) {
			trailOffset = new Point(this.trailOffsetX, this.trailOffsetY,0f, 0);
		}
	}

/// <summary>
/// Rotates the body toward the aim target, at most at turningSpeed, using the mouse, the input
/// device or the nearest enemy.
/// </summary>
protected void aim() {
		// Scales with the main weapon's aimSpeed; for example 0.5 gives 450.
		float turningSpeed = 900f * mainWeapon.aimSpeed;
		// While interaction is disabled, the angle stays as it is.
		if (playerInteractionDisabled) {

        } else if (!level.enabledShooting) {
			this.angle = 270f;
		} else if (!this.autoAims) {
			// The device aim is used when the mouse has not moved this frame or the build is
			// gamepad-only, and only while the device reports aiming. Otherwise the mouse
			// direction is used.
			if (Controls.input != null && (FlxG.mouse.movedSinceLastFrame == false  || Const.GAMEPAD_ONLY_VERSION)) {
				if (Controls.input.isAiming) {
					float angleTo = Controls.input.getAimAngle(transform.position);                    
                    this.angle = rotateTowardAngle(angle, angleTo, turningSpeed);
				}
			} else {
				float angleTo = Controls.AIM_DIRECTION(this._x, this._y);
				angle = rotateTowardAngle(angle, angleTo, turningSpeed);
			}
		} else {
			// Auto aim turns toward the closest enemy and does nothing when there is none.
			Enemy closest = (Enemy)this.game.enemies.members.getClosest(this._x, this._y);
			if (closest != null) {
				angle = rotateTowardAngle(angle, PH.angleTowards(closest._x, closest._y, this._x, this._y), turningSpeed);
			}
		}
	}

	/// <summary>
	/// Returns this frame's passive gain for the special meter.
	/// </summary>
	protected float regenSpecial() {
		float regenMulti = 1f;
		if (this.specialRegenLevel > 1f) {
			regenMulti = 2f;
		}
		regenMulti = 1f;
		// regenMulti comes out as 2.5, as 3 while shooting with the regen upgrade, and as 0 in
		// fury mode.
		regenMulti = 2.5f;

		if (isShooting && upgrade_regen_special_slightly_when_not_shooting) {
			regenMulti = 3f;
		}
		if (propeler.isInFuryMode) {
			regenMulti = 0f;
		}

		// With an environment multiplier of 1: 0.56 × 11.25 = 6.3 per second, so an empty meter of
		// 40 fills in about 6.35 seconds. An environment multiplier below 1 lowers the rate.
		return 0.56f * (1.125f * regenMulti * 4f + 0.375f * (level.specialEnviromentChargeMultiplier - 1f)) * timeElapsed;
	}

	/// <summary>
	/// Ignored in immortal mode or after the level is completed. Otherwise it may reset level
	/// progress, then applies hurt and records the death name.
	/// </summary>
	public override void onHit(FlxSprite _object) {
		if (Const.IMMORTAL_MODE) {
			return;
        }
		if (level.levelCompleted) {
			return;
		}
		// hitByObject is set before hurt, because hurt passes it to the hurt overlay.
		hitByObject = null;
		hitByObject = _object;
		if (level.resetProgressWhenHit) {		
			level.resetProgress();
		}

		hurt(_object.damage);
		if (hitByObject != null) {
			deathName = hitByObject.deathName;
		}
		// deathName is also taken from the object on the first hit after killState becomes
		// positive.
		if (!deathSet && player.killState > 0) {
			deathSet = true;
            deathName = _object.deathName;
        }
		
	}
/// <summary>
/// Plays the resurrection sound only while lives remain.
/// </summary>
private void onPlayerResurrected() {
	if (player.lives > 0) {
		SFX.PlayerResurrected();
	}
}
	/// <summary>
	/// With no lives left, it moves to state 4, counts a death and kills the player; otherwise it
	/// returns to normal play at scale 1.
	/// </summary>
	public void onExplosionFinished() {
		if (lives <= 0) {
			hurtState = 4;
			game.totalPlayerDeaths++;
			kill();
		} else {
			hurtState = 0;
			this.scaleX = this.scaleY = 1f;
			onPlayerResurrected();
		}
	}
	/// <summary>
	/// Advances the hurt sequence each frame. The player stays frozen while it runs, and the
	/// overlay fades use unscaled time.
	/// </summary>
	protected void updateHurtState() {
		float hurtAlphaDecreaseSpeed;
		float hurtAlphaIncreaseSpeed;
		float multi;
		// Any nonzero state stops movement.
		if (this.hurtState != 0) {
			float stopped = this.velocity.y = 0f;
			this.velocity.x = stopped;
		}
		if (this.hurtState == 0) {
			return;
		}
		// State 1 only raises the overlay alpha; the end of the explosion (onExplosionFinished)
		// leaves it.
		if (this.hurtState == 1) {
			hurtAlphaDecreaseSpeed = 0.8f;
			this.damageOverlay.alpha = this.damageOverlay.alpha + hurtAlphaDecreaseSpeed * FlxG.unscaledElapsed;
			game.damageOverlay.alpha = game.damageOverlay.alpha + hurtAlphaDecreaseSpeed * FlxG.unscaledElapsed;
			return;
		}
		// The overlay is forced to full, so state 2 moves to state 3 in the same frame, with a
		// camera shake.
		if (this.hurtState == 2) {
			hurtAlphaIncreaseSpeed = 2f;
			game.damageOverlay.alpha = game.damageOverlay.alpha + hurtAlphaIncreaseSpeed * FlxG.unscaledElapsed;
			game.damageOverlay.alpha = 1f;

			if (game.damageOverlay.alpha >= 1f) {
				this.hurtState = 3;
				this.totalSlowDown = 1f;
				FlxG.camera.shake(0.01f, 0.3f, null, true, 0);
			}
			this.emptyStateTimer = 0f;
				return;
		}
		// State 3 waits 30 seconds of scaled time, then either kills the player (no lives left) or
		// resets scale, and moves to state 4 either way.
		if (this.hurtState == 3) {
			emptyStateTimer += timeElapsed;
			// Example: at 60 frames per second this takes about 1800 frames.
			if (emptyStateTimer > 30f) {
				if (lives <= 0) {
					game.totalPlayerDeaths++;
					kill();
				} else {		
					this.scaleY = this.scaleX = multi = 1f;
				}
				this.hurtState = 4;
			}
		} else if (this.hurtState == 4) {
			// The screen overlay fades at 2 per second, so from full it is gone in half a second.
			// The body's overlay follows it, and reaching 0 ends the sequence.
			game.damageOverlay.alpha -= 2f * FlxG.unscaledElapsed;
			this.damageOverlay.alpha = game.damageOverlay.alpha;
			if (this.damageOverlay.alpha <= 0f) {
				this.scaleY = this.scaleX = multi = 1f;
				this.hurtState = 0;
				onPlayerResurrected();
			}
		}
	}

	/// <summary>
	/// Stores the hit object's position in the inherited _onHitX and _onHitY fields.
	/// </summary>
	public void memorizeHitObjectPosition(FlxSprite obj) {
		this._onHitX = obj.x;
		this._onHitY = obj.y;
	}
	/// <summary>
	/// Takes one life and starts the hurt sequence. A second hit is ignored until hurtState returns
	/// to 0.
	/// </summary>
	public override void hurt(float damage) {
		
		// Immortal or already hurting: the hit has no effect.
		if (immortal || hurtState != 0) {
			return;
		}
		// The on-hit nuke is larger than the upgrade nukes: it grows at 8.4 to an endSize of 4.2
		// and is marked as not shrinking. The timer prevents a second one within 0.25 seconds.
		if (sinceLastNukeOnHitReleasedTimer < 0f && releaseNukeWhenHit && level.releaseExplosionOnPlayersDeath) {
			sinceLastNukeOnHitReleasedTimer = 0.25f;
			PowerUpNukeExplosion powerupNukeExplosion = game.powerUpNukeExplosions.recycleFromThis(0);
			if (!powerupNukeExplosion._constructed) {
				powerupNukeExplosion.Construct();
			}
			powerupNukeExplosion.reset();
			powerupNukeExplosion.isShrinking = false;
			powerupNukeExplosion.endSize = 4.2f;
			powerupNukeExplosion.growSpeed = powerupNukeExplosion.endSize * 2f;
	powerupNukeExplosion._x = this._x;
			powerupNukeExplosion._y = this._y;
		FlxG.camera.shake(0.01f, 0.3f, null, true, 0);
		game.createWaterSplash(this, powerupNukeExplosion.endSize);
		}
		
		
		// update turns this into a flicker, with alpha = sin(invisibleTimer × 40), for 1.3
		// seconds.
		invisibleTimer = 1.3f;
		game.hurtScreenOverlay.open(this.hitByObject);
		playerExplosionEffect.play(_x, _y);

		SFX.PlayerJustHurtByDamage();
		dropCombo();
		// Losing the last life also turns off scoring.
		lives--;
		if (lives == 0) {
			game.scoringEnabled = false;
		}
		if (upgrade_after_hit_full_overdrive) {
			special = MAX_SPECIAL;
		}
		game.menu.onLifeChanged(false);
		this.health = 10000f;
		this.hurtStateTimer = 0f;
		// Starts state 1 with both damage overlays at 0, so state 1 fades them in from empty.
		this.hurtState = 1;
		this.damageOverlay.alpha = 0f;
		game.damageOverlay.alpha = 0f;
		this.growMaxScale = 0.1f;
		this.growingBody = false;
		this.growingBodySpeed = 2f;
	}
	/// <summary>
	/// Destroys the shadow, overlays and propeller, and also the game's shared damage and death
	/// overlays, which are then null for every other user.
	/// </summary>
	public override void destroy() {
		if (shadowSprite != null) {
			shadowSprite.destroy();
		}
		shadowSprite = null;
		if (damageOverlay != null) {
			damageOverlay.destroy();
		}
		damageOverlay = null;
		if (specialOverlay != null) {
			specialOverlay.destroy();
		}
		specialOverlay = null;
		// game.damageOverlay is set to null even when it was null already.
		if (game.damageOverlay != null) {
			game.damageOverlay.destroy();
		}
		game.damageOverlay = null;
		if (propeler != null) {
			propeler.destroy();
		}
		propeler = null;
		if (game.deathOverlay != null) {
			game.deathOverlay.destroy();
		}
		game.deathOverlay = null;
		base.destroy();
	}
	/// <summary>
	/// Caps ammo, spreadAmmo and superAmmo at MAX_AMMO, refreshes the ammo display when ammo
	/// changed, and drains the timed super and spread ammo while shooting.
	/// </summary>
	protected void updateAmmo() {
		float ammoMultiplierFromInput = 0;
		if (isShooting) {
			ammoMultiplierFromInput = 1;	
		}
		// Upgrades that set superAmmo or spreadAmmo to 30 are cut to 20 here while MAX_AMMO is 20.
		if (ammo > MAX_AMMO) {
			ammo = MAX_AMMO;
		}
		if (spreadAmmo > MAX_AMMO) {
			spreadAmmo = MAX_AMMO;
		}
		if (superAmmo > MAX_AMMO) {
			superAmmo = MAX_AMMO;
		}
		if (ammo > 0f) {
			if (ammo <= 0f) {
				ammo = 0f;
			}		
		}
		// Redraws only when ammo changed since the last call.
		if (lastAmmo != ammo) {
			ammoText.text = System.Convert.ToString(UMath.floor(ammo));
			// The frame is 8 - round(8 × fraction): full ammo shows "0", half (10 of 20) shows
			// "4", empty shows "8".
			cursor.animation.play(System.Convert.ToString(8 - UMath.round(8f * (ammo / MAX_AMMO))), false, 0);
		}
		lastAmmo = ammo;
		// Super and spread ammo drain at 5 per second while shooting, so a full 20 lasts 4
		// seconds, unless their infinite flags are set.
		if (isShooting) {
			if (superAmmo > 0f && !infiniteSuper) {
				superAmmo -= 5f * timeElapsed;
				if (superAmmo < 0f) {
					superAmmo = 0f;
				}
			}
			if (spreadAmmo > 0f && !infiniteSpread) {
				spreadAmmo -= 5f * timeElapsed;
				if (spreadAmmo < 0f) {
					spreadAmmo = 0f;
				}
			}
		}
	}
	/// <summary>
	/// Per-frame order: hurt handling, flicker, gameplay gates, power-up queue, allies and HUD,
	/// then input, aim, movement, special meter, power ammo, and finally the base update and screen
	/// clamp.
	/// </summary>
	public override void update() {
		// Each frame the cheat control is active flips immortal mode once.
		if (Controls.CHEAT_IMMORTAL) {
			Const.IMMORTAL_MODE = !Const.IMMORTAL_MODE;
		}
		updateHurtState();
		updateKillEvent();
		// While hurt, only the base update runs; input and movement wait.
		if (hurtState != 0) {
			base.update();
			return;
		}
		// The flicker after a hit. Alpha is set back to 1 on the frame the timer runs out.
		if (invisibleTimer > 0f) {
			invisibleTimer -= timeElapsed;
			alpha = UMath.sin(invisibleTimer * 40f);
			if (invisibleTimer <= 0f) {
				alpha = 1;
			}
		}
		if (!game.isGameplayEnabled) {
			return;
		}
		// The first gameplay frame queues a power-up.
		if (!createdFirstPowerUp) {
			createdFirstPowerUp = true;
			createPowerUp();
		}
		cheatPowerUpSpawn ();
		if (isInteractionWithOtherObjectsEnabled()) {
			pickAllias();
		}
		updateAmmo();
		updateCombo();

		// Before the level starts, the player shows ammo and combo but cannot move, aim or charge.
		if (!game.levelStarted) {
			return;
		}

		inputCheck();
		aim();
		move();
		// Caps the damage-based gain for this frame. Example: a cost multiplier of 2.25 and
		// charging speed 1 at 60 frames per second give a cap of 0.015.
		float propelerCostMulti = 0.4f * player.propelerCostMulti * propeler.specialChargingSpeed * timeElapsed;
		if (dealtDamageLastFrame > propelerCostMulti) {
			dealtDamageLastFrame = propelerCostMulti;
		}
		// Passive regen is added after the cap, so it is not limited by it.
		if (!spreadPropellersLastFrame) {
			this.dealtDamageLastFrame += this.regenSpecial();
		}
		// The special setter clamps the total and refreshes the HUD.
		special += dealtDamageLastFrame;
		dealtDamageLastFrame = 0f;
		spreadPropellersLastFrame = false;
		updatePowerAmmo();
		// Decays at 60 per second, and nothing here floors it.
		dealtDamageLastFrameWithWeapon -= 60f * timeElapsed;
		// Exact equality works because the setter clamps the value to MAX_SPECIAL.
		bool specialFull = special == MAX_SPECIAL;
		if (specialFull && !wasSpecialFull) {
			SFX.PlayerFullOverdriveNotify();
		}
		wasSpecialFull = specialFull;
		cheats();
		sinceLastNukeOnHitReleasedTimer -= timeElapsed;
		// The base update runs before keepOnScreen, so any movement it applies is clamped in the
		// same frame.
		base.update();
		if (!game.isHelicopterLanding) {
			keepOnScreen();
		}
	}
	/// <summary>
	/// Decides whether the object may fire at the player. Beyond minDist it may. Close up, it may
	/// only once its protect timer has passed 0.2, which takes about 0.1 seconds of calls at 2 per
	/// second.
	/// </summary>
	public bool CheckCanIShootAtPlayer(FlxSprite _object, float minDist = 150) {
		float dist = this.distanceTo(_object._x, _object._y);
		// This method only raises the timer and never lowers it.
		if (dist > minDist || _object.protectFromNearShootingTimer > 0.2f) {
			return true;
		}
		
		// The timer grows by 2 per second, capped at 1.
		_object.protectFromNearShootingTimer += 2f * timeElapsed;
		if (_object.protectFromNearShootingTimer > 1f) {
			_object.protectFromNearShootingTimer = 1f;
		}
		return false;
	}
	/// <summary>
	/// Clamps the shared player's position to x in [13, 567] and y in [17, 567].
	/// </summary>
	protected void keepOnScreen() {
		float allowed = 13f;
		if (player._x < allowed) {
			player._x = allowed;
		}
		if (player._x > 580f - allowed) {
			player._x = 580f - allowed;
		}
		if (player._y < 4f + allowed) {
			player._y = 4f + allowed;
		}
		if (player._y > 580f - allowed) {
			player._y = 580f - allowed;
		}
	}
	/// <summary>
	/// Runs once, guarded by isAlive. It stops sounds, makes the body harmless and immortal, takes
	/// one more life, spawns effects, dequips the weapon and removes the propeller.
	/// </summary>
	public override void kill() {
		if (!isAlive) {
			return;
		}
		propeler.stopSounds();
		this.exists = false;
		overlapMask.immortal = immortal = true;
		this.damage = 0f;
		SFX.PlayerDying();
		// Lowers lives again after hurt's decrement.
		this.lives--;
		this.createExplosionEffect(8, 100f, 0f);
		this.createExplosionSound(3f);
		// Scatters 12 fragments up to 120 units away on each axis, with random speeds from 100 to
		// 200 in random directions, in addition to the 8 placed at the centre.
		for (int ij = 0; ij < 12; ij++) {
			ExplosionEffect explosionFragment = game.explosionEffects.recycleFromThis(0);
			if (!explosionFragment._constructed) {
				explosionFragment.Construct();
			}
			explosionFragment.reset();
			float tr = 120f;
			explosionFragment._x = this._x + randomRange(tr, -tr);
			explosionFragment._y = this._y + randomRange(tr, -tr);
			explosionFragment.setAnimation(0);
			explosionFragment.setVelocity(100f + 100f * UMath.random(), UMath.random() * 360f);
		}
		this.createShake();
		// Only gives the body a minimum speed; its other arguments are not read.
		this.explodeIntoParts(this, true, 3, 2);
		this.mainWeapon.onDequip();
		killState = KILL_FINAL_KILL_STATE;
		this.propeler.velocity.x = this.propeler.velocity.y = 0;
		propeler.exists = false;
		propeler.kill();
		isAlive = false;
	}

	protected void updateKillEvent() {
	}
	/// <summary>
	/// Draws the body, then updates and draws the propeller at the same alpha.
	/// </summary>
	public void drawWhileHurt() {
		base.draw();
		this.propeler.alpha = this.alpha;
		this.propeler.update();
		this.propeler.draw();
	}
	/// <summary>
	/// Draws the shadow, trail, muzzle flashes, body, overlays and propeller, and places the masks
	/// and hit sprite. It also updates the main weapon and handles the fade-out at the end of a
	/// level.
	/// </summary>
	public override void draw() {

		if (Controls.CHEAT_NEXTUPGRADE) {
			createPowerUp();
		}
		// Keeps the body on the same animation name ("0" or "1") as the propeller.
		if (player.propeler.animation.name != this.animation.name) {
			this.animation.play(player.propeler.animation.name, false, 0);
		}
		// The position is saved here and restored below, so drawing does not move the body.
		float prevX = _x;
		float prevY = _y;
		// The body and its attachments are drawn before the explosion stage, or at any time while
		// lives remain.
		if (killState < KILL_EXPLODE_STATE || this.lives > 0) {
			// The shadow is created on first use from the third frame of the player sheet.
			if ((shadowSprite) == null) {
				shadowSprite = FlxNew.Create<FlxSprite>(false);
				shadowSprite.Construct(0, 0, null, false);
				shadowSprite.loadGraphic(Data.instance.SpritePlayer[2], false, false, 0, 0);
			}


			// The offset is a quarter of the height times scaleX, at most 7, plus 150 for each
			// unit of scale above 1; a scale of 1.1 adds 15.
			float shadowOffset = height * 0.25f * this.scaleX;
			if (shadowOffset > 7) {
				shadowOffset = 7;
			}
			shadowSprite.x = x + shadowOffset + (this.scaleX - 1) * 150;
			shadowSprite.y = y + shadowOffset + (this.scaleY - 1) * 150;

			shadowSprite.alpha = 1f - (this.scaleX - 1f)/3;
			shadowSprite.angle = angle;
			shadowSprite.scaleX = scaleX;
			shadowSprite.scaleY = scaleY;


			// The shadow ends with the body's alpha. It is not drawn while reviving.
			shadowSprite.alpha = alpha;
            if (!isReviving()) {
				shadowSprite.draw();
			}
			// Drawn only after addTrail has created it.
			if (trail != null) {
				pos = PH.attachToPart(this.trail, this, trailOffset, this.getDirection(), this.pos);
				this.trail.x = this.pos.x;
				this.trail.y = this.pos.y;
				this.trail.angle = this.getDirection();
				this.trail.draw();
			}
			// Edge detection needs draw to run every frame, because wasShooting is updated only
			// here.
			bool isFirstShootingFrame = !this.wasShooting && this.isShooting;
			bool isLastShootingFrame = this.wasShooting && !this.isShooting;
			this.wasShooting = this.isShooting;
			if (isFirstShootingFrame) {
				this.muzzleFlashSprite1.onShootingStarted();
				this.muzzleFlashSprite2.onShootingStarted();
			}
			if (isLastShootingFrame) {
				this.muzzleFlashSprite1.onShootingStopped();
				this.muzzleFlashSprite2.onShootingStopped();
			}
			// The two flashes sit 60 units ahead and 12 units to either side, rotated with the
			// player's angle.
			float offsetX = 60f;
			float offsetY = 12f;
			muzzlePos.setTo(player._x, player._y);
			muzzleOff.setTo(offsetX, offsetY);
			this.muzzleFlashSprite1.setPositionRelativeToParent(muzzlePos, player.angle, muzzleOff, this);
			this.muzzleFlashSprite1.angle = player.angle;
			this.muzzleFlashSprite1.update();
			if (this.hurtState == 0) {
				this.muzzleFlashSprite1.draw();
			}
			muzzleOff.setTo(offsetX, -offsetY);
			this.muzzleFlashSprite2.setPositionRelativeToParent(muzzlePos, player.angle, muzzleOff, this);
			this.muzzleFlashSprite2.angle = player.angle;
			this.muzzleFlashSprite2.update();
			if (this.hurtState == 0) {
				this.muzzleFlashSprite2.draw();
			}
			if (this.hurtState == 0) {
				base.draw();
			}
			if (damageOverlay.visible) {
				damageOverlay._x =_x;
				damageOverlay._y =_y;
				damageOverlay.scaleX =scaleX;
				damageOverlay.scaleY =scaleY;
				damageOverlay.angle =angle;
				damageOverlay.alpha =alpha;
			}
		}
		// While hurt, the own overlay follows the body, but the game's shared overlay is what gets
		// drawn.
		if (this.hurtState > 0) {
			damageOverlay._x =_x;
			damageOverlay._y =_y;
			damageOverlay.scaleX =scaleX;
			damageOverlay.scaleY =scaleY;
			damageOverlay.angle =angle;				
				game.damageOverlay.draw ();
		}
		// The glow's minimum width follows the propeller's blown-up width, at most the body's
		// scaleX.
		float specialOverlayScaleX = scaleX * UMath.min(1f, 0.12f + (this.propeler.width * this.propeler.blowScaleX) / this.specialOverlay.width);
		this.specialOverlay._x = _x;
		this.specialOverlay._y = _y;
		float lastSpecial = special / MAX_SPECIAL;
		// The glow grows from just above the propeller size at an empty meter to 0.7 of the screen
		// height at full, divided by the body width.
		this.specialOverlay.scaleX =
		this.specialOverlay.scaleY =
			scaleclamp(special, 0, MAX_SPECIAL, specialOverlayScaleX + 0.02f, FlxG.height*0.7f) / width;
		// Alpha falls from 0.44 at an empty meter to 0.1 at full.
		specialOverlay.alpha = scaleclamp(special, MAX_SPECIAL, 0, 0.1f, 0.44f);
			
		if (this.hurtState == 0 && this.killState < KILL_EXPLODE_STATE) {
			specialOverlay.draw();
		}		
		// During the kill sequence the shared overlay is drawn at 0.1 of the body's alpha.
		if (killState > 0) {
			game.damageOverlay.alpha = 0.5f * alpha;
			if (killState > 0) {
				game.damageOverlay.alpha = 0.25f * alpha * 0.4f;
			}
			game.damageOverlay.draw();
		}
		if (health <= 0f && this.killState == KILL_MOVING_STATE) {
			game.deathOverlay.draw();
		}
		// forcePropelerSpreading keeps extra size alive with a 0.1 timer, while the propeller is
		// in its normal state and not firing with ammo, or during the kill sequence.
		if (propelerSpreadLevel > 0) {
			if ((this.player.propeler.propelerState == Propeler.PROPELER_STATE_NORMAL && (!this.isShooting || this.ammo <= 0f)) || this.killState > 0) {
				if (this.propeler.forcePropelerSpreading) {
					this.propeler.extraSizeTimer = 0.1f;
				}
			}
		}
		// Whatever the mouse distance, the final lines leave the propeller on the body with zero
		// velocity.
		if (killState < KILL_PROPELER_STATE || lives > 0) {
			float angle3 = this.propeler.angleTowards(FlxG.mouse.x, FlxG.mouse.y);
			float dis = this.propeler.distanceTo(FlxG.mouse.x, FlxG.mouse.y);
			float spd = 800f;
			spd = scaleclamp(dis, 20, 160, 100, 800);
			if (dis > 100f) {
				this.propeler.setVelocity(spd, angle3);
			} else if (dis > 12f) {
				this.propeler.setVelocity(spd, angle3);
			} else {
				this.propeler.setVelocity(0, angle3);
				this.propeler._x = FlxG.mouse.x;
				this.propeler._y = FlxG.mouse.y;
			}
			this.propeler.setVelocity(0, angle3);
			this.propeler._x = this._x;
			this.propeler._y = this._y;
		}
		this.propeler.alpha = this.alpha;
		this.propeler.update();
		// The hit sprite sits 4 units ahead along the facing angle.
		this.hitSprite._x = _x + lengthdir_x(4, this.angle);
		this.hitSprite._y = _y + lengthdir_y(4, this.angle);
		this.hitSprite.angle = angle;
		// The propeller is drawn only while not hurt.
		if (damageOverlay.visible == false || lives > 0
		    || this.propeler.propelerState == Propeler.PROPELER_STATE_SPECIAL) {
			if (this.hurtState == 0) {
					this.propeler.draw();
			}
		}
		if (killState > 0) {
			propeler.damage = 50f;
		}
		// The collision masks follow the body here, so SATOverlap uses the position from this
		// draw.
		overlapMask._x = _x;
		overlapMask._y = _y;
		overlapMask.angle = angle;
		overlapMask.update();


		warningOverlapMask._x = _x;
		warningOverlapMask._y = _y;

		// Restores the position saved at the start of draw.
		_x = prevX;
		_y = prevY;

		// The weapon fires from draw, and only when the level has started, shooting is enabled,
		// interaction is allowed, the player is not hurt and not past the explosion stage.
		if (game.levelStarted && killState < KILL_EXPLODE_STATE && level.enabledShooting && !playerInteractionDisabled  && hurtState == 0) {
			mainWeapon.update();		
		}

		if (this.isMovingHorizontal || this.isMovingVertical) {
			this._x = prevX;
			this._y = prevY;
		}
		// After the level is completed, alpha fades from 1 to 0 between 0.5 and 2 seconds. At 0.02
		// or below, the player and propeller are removed and sounds stop.
		if (level.levelCompleted) {

			levelEndedTimePassed += timeElapsed;
			// Example: 1.25 seconds after completion the alpha is 0.5.
			alpha = scaleclamp(levelEndedTimePassed, 0.5f, 2, 1, 0);
			if (alpha <= 0.02f) {
				this.player.exists = false;
				this.propeler.exists = false;
				this.propeler.stopSounds();
			}
		}

	}

	/// <summary>
	/// Undoes the end-of-level fade so play can continue, and resets its timer.
	/// </summary>
	public void continuePlayingAfterEndScreenContinue () {
		this.alpha = 1f;
		this.exists = true;
		this.propeler.exists = true;
		this.levelEndedTimePassed = 0f;
	}

	protected FlxSprite shadowSprite;
	private float levelEndedTimePassed;

	/// <summary>
	/// Collision uses the scaled overlap mask instead of the body sprite.
	/// </summary>
	public override bool SATOverlap (FlxMover _object) {
		return overlapMask.SATOverlap(_object);
	}
	/// <summary>
	/// Spawns pooled fragments at the body's centre, each pushed by addVel in a random direction.
	/// delay is not read.
	/// </summary>
	protected void createExplosionEffect(int amount = 8, float addVel = 100, float delay = 0) {
		for (int i = 0; i < amount; i++) {
			ExplosionEffect explosionFragment = game.explosionEffects.recycleFromThis(0);
			if (!explosionFragment._constructed) {
				explosionFragment.Construct();
			}
			explosionFragment.reset();
			explosionFragment._x = this._x;
			explosionFragment._y = this._y;
			explosionFragment.setAnimation(0);
			explosionFragment.motion_add(addVel, 360f * UMath.random());
		}
	}

	/// <summary>
	/// If the body moves slower than 80, it gets 80 in a random direction, or 300 when the passed
	/// sprite is a Propeler. The velocity set is this Player's own.
	/// </summary>
	protected void explodeIntoParts(FlxSprite sprite, bool playFinal = true, int columns = 3, int rows = 2) {
		if (totalVelocity() < 80f) {
			this.setVelocity(80f, UMath.random() * 360f);
			if (sprite is Propeler) {
				this.setVelocity(300f, UMath.random() * 360f);
			}
		}

	}
	protected void createExplosionSound(float volume = 3) {
		SFX.PlayerExplosionEffects(volume);
	}
	protected void createShake() {
		FlxG.camera.shake(0.1f, 0.55f, null, true, 0);
	}
}
