/*
 * Base behaviour for enemy sprites and their bullets. reset picks a random screen side just
 * outside the view and aims the enemy roughly at the player. While startSpawnMarkerTimer is
 * positive, updateEvenWhileNotSpawned counts it down and shows a marker, and update skips
 * movement. After that, the enemy moves with speed limits until it first appears on screen. draw
 * layers the shadow, sprite, flashing damage overlay, weak spot, shield and health bar. kill runs
 * the death effects, score, ammo drop and kill signal before parking the sprite far away.
 */
using UnityEngine;
using System.Collections.Generic;

public class Enemy : FlxSprite {

    /// <summary>
    /// Per-type factor multiplied with the shared spawnMarkerTimeMulti in setSpawnPosition to give
    /// the marker delay.
    /// </summary>
    protected float enemySpawnMarkerTimerMulti = 1;

    /// <summary>
    /// Shared across all enemies; increaseAndGetGroupEnemyIndex increments it first, so the first
    /// index handed out is 1.
    /// </summary>
    private static int globalEnemyIndex = 0;

    public float collidePushAdd;

    public new float collideMulti = 1;

    public new bool separates = true;

    public new bool canPushPlayer = true;

    public float propelerDamageMulti = 1;

    public float startSpawnMarkerTimer = -0.1f;

    protected float spawnDist = 0.75f;

    protected bool drawSpawnMarkerFlag = true;

    protected bool setAngleToDamageOverlay = true;

    private bool enteredScreenAlready;

    protected bool killedWithPropeller;

    private static Point pos = new Point(0, 0, 0, 0);
    private static Point off = new Point(0, 0, 0, 0);
    private static Point bullPos = new Point(0, 0, 0, 0);

    /// <summary>
    /// Each side code 0 to 3 appears twice, so all four sides are equally likely. In
    /// setSpawnPosition, 0 is left, 1 is right, 2 is top and 3 is bottom.
    /// </summary>
    public static ChanceStruct<int> spawnSides = new ChanceStruct<int>(new List<int>() {
                0, 1, 2, 3, 0, 1, 2, 3
    }, true);

    /// <summary>
    /// Because this overrides timeElapsed, the slowdown reaches every timer and animation that
    /// reads it. While game.enemySlowDownTimer is positive, an enemy near the screen gets 20% of
    /// the frame time, so 0.016 s becomes 0.0032 s. Enemies farther away run at full speed.
    /// </summary>
    public override float timeElapsed {
        get {
            if (game.enemySlowDownTimer <= 0) {
                return base.timeElapsed;
            } else {
                if (onScreen(null, 10, true)) {
                    return 0.2f * base.timeElapsed;
                } else {
                    return base.timeElapsed;
                }
            }
        }
    }

    /// <summary>
    /// Returns a pooled enemy to fresh state. setSpawnPosition must run before setStartMovement,
    /// because the starting heading is aimed from the new position. setStartMovement reads player
    /// without a null check, so a player must exist here.
    /// </summary>
    public override void reset() {
        base.reset();

        if (spawnPoint != null) {
            spawnPoint.reset();
        }

        enemyGroupIndex = -1;

        spawned = false;
        isNearGas = false;
        enteredScreenAlready = false;

        inRageMode = false;

        immortalToExplosion = false;

        // Starting lastHealth at full health lets onHitNotify count damage from the first hit.
        lastHealth = startHealth;
        hitCount = 0;

        deathType = string.Empty;
        protectFromNearShootingTimer = 0;

        if (damageOverlay != null) {
            damageOverlayVisible = false;
            hurtTimer = 0;
            hurtAnimationTimer = 0;
            hurtAnimationAlphaIncreasingFlag = true;
        }

        motionMultiplier = 0.9f * level.speedMulti;

        // globalID is static, so every reset gets a new enemyID even when the object is reused.
        globalID++;
        enemyID = globalID;
        hittedIDs = new List<int>();

        exists = true;
        isOnScreen = false;

        velocity.y = velocity.x = direction = speed = angle = 0;
        health = startHealth;

        if (healthBar != null) {
            healthBar.resetValue();
        }

        setSpawnPosition();
        setStartMovement(100);

        if (movementLogic != null) {
            movementLogic.init(this);
        }

        spawnAnimationAlphaIncreasingFlag = false;
        drawSpawnMarkerFlag = true;
        spawnMarkerTimer = 0;
        spawnPointVisible = true;
        hurtAnimationTimer = 0;
	}

