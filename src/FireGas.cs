/*
 * Models a drifting gas cloud that is recycled from a pool. Construct loads the graphics and the
 * shared hit overlay, and reset clears per-spawn state before reuse. Each update pulls the cloud
 * toward, or merges its velocity with, one nearby gas. It also pushes the cloud away from the
 * player's propeller, brakes it, removes allies it overlaps, runs the bullet and enemy checks and
 * caps its speed. A propeller push starts a short hit timer that draw uses to blink the overlay.
 */
using UnityEngine;
using BlendModes;
public class FireGas : Gas {
	protected FireGas parentGas;
	protected FireGas childGas;
	protected float parentAngle;
	protected float parentDistance;
	public float startScale = 1;
	public bool moved;
	float interactsTimer;
	
	protected FlxSprite damageOverlayCache;
	float bulletHits;
	protected FlxSprite damageOverlay;
	public float life;
	public float burnLife;
	bool deflected;
	protected bool huntingPlayer = false;
	protected bool wasOnScreen = true;
	protected bool wasTouchingPropeler;
	protected bool damageOverlayVisible;
	protected float hurtTimer;
	protected float hurtAnimationTimer;
	protected bool hurtAnimationAlphaIncreasingFlag = true;
	
	public FireGas(): base(){
	
	}
	public void Construct(){
	;
	base.Construct();
	gasType = GAS_TYPE.FIRE;
	loadGFX();
	deathName = "BULLET GAS";
	// The overlay sprite is created only on the first Construct; a recycled instance keeps reusing
	// it.
	if (damageOverlayCache == null) {
	damageOverlayCache = FlxNew.Create<FlxSprite>(false);
	damageOverlayCache.Construct(0, 0, Data.instance.SpriteFireGasHit, false);
	}
	damageOverlay = damageOverlayCache;
	isReducingDamageOverTime = true;
	damage = 300;
	}
	protected void loadGFX(){
	loadGraphic(Data.instance.SpriteFireGas, true, false, 0, 0);
	}
	public override void reset(){
	;
	base.reset();
	burnLife = 0;
	bulletHits = 0;
	// Interaction stays off for two seconds after each reset; update turns it on once this counts
	// below zero.
	interactsTimer = 2;
	wasOnScreen = true;
	startScale = scaleX = scaleY = 1;
	life = 0;
	wasTouchingPropeler = false;
	parentGas = null;
	childGas = null;
	angularVelocity = 0;
	touchedBulletTimer = 0;
	}
	public override void update(){
	;
	base.update();
	interactsTimer -= timeElapsed;
	if (interactsTimer < 0) {
	interacts = true;
	}
	
	bool dontFollowPlayer = false;
	
	// At most one neighbouring gas is handled per frame, because both the overlap branch and the
	// attraction branch break out of the loop. Neither gas may be flagged as moved.
	for (int i = 0; i < game.gases.members.Count; i++) {
		Gas gas = (Gas)game.gases.members[i];
		if (gas != null && gas.exists && gas != this && !moved && !gas.moved) {
			float dist = distanceTo(gas.x, gas.y);
			
			// Two gases closer than 20 units merge by removing this one, but only after its first
			// second, so freshly spawned gas is not removed at once.
			if (dist < 20 && timeSinceSpawn > 1) {
				exists = false;
				return;
			}
			
			float speedBonus = 50 * timeElapsed;
			float halfWidth = width * scaleX / 2;
			float secondHalfWidth = gas.width * gas.scaleX / 2;
			float fullWidth = halfWidth + secondHalfWidth;
			float xV = 0.5f * (velocity.x + gas.velocity.x);
			float yV = 0.5f * (velocity.y + gas.velocity.y);
			
			// Overlapping gases share their mean velocity, e.g. (100, 0) and (0, 0) both become
			// (50, 0); a gas whose bullet timer is still positive keeps its own velocity.
			if (dist < fullWidth * 0.6f) {
                if (gas.touchedBulletTimer < 0) {
                    gas.velocity.x = xV;
                }
                if (gas.touchedBulletTimer < 0) {
                    gas.velocity.y = yV;
                }
                if (touchedBulletTimer < 0) {
                    velocity.x = xV;
				}
				if (touchedBulletTimer < 0) {
					velocity.y = yV;
				}
				break;
				
            } else if (dist > fullWidth * 1f && dist < 100) {
				if (touchedBulletTimer < 0) {
					motion_add(speedBonus, angleTowards(gas.x, gas.y));
					
				}
				if (gas.touchedBulletTimer < 0) {
					gas.motion_add(speedBonus, gas.angleTowards(x, y));
				}
				break;
            }
		}
	}
	
	// The ring is the gas half-width plus the propeller's blow half-width, with 10 extra units for
	// the hard push and 130 for the soft one.
	float minDetectionDistance = width / 2 + player.propeler.width * player.propeler.blowScaleX / 2 + 10;
	float maxDetectionDistance = width / 2 + player.propeler.width * player.propeler.blowScaleX / 2 + 130;
	float speed = scaleclamp (player.propeler.propelerSize, player.propeler.propelerMinimumSize, player.propeler.propelerMaximumSize, 300, 500);
	bool justTouchedPropelerThisFrame = false;
	if (distanceToPlayer() < maxDetectionDistance) {
		dontFollowPlayer = true;
		float speedBonus = speed * timeElapsed;
		// Once speed would pass 50, the added push fades, shrinking to a hundredth of its size at
		// speed 100.
		if (totalVelocity() + speedBonus > 50) {
			speedBonus = scaleclamp (totalVelocity(), 50, 100, speedBonus, 0.01f * speedBonus);
		}
		motion_add (speedBonus, angleTowardsPlayer() + 180);
		if (distanceToPlayer() < minDetectionDistance) {
			motion_add (5000 * timeElapsed, angleTowardsPlayer() + 180);
			justTouchedPropelerThisFrame = true;
			SFX.FireGasPushedWithPropellers();
			damageOverlayTurnON();
		}
		angularVelocity = scaleclamp (totalVelocity(), 0, 300, 20, 200);
	} else {
		// Outside propeller range, spin decays in proportion to itself each frame.
		angularVelocity -= PH.sign (angularVelocity) * (float)UMath.abs (angularVelocity) * timeElapsed;
		wasTouchingPropeler = false;
	}
	
	if (burnLife > 2) {
		kill();
	}
	life += 1 * timeElapsed;
	
	// A gas recently hit by a bullet brakes only slightly, one above speed 200 brakes hard, and
	// otherwise braking is proportional to speed.
	if (!justTouchedPropelerThisFrame && totalVelocity() > 50 && !deflected) {
		if (touchedBulletTimer > 0) {
			motion_add(10 * timeElapsed, getDirection() + 180);
		}else if (totalVelocity() > 200) {
			motion_add(5000 * timeElapsed, getDirection() + 180);
		} else {
			motion_add(totalVelocity() * timeElapsed, getDirection() + 180);
		}
		huntingPlayer = false;
	}
	
	bool onScreen = simpleOnScreen();
	wasOnScreen = onScreen;
	
	// Only a gas past maxLife that is off screen is counted as blown off and killed.
	if (life > maxLife && !onScreen) {
		level.poisonGasesBlownOffCount++;
		kill();
	}
	
	for (int i = 0; i < game.allias.Count; i++) {
		Ally ally = (Ally)game.allias[i];
		if (ally != null && ally.exists) {
			if (distanceTo(ally.x, ally.y) < width * scaleX) {
				ally.kill();
			}
		}
	}
	
	checkInteractionWithPlayersBullets();
	
	checkInteractionWithEnemyBullets();
	
	checkInteractionWithEnemies();
	
	// Gas inside propeller range may move up to 600; otherwise speed is capped at 200.
	if (dontFollowPlayer) {
        limitVelocity(600);
	} else {
        limitVelocity (200);
	}
	
	dontFollowPlayer = false;
	
	touchedBulletTimer -= timeElapsed;
	
	}
	protected void damageOverlayTurnON(){
	;
	if (damageOverlay != null) {
	hurtAnimationTimer = 0.1f;
	}
	
	}
	public override void draw(){
	;
	base.draw();	
	if (damageOverlay != null) {
	if (hurtAnimationTimer > 0 || damageOverlayVisible || deflected) {
	damageOverlay.x = x;
	damageOverlay.y = y;
	damageOverlay.angle = angle;
	if (damageOverlayVisible) {
		damageOverlay.draw();
	}
	
	// Visibility toggles each time hurtTimer reaches 1, which at 15 per second is about every 1/15
	// s.
	float hurtTimerSpeed = 15 * timeElapsed;
	if (hurtAnimationTimer > 0) {
		hurtAnimationTimer -= timeElapsed;
	}
	
	if (hurtAnimationAlphaIncreasingFlag) {
		hurtTimer += hurtTimerSpeed;
		if (hurtTimer >= 1) {
			hurtTimer = 0;
			damageOverlayVisible = true;
			hurtAnimationAlphaIncreasingFlag = false;
		}
	} else {
		hurtTimer += hurtTimerSpeed;
		if (hurtTimer >= 1) {
			hurtTimer = 0;
			damageOverlayVisible = false;
			hurtAnimationAlphaIncreasingFlag = true;
		}
	}
	
	}
	}
	}
	public override void destroy(){
	;
	base.destroy();
	}
	}