    /// <summary>
    /// Before the enemy has first been seen on screen, its movement is slowed and capped. slower is
    /// 1 up to a speedMulti of 0.8; above that it is 0.8/speedMulti, so 1.0 gives 0.8. For example,
    /// a delta of (10,0) at 0.016 s is scaled to 8, which is over the 2.24 cap. It is replaced by
    /// 2.24 along getDirection and then multiplied by slower again, giving about 1.79. After the
    /// first sighting, the delta is applied unchanged.
    /// </summary>
    protected override void updatePosition(float deltaX, float deltaY) {
        if (!enteredScreenAlready) {
            float slower = 1;
            if (level.speedMulti > 0.8f) {
                slower = 0.8f / level.speedMulti;
            }

            float nucsMaxSpeed = 140;
            float deltaXX = deltaX * slower;
            float deltaYY = deltaY * slower;
            float nucsDirection = getDirection();

            float deltaLength = UMath.sqrt(UMath.pow(deltaXX, 2) + UMath.pow(deltaYY, 2));
            float nucsCurrentMaxSpeed = nucsMaxSpeed * timeElapsed;
            if (deltaLength > nucsCurrentMaxSpeed) {
                deltaXX = lengthdir_x(nucsCurrentMaxSpeed, nucsDirection);
                deltaYY = lengthdir_y(nucsCurrentMaxSpeed, nucsDirection);
            }

            x += deltaXX * slower;
            y += deltaYY * slower;
        } else {
            x += deltaX;
            y += deltaY;
        }
    }

    public bool isBoss;
    public bool isAlien;
    public bool isTank;
    public bool hasPriorityInWaterZones;

    protected virtual void onSpawned() {
        if (!isFlying && waterZone == null && onScreen(null, 40)) {
            SFX.EnemySpawnedDirectlyInsideOfArena();
        }
        if (waterZone != null && onScreen()) {
            SFX.EnemySpawnedOnWater();
        }
    }

    public int spawnCounter;

    public bool spawned;

    public bool moved;

    public bool isArmored;

    public bool inRageMode;

    public bool hitWithPropeler;
    public bool wasHitWithFireLastFrame;

    /// <summary>
    /// Used to hand out a new shared index to a group of enemies.
    /// </summary>
    public static int increaseAndGetGroupEnemyIndex() {
        globalEnemyIndex++;
        return globalEnemyIndex;
    }

    protected void showNoticedEffect() {
	}

    protected float wasHitTimer;

    /// <summary>
    /// Turns the health lost since lastHealth into whole hits, carrying the fraction forward. For
    /// example, lastHealth 10 and health 7.5 loop twice: hitCount goes up by 2, and lastHealth
    /// becomes 8, keeping the 0.5. The 0.99 threshold lets losses slightly under 1 still count as a
    /// hit.
    /// </summary>
    protected void onHitNotify() {
        wasHitTimer = 1;
        float hitAmount = lastHealth - health;
        while (hitAmount > 0.99f) {
            hitCount += 1;
            hitAmount--;
            lastHealth = health + hitAmount;
        }
    }
    protected float hitCount;

    protected float lastHealth;

    /// <summary>
    /// hitCount is cleared once a full second passes without onHitNotify refreshing wasHitTimer.
    /// </summary>
    protected virtual void updateHitInteraction() {
        if (wasHitTimer > 0) {
            wasHitTimer -= timeElapsed;
        } else {
            hitCount = 0;
        }
    }

    public FlxSprite shield;

    public FlxSprite weakSpot;

    public bool overlapPriority;

    public float immortalTimer;

    public bool immortalToExplosion;

    public bool immortalToBullets;

    public bool isNearGas;

    public virtual void addShield() {
		shield = FlxNew.Create<FlxSprite>(false);
        shield.Construct();
		shield.loadGraphic(Data.instance.SpriteEnemyZepelinBossShield);
		shield.color = 0;
    }
    public virtual void addWeakSpot() {
        weakSpot = FlxNew.Create<FlxSprite>(false);
        weakSpot.Construct();
        weakSpot.loadGraphic(Data.instance.SpriteEnemyZepelinBossWeakSpot);
    }

    /// <summary>
    /// The spawnPoint marker is created only once and is reused across resets.
    /// </summary>
    public new void Construct() {
        Construct(0, 0, null, false);

        if (spawnPoint == null) {
            spawnPoint = new SpawnPoint();
            spawnPoint.Construct();
		}
        isEnemy = true;
    }

    public static float spawnMarkerTimeMulti = 1;

    /// <summary>
    /// The protection timer and the hit counter tick even during the spawn delay. Everything else,
    /// including base.update, waits until startSpawnMarkerTimer reaches zero. When immortalTimer
    /// crosses zero, it clears both immortal and immortalToExplosion. enteredScreenAlready latches
    /// on the first on-screen frame, which lifts the speed limits in updatePosition.
    /// </summary>
    public override void update() {
        if (protectFromNearShootingTimer > 0) {
            protectFromNearShootingTimer -= 1 * timeElapsed;
        }

        updateHitInteraction();
        wasHitWithFireLastFrame = false;

        if (startSpawnMarkerTimer <= 0) {
            if (immortalTimer > 0) {
                immortalTimer -= timeElapsed;
                if (immortalTimer <= 0) {
                    immortalToExplosion = immortal = false;
                }
            }
            isOnScreen = onScreen();
            if (!enteredScreenAlready && isOnScreen) {
                enteredScreenAlready = true;
            }
            base.update();
        }
    }

    public int smokeSpawnCount;

    public float startX;
    public float startY;

    public List<int> hittedIDs;
    public static int globalID;
    public int enemyID;

    protected bool spawnAnimationAlphaIncreasingFlag;
    protected float spawnMarkerTimer;

    public bool addedToEnemies;

    public new float pushStrength = 1;

    public int side;

    /// <summary>
    /// The spawn point sits outside the view by half the larger sprite dimension plus 8. For a 40
    /// by 20 sprite, otherSide is 28, so x is -28 on the left and gameSize.x + 36 on the right. The
    /// other coordinate is uniform along that edge. Since plus is 0, the random terms add nothing.
    /// </summary>
    protected virtual void setSpawnPosition() {
		startSpawnMarkerTimer = spawnMarkerTimeMulti * enemySpawnMarkerTimerMulti;

        int off = 8;

        float size = UMath.max(width, height);

        int plus = 0;

        float otherSide = 0.5f * size + off;

		int lx = (int)(-otherSide);
		int rx = (int)(gameSize.x + off + otherSide);
		int uy = (int)(-otherSide);
		int dy = (int)(gameSize.y + off + otherSide);

        side = spawnSides.getRndElement();

		if (side == 0) {
			_x = lx - plus * UMath.random();
			_y = gameSize.y * UMath.random();
		} else if (side == 1) {
			_x = rx + plus * UMath.random();
			_y = gameSize.y * UMath.random();
		} else if (side == 2) {
			_x = gameSize.x * UMath.random();
			_y = uy - plus * UMath.random();
		} else if (side == 3) {
			_x = gameSize.x * UMath.random();
			_y = dy + plus * UMath.random();
		}

        if (player != null) {
			// When there is no player, the angle and direction are left at the zeros that reset
			// set.
			angle = direction = angleTowards(player._x, player._y) + randomRange(45, -45);
		}
	}

    public MoveLogic movementLogic;
    public Weapon weapon;
    public EnemyFormation enemyFormation;

    public bool isFlying;

    public bool isOnScreen;

    protected bool spawnAmmo;

	/// <summary>
	/// The Camera argument is ignored; only dist and isOrig are passed on.
	/// </summary>
	public override bool onScreen(FlxCamera Camera=null, int dist=0, bool isOrig=false) {
        return simpleOnScreen(isOrig, dist);
	}

    public SpawnPoint spawnPoint;

    public HealthBar healthBar;

    public override void destroy() {
		if (shadowSprite != null){
			shadowSprite.destroy();
		}
		shadowSprite = null;
		if (healthBar != null) {
			healthBar.destroy();
		}
		healthBar = null;
		hittedIDs = null;
		movementLogic = null;
		weapon = null;
		enemyFormation = null;

		base.destroy();
	}

    public void drawSpawnMarkerExternal() {
        drawSpawnMarker();
    }

    /// <summary>
    /// Runs before the enemy has spawned. The countdown speed depends on the distance to the
    /// player: over 350 it counts down at double speed, under 220 at 0.4 times, and at normal speed
    /// in between. A 1 s delay therefore takes 0.5 s for a distant player and 2.5 s for a close
    /// one. The spawned flag makes onSpawned fire once per life, because reset clears it.
    /// </summary>
    public virtual void updateEvenWhileNotSpawned() {
        if (!game.levelStarted || !level.isSpawningEnabled) {
            return;
        }

        drawSpawnMarker();
        if (startSpawnMarkerTimer > 0) {
            float playerDistance = distanceTo(player._x, player._y);
            if (playerDistance > 350) {
                startSpawnMarkerTimer -= 2 * timeElapsed;
            } else {
                if (playerDistance < 220) {
                    startSpawnMarkerTimer -= 0.4f * timeElapsed;
                } else {
                    startSpawnMarkerTimer -= timeElapsed;
                }
            }
        } else {
            if (startSpawnMarkerTimer <= 0) {
                if (!spawned) {
                    onSpawned();
                }
                spawned = true;
            }
        }
    }

    protected float hurtAnimationTimer;

    public bool damageOverlayVisible;

    /// <summary>
    /// Opens a 0.1 s window that draw uses to start the overlay flashing; it does nothing without
    /// an overlay.
    /// </summary>
    public override void damageOverlayTurnON() {
        if (damageOverlay != null) {
            hurtAnimationTimer = 0.1f;
        }
    }

    protected bool hurtAnimationAlphaIncreasingFlag = true;

    protected float damageOverlayAlphaMulti = 1;

    /// <summary>
    /// When the enemy is outside the camera view, the marker is drawn only if it is within
    /// showSpawnPointDistance of the player, which defaults to 420. The sides are tested left,
    /// right, top, then bottom, so at most one draw happens. Inside the view, the marker shows only
    /// while the spawn countdown is still running.
    /// </summary>
    protected virtual void drawSpawnMarker() {
        float j = 8 * timeElapsed;
        float showSpawnPointDistance = this.showSpawnPointDistance;

        if (!spawnPointVisible) {
            return;
        }
        spawnPoint.direction = getDirection();
        spawnPoint.groupIndex = enemyGroupIndex;

        spawnPoint._x = _x;
        spawnPoint._y = _y;

        spawnPoint._x = _x;
        spawnPoint._y = _y;

        if (_x < FlxG.camera.scrollX) {
            if (spawnPoint.distanceTo(player._x, player._y) < showSpawnPointDistance) {
                spawnPoint.draw();
            }
        } else if (_x > FlxG.camera.scrollX + gameSize.x) {
            if (spawnPoint.distanceTo(player._x, player._y) < showSpawnPointDistance) {
                spawnPoint.draw();
            }
        } else if (_y < FlxG.camera.scrollY) {
            if (spawnPoint.distanceTo(player._x, player._y) < showSpawnPointDistance) {
                spawnPoint.draw();
            }
        } else if (_y > FlxG.camera.scrollY + gameSize.y) {
            if (spawnPoint.distanceTo(player._x, player._y) < showSpawnPointDistance) {
                spawnPoint.draw();
            }
        } else {
            if (startSpawnMarkerTimer > 0) {
                spawnPoint._x = _x;
                spawnPoint._y = _y;
                spawnPoint.draw();
            }
        }
    }

    protected void loadShadowSprite(Sprite Graphic) {
		shadowSprite = FlxNew.Create<FlxSprite>(false);
        shadowSprite.Construct();
		shadowSprite.loadGraphic(Graphic);
    }

    protected bool spawnPointVisible = true;

    protected bool skipDrawShadow;

    protected FlxSprite shadowSprite;

    /// <summary>
    /// The shadow is offset downward by a quarter of the scaled height, capped at 5: height 12
    /// gives 3 and height 40 gives 5. Soldiers always use 3.
    /// </summary>
    public override void draw() {
        if (shadowSprite != null && !skipDrawShadow) {
            float ox = height * 0.25f * scaleX;
            if (ox > 5) {
                ox = 5;
            }
            if (isSoldier) {
                ox = 3;
            }

            shadowSprite.x = x;
            shadowSprite.y = y + ox;
            shadowSprite.scaleX = scaleX;
            shadowSprite.scaleY = scaleY;
            shadowSprite.alpha = alpha;
            if (isFlying) {
                shadowSprite.alpha = alpha;
            }

            shadowSprite.angle = angle;

            shadowSprite.update();
            shadowSprite.draw();
        }

        base.draw();

        if (damageOverlay != null) {
            if (hurtAnimationTimer > 0 || damageOverlayVisible) {
                damageOverlay._x = _x;
                damageOverlay._y = _y;

                if (setAngleToDamageOverlay) {
                    damageOverlay.angle = angle;
                }

                if (damageOverlayVisible) {
                    damageOverlay.draw();
                }

                // hurtTimer rises at 15 per second, so overlay visibility toggles about every
                // 0.067 s. A 0.1 s hurt window turns the overlay on once; the block keeps running
                // while it is visible and stops after it toggles off.
                float mmm = 15 * timeElapsed;

                if (hurtAnimationTimer > 0) {
                    hurtAnimationTimer -= timeElapsed;
                }

                if (hurtAnimationAlphaIncreasingFlag) {
                    hurtTimer += mmm;
                    if (hurtTimer >= 1) {
                        hurtTimer = 0;
                        damageOverlayVisible = true;
                        hurtAnimationAlphaIncreasingFlag = false;
                    }
                } else {
                    hurtTimer += mmm;
                    if (hurtTimer >= 1) {
                        hurtTimer = 0;
                        damageOverlayVisible = false;
                        hurtAnimationAlphaIncreasingFlag = true;
                    }
                }


            }
        }

        if (weakSpot != null) {
            weakSpot._x = _x;
            weakSpot._y = _y;
            weakSpot.angle = angle;
            weakSpot.update();
            weakSpot.draw();
        }

        if (shield != null) {
            shield._x = _x;
            shield._y = _y;
            shield.angle = angle;
            shield.color = 0;
            shield.update();
            shield.draw();
        }

        // Boss bars are stored on game.bossHealthBar and never drawn here; other bars draw unless
        // the screenshot constant is set.
        if (healthBar != null) {
            if (isBoss) {
                healthBar.holdBarsTimer = 1;
            }
            if (healthBar.isBoss) {
                game.bossHealthBar = healthBar;
            }
            healthBar.update();
            if (!Const.DISABLE_HUD_WHEN_TAKING_SCREENSHOTS && !healthBar.isBoss) {
                healthBar.draw();
            }
        }
    }

    protected float hurtTimer;

    /// <summary>
    /// base.hurt runs first, so the bar shows the reduced health.
    /// </summary>
    public override void hurt(float amount) {
        base.hurt(amount);

        setHealthbarAmount();

        damageOverlayTurnON();
    }

    protected virtual void setHealthbarAmount() {
        if (healthBar != null) {
            healthBar.setValue(health);
        }
    }

    /// <summary>
    /// Scales the base amount by three level multipliers; for example, 10 × 1.5 × 1 × 1 gives 15.
    /// reset later copies startHealth into health and lastHealth.
    /// </summary>
    public virtual void setStartHealth(float amount) {
        startHealth = health = amount * level.healthMulti * level.globalHealthMulti * level.tempHealthMulti;
        createHealthBar();
    }

    /// <summary>
    /// An existing bar is reused with its maximum reset; otherwise a bar is created, with different
    /// construction arguments for bosses, which are also registered on game.
    /// </summary>
    protected virtual void createHealthBar() {
        if (healthBar != null) {
            healthBar.currentValue = healthBar.maxValue = startHealth;
            healthBar.isBoss = isBoss;
        } else {
            healthBar = FlxNew.Create<HealthBar>(false);
            if (!isBoss) {
                healthBar.Construct(this, 30, startHealth, startHealth, 3, 6);
            } else {
                healthBar.Construct(this, UMath.round(FlxG.height - 210 + 1 + 5), startHealth, startHealth, 10, 6);

                game.bossHealthBar = healthBar;
            }
            healthBar.isBoss = isBoss;
            healthBar.fadeSpeed = 3;
        }
    }

    /// <summary>
    /// deathType is recorded before hurt, so the cause is already set while the damage is applied.
    /// </summary>
    public override void onHit(FlxSprite _object) {
        if (_object.tag == Tags.PROPELER) {
            deathType = Tags.PROPELER;
            killedWithPropeller = true;
        } else {
            deathType = _object.tag;
            killedWithPropeller = false;
        }
        hurt(_object.damage);
    }

    protected float partsScale = 1;

    protected float partDamage = 4;

    /// <summary>
    /// Heads toward the player with up to 30 degrees of random spread, and the sprite faces that
    /// direction.
    /// </summary>
    protected virtual void setStartMovement(float speed) {
        this.speed = speed;
        setVelocity(speed, angleTowards(player._x, player._y) + randomRange(-30, 30));
        angle = direction;
    }

    public WaterZone waterZone;

    public virtual void SetWaterSpawnPosition(WaterZone waterZone) {
    }

    public float difficulty = 1;

    protected bool giveCombo = true;
    public int comboMulti = 1;

    public string deathType = string.Empty;

    public float killValue = 1;

    public static ChanceStruct<int> weaponBoxCounterChances = new ChanceStruct<int>(new List<int>() {
                2, 2, 2, 3, 3, 3, 4
    }, true);
    /// <summary>
    /// The counter starts at one of -1, 0, 1 or 2, because round(random × 3) is 0 to 3.
    /// </summary>
    public static int weaponBoxCounter = UMath.round(UMath.random() * 3) - 1;

    public static ChanceStruct<int> powerUpCounterChances = new ChanceStruct<int>(new List<int>() {
                1, 1, 2, 2, 3
    }, true);
    public static int powerUpCounter = UMath.round(UMath.random() * 3) - 1;

    /// <summary>
    /// The local comboMulti hides the field and is always 1.
    /// </summary>
    protected virtual void addScoreToPlayer() {
        float comboMulti = 1;

        level.addScore(level.calculateScore(comboMulti * killPoints), _x, _y, true, deathType == Tags.PROPELER, false);
    }

	public int enemyGroupIndex = -1;

    public float showSpawnPointDistance = 420;

    /// <summary>
    /// Recycles explosionSize effects from the pool, which is 4 by default. Each is constructed
    /// only on first use, and all are placed at the enemy's centre.
    /// </summary>
    protected virtual void createExplosionEffect() {
        for (int i = 0; i < explosionSize; i++) {
            ExplosionEffect eff = game.explosionEffects.recycleFromThis(0);
            if (!eff._constructed) {
                eff.Construct();
            }
            eff.reset();
            eff._x = _x;
            eff._y = _y;
            eff.setAnimation(0);
        }
    }

    public int explosionSize = 4;

    protected virtual void explodeIntoParts() {
    }

    public int ammoSpawnNumber = 3;

    protected virtual void createExplosionSound() {
        SFX.EnemyExplosion();
    }

    protected virtual void createShake() {
        FlxG.camera.shake(0.05f, 0.55f, null, true);
    }

    /// <summary>
    /// On level 13, only an enemy tagged TESLA TOWER drops ammo. The boxes are placed on a ring at
    /// even steps, starting from 72 degrees. The step uses integer division: 3 boxes give 120
    /// degrees (72, 192, 312), and 7 give 51. The ring radius is 0.32 of a box's scaled width.
    /// </summary>
    protected virtual void spawnAmmoManager() {
        if ((Level.index == 13 && tag != "TESLA TOWER")) {
            return;
        }
        if (level.disabledAmmoSpawning) {
            return;
        }

        float rot = 72;
        float off = 10;

        float x1 = _x;
        float y1 = _y;

        float side = 60;

        if (x1 < side) {
            x1 = side;
        }
        if (x1 > FlxG.height - side) {
            x1 = FlxG.height - side;
        }

        if (y1 < side) {
            y1 = side;
        }
        if (y1 > FlxG.height - side) {
            y1 = FlxG.height - side;
        }

        for (int i = 0; i < ammoSpawnNumber; i++) {
            Ammo am = game.ammoBoxes.recycleFromThis(0);
            if (!am._constructed) {
                am.Construct();
            }
            am.reset();
            off = 0.32f * am.width * am.scaleX;
            am.setPositionOfAmmo(x1 + lengthdir_x(off, rot + i * (360 / ammoSpawnNumber)), y1 + lengthdir_y(off, rot + i * (360 / ammoSpawnNumber)));
        }
        // weaponBoxCounter is decremented even when ammoSpawnNumber is 0 and no boxes appear, but
        // not when one of the early returns above is taken.
        weaponBoxCounter--;
    }

    protected virtual void createWaterSplash(float size=1) {
        WaterSplash water = game.createWaterSplash(this);
        if (isFlying) {
            water.endScale *= 0.9f;
        }
    }

    protected void createGlassBreak() {
    }

    public bool wasHit;

    /// <summary>
    /// The exists guard makes repeated kills do nothing. Effects, ammo and score come before
    /// base.kill, and the sprite is moved to -10000 afterwards.
    /// </summary>
    public override void kill() {
        if (!exists) {
            return;
        }

        if (!isSoldier && player.enemiesCreateExplosionOnDeath) {
			NukeExplosion nuke = game.nukeExplosions.recycleFromThis(0);
			if (!nuke._constructed) {
				nuke.Construct();
			}
			nuke.reset();
			nuke._x = _x;
			nuke._y = _y;
			nuke.setExplosionSizeAndSpeed(0.585f, 0.75f, 2);

            FlxG.camera.shake(0.01f, 0.15f, null, true);
        }

        createExplosionSound();

        createExplosionEffect();

        spawnAmmoManager();
        createShake();
        createWaterSplash();

        if (killPoints > 0 && (!isSoldier || isAlien)) {
            addScoreToPlayer();
        } else {
            // Soldier points collect in game.soldiersTotalScore and are paid out once the total
            // reaches 1; for example, 0.25 per soldier pays on the fourth kill. A propeller kill
            // applies the propeller multiplier unless fury mode is on.
            if (killPoints > 0 && isSoldier) {
                game.soldiersTotalScore += killPoints;
                if (game.soldiersTotalScore >= 1) {
                    float lol1 = 1;
                    if (deathType == Tags.PROPELER && !player.propeler.isInFuryMode) {
                        lol1 = player.propelerScoreMulti;
                    }
                    float x1 = _x;
                    level.addScore(level.calculateScore(lol1 * game.soldiersTotalScore), x1, _y, true, deathType == Tags.PROPELER);
                    game.soldiersTotalScore = 0;
                }
            }
        }

        // Vehicles pause the combo timer for 0.25 s and soldiers for 0.025 s.
        if (killValue > 0) {
            if (!isSoldier) {
                player.addPauseComboTimer(0.25f, _x, _y);
            } else {
                player.addPauseComboTimer(0.025f, _x, _y);
            }

            ProgressIcon.lastEnemyKilledPositionX = _x;
            ProgressIcon.lastEnemyKilledPositionY = _y;
        }

        if (game.endScreen == null) {
            sendKillSignal();
        }

        base.kill();
        game.totalVehiclesKills++;

        _x = _y = -10000;
    }

    protected virtual void sendKillSignal() {
        level.enemyKilledSignal(this);
    }
}

/// <summary>
/// Shrinks the collision mask to 0.7 on construction.
/// </summary>
public class EnemyBullet : Bullet {

    public void Construct() {
        base.Construct();
        maskScale = 0.7f;
    }

    protected float deflectedBulletOffset = -24;

    protected DeflectedBulletTrail deflectedTrail;

    private bool wasOnScreen;

    public bool showSpawnMarkerWarning;

    /// <summary>
    /// A deflected bullet fades out over 0.25 s. A factor computed from deflectedTimer sets its
    /// speed (twice the pre-deflection speed times the factor, plus deflectedVelocity), its alpha
    /// and its horizontal scale. It draws only through a recycled trail sprite, whose graphic is
    /// reloaded only when it differs. When time runs out, the bullet is killed and the trail is
    /// released.
    /// </summary>
    public override void draw() {
        if (deflected) {
            float time = 0.25f;
            float objectToSpeedWith = UTween.quadOut(scaleclamp(deflectedTimer, 0f, time, 1f, 0));
            setVelocity(2 * startSpeedBeforeDeflection * objectToSpeedWith, getDirection());
            velocity.x += deflectedVelocity.x * timeElapsed;
            velocity.y += deflectedVelocity.y * timeElapsed;
            alpha = (objectToSpeedWith);
            scaleX = (objectToSpeedWith);
            bool isDone = false;
            deflectedTimer += timeElapsed;
            if (deflectedTimer > time) {
                isDone = true;
                kill();
            }

            if (deflectedTrail == null) {
                deflectedTrail = game.deflectedBulletTrails.recycleFromThis(0);
                if (!deflectedTrail._constructed) {
                    deflectedTrail.Construct();
				}
				if (deflectedTrail.frame != deflectedSpriteGraphic) {
					deflectedTrail.loadGraphic(deflectedSpriteGraphic);
				}
				deflectedTrail.reset();
            }
            deflectedTrail._x = (_x + lengthdir_x(0, getDirection()));
            deflectedTrail._y = (_y + lengthdir_y(0, getDirection()));
            deflectedTrail.angle = (getDirection());
            deflectedTrail.scaleX = (scaleX);
            deflectedTrail.alpha = (alpha);
            deflectedTrail.draw();

            if (isDone) {
                if (deflectedTrail != null) {
                    deflectedTrail.exists = false;
                }
                deflectedTrail = null;
            }
        } else {
            // The off-screen warning shows only until the bullet first enters the view;
            // wasOnScreen then stays set until reset.
            if (showSpawnMarkerWarning && !wasOnScreen) {
                if (spawnPoint == null) {
                    spawnPoint = new SpawnPoint();
                    spawnPoint.Construct();
					spawnPoint.isBulletZone = true;
				}

                minSpawnMarkerTimer += timeElapsed;

                float off = 20;

                if (x < -width || x > FlxG.height || y > FlxG.height || y < -height) {
                    drawSpawnMarker();
                } else {
                    wasOnScreen = true;
                }
            }
        }

        if (!deflected) {
            base.draw();
        }
    }

    protected float minSpawnMarkerTimer;

    protected Point pos = new Point(0, 0, 0, 0);

    protected bool drawSpawnMarkerFlag = true;

    /// <summary>
    /// overrideSpeedMulti replaces the level speed when it is 0 or more, and the 0.9 factor applies
    /// either way; an override of 1.2 gives 1.08.
    /// </summary>
    public override void reset() {
        base.reset();

        if (overrideSpeedMulti < 0) {
            motionMultiplier = level.speedMulti;
        } else {
            motionMultiplier = overrideSpeedMulti;
        }
        motionMultiplier *= 0.9f;

        timeSinceDeflected = 0;
        timeOutsideOffscreen = 0;
        spawnedAmmo = false;
        deflectedTimer = 0;
        alpha = 1;
        spawnAnimationAlphaIncreasingFlag = false;
        drawSpawnMarkerFlag = true;
        spawnMarkerTimer = 0;
        spawnPointVisible = true;
        wasOnScreen = false;
        minSpawnMarkerTimer = 0;
    }

    protected bool spawnPointVisible = true;

    /// <summary>
    /// Pins the marker to the view edge on the side the bullet is beyond. The right and bottom
    /// edges subtract the marker's size, so it stays inside. The marker is then moved back to the
    /// bullet's centre.
    /// </summary>
    protected virtual void drawSpawnMarker() {
        float j = 8 * timeElapsed;
        float showSpawnPointDistance = 100000000f;

        if (!spawnPointVisible) {
            return;
        }
        spawnPoint.direction = getDirection();
        if (_x < 0) {
            spawnPoint.x = 0;
            spawnPoint._y = _y;
            spawnPoint.draw();
        } else if (_x > FlxG.camera.scrollX + gameSize.x) {
            spawnPoint.x = FlxG.camera.scrollX + gameSize.x - spawnPoint.width;
            spawnPoint._y = _y;
            spawnPoint.draw();
        } else if (_y < FlxG.camera.scrollY) {
            spawnPoint.y = FlxG.camera.scrollY;
            spawnPoint._x = _x;
            spawnPoint.draw();
        } else if (_y > FlxG.camera.scrollY + gameSize.y) {
            spawnPoint.y = FlxG.camera.scrollY + gameSize.y - spawnPoint.height;
            spawnPoint._x = _x;
            spawnPoint.draw();
        }


        spawnPoint._x = _x;
        spawnPoint._y = _y;
    }

    protected bool spawnAnimationAlphaIncreasingFlag;
    protected float spawnMarkerTimer;

    protected Sprite deflectedSpriteGraphic = Data.instance.SpriteBulletSoldiersBasicDeflected;

    private float deflectedTimer;

    protected SpawnPoint spawnPoint;

    public static int counter = 0;

    public float startVelocity;

    /// <summary>
    /// Normally a bullet dies on its first off-screen frame. With disableKillOffScreen, off-screen
    /// time builds up, and is not cleared when the bullet comes back into view. Once it passes 2 s,
    /// the next check kills the bullet if it is off screen and resets the total.
    /// </summary>
    public override void update() {
        base.update();

        if (!disableKillOffScreen || timeOutsideOffscreen > 2) {
            if (!onScreen()) {
                kill();
            }
            timeOutsideOffscreen = 0;
        } else {
            if (!onScreen()) {
                timeOutsideOffscreen += timeElapsed;
            }
        }

        timeSinceDeflected -= timeElapsed;
    }

    public bool disableKillOffScreen;

    private float timeOutsideOffscreen;

    private bool spawnedAmmo;

    public override void kill() {
        base.kill();
    }
}
