/*
 * Runs a water-bound enemy that fades in from below, then patrols its water zone at right angles
 * to its facing and fires a laser when the player comes into line. Control runs through a
 * three-state loop in update: moving speeds up and checks for alignment, charging slows to track
 * the player while chargeTimer counts down, and shooting stops the hull until the turret finishes
 * and a short pause passes. setSpawnPosition picks the facing angle, position and maxSpeed from
 * the water zone. keepInStage then bounces the hull off or holds it at the zone edges every frame.
 * draw places the turret and shows the charge overlay or the spawn marker.
 */
using System.Collections.Generic;
using System;
using Rewired;
using UnityEngine;
using System.Xml.Serialization;
using DG.Tweening;

public class LaserSubmarine : EnemyOnWater {
	protected ChargeOverlay chargeOverlay;
	protected LaserSubmarineTurret laserTurret;
	protected float spawnTimer;
	protected bool onSurface;
	protected FlxSprite damageOverlayCache;
	private float waitAfterShootingTimer;
	/// <summary>
	/// Left at its default of 0, so the states are 0 moving, 1 charging and 2 shooting.
	/// </summary>
	protected int STATE_MOVING;
	protected float maxSpeed = 240f;
	protected float lastDirection;
	protected float changeDirectionTimer;
	protected float holdPositionTimer;
	protected float shootDelay;
	protected float shootSpeedMulti = 1f;
	protected float chargeSpeedMulti = 1f;
	protected int STATE_CHARGING = 1;
	protected int STATE_SHOOTING = 2;
	/// <summary>
	/// Countdown for the charging state; startCharging restores it to 1.5, and draw turns the
	/// remaining amount into an overlay frame.
	/// </summary>
	protected float chargeTimer = 1.5f;
	/// <summary>
	/// Turret attach offset passed to PH.attachToPart; the armored subclass replaces it after base
	/// setup.
	/// </summary>
	protected Point laserSubmarineOffset = new Point(12f, 16f, 0f, 0);

	public LaserSubmarine () {
	}

	/// <summary>
	/// Static scratch point shared by every instance and reused by drawAndPositionTurret on each
	/// draw.
	/// </summary>
	protected static Point pos = new Point (0f, 0f, 0f, 0);

	public void Construct () {
		base.Construct();
		this.iniSetup();
		this.game.enemiesDrawGroupGroundUnits.add(this);
	}

	protected virtual void iniSetup () {
		this.loadGraphic(Data.instance.SpriteLaserSubmarine, false, false, 0, 0);
		this.loadShadowSprite(Data.instance.SpriteSubmarineShadow);
		this.damageOverlay = FlxNew.Create<FlxSprite>(false);
		this.damageOverlay.Construct(0f, 0f, Data.instance.SpriteSubmarineDamage, false);
		// Health scales with the level multiplier; for example, a multiplier of 1.5 gives 15.
		this.setStartHealth(10f * this.level.laserSubmarineHealthMulti);
		this.killPoints = 2f;
		this.difficulty = 1f;
		this.deathName = "SUBMARINE";
		this.partsScale = 1.2f;
		this.damage = this.SMALL_DAMAGE_30;
		this.isFlying = false;
		this.setupTurret();
	}

	protected virtual void setupTurret () {
		this.laserTurret = FlxNew.Create<LaserSubmarineTurret>(false);
		this.laserTurret.Construct(this);
		this.laserTurret.reset();
		this.laserTurret.onDequip();
		this.chargeOverlay = FlxNew.Create<ChargeOverlay>(false);
		this.chargeOverlay.Construct(Data.instance.SpriteLaserSubmarineCannonCharged, 6f);
	}

	/// <summary>
	/// Empty override, so the base part-explosion step does nothing for this enemy.
	/// </summary>
	protected override void explodeIntoParts () {
	}

	protected virtual void releaseLaserSFX () {
		SFX.LaserSubmarineReleasesLaser();
	}

	protected virtual void chargeLaserSFX () {
		SFX.LaserSubmarineCharging();
	}

	public override void update () {
		base.update();
		// Until surfaced, only goToSurface runs; turret, state logic and edge handling wait.
		if (this.onSurface) {
			this.laserTurret.update();
			this.shootDelay -= this.shootSpeedMulti * this.timeElapsed;
			if (this.alpha < 1f) {
				this.alpha += this.timeElapsed;
			}

			if (this.cs == this.STATE_MOVING) {
				this.move();
				// Alignment is checked only once fully opaque (within 0.0001), so no charge starts
				// mid-fade.
				if (this.equal(this.alpha, 1f, 0.0001f)) {
					this.checkIsPlayerInLine();
				}
			} else if (this.cs == this.STATE_CHARGING) {
				this.followPlayer();
				var shootingPlayerMode = 1f; 
				if (this.inRageMode)
					shootingPlayerMode = 2f;
				
				// At the base rate of 1.3 per second, a 1.5 charge lasts about 1.15 s; rage mode
				// doubles the rate to 2.6 and cuts that to about 0.58 s.
				this.chargeTimer -= this.chargeSpeedMulti * shootingPlayerMode * 1.3f * this.timeElapsed;
				if (this.chargeTimer < 0f) {
					this.waitAfterShootingTimer = 0f;
					// Rage lasts for a single shot.
					this.inRageMode = false;
					this.cs = this.STATE_SHOOTING;
					this.shootDelay = 1.5f;
					this.laserTurret.shootBullets();
					this.setVelocity(0f, this.direction);
					this.releaseLaserSFX();
				}
			} else if (this.cs == this.STATE_SHOOTING) {
				this.setVelocity(0f, this.direction);
				// The 0.5 pause only starts counting once the turret reports it has stopped
				// shooting; shootSpeedMulti scales how fast it passes.
				if (!this.laserTurret.isShootingBullets) {
					this.waitAfterShootingTimer += this.shootSpeedMulti * this.timeElapsed;
					if (this.waitAfterShootingTimer > 0.5f) {
						this.cs = this.STATE_MOVING;
						// Cooldown that checkIsPlayerInLine must run out before the next charge.
						this.shootDelay = 1.5f;
					}
				}
			}

			// Runs after the state logic in every surfaced state and sets the velocity that is
			// finally kept.
			this.keepInStage(0f, 0f, 0f, 0f);
			if (this.cs == this.STATE_SHOOTING) {
			}
		} else {
			this.goToSurface();
		}
	}

	/// <summary>
	/// Returns to the submerged start: transparent, immortal, stopped, in the moving state, with a
	/// 0.1 shoot delay so it can aim soon after surfacing.
	/// </summary>
	public override void reset () {
		base.reset();
		this.immortalToBullets = false;
		this.shield = null;
		this.waitAfterShootingTimer = 0f;
		this.alpha = 0f;
		this.immortal = true;
		this.velocity.x = 0f;
		this.velocity.y = 0f;
		this.onSurface = false;
		this.spawnTimer = 0f;
		this.speed = 140f;
		this.cs = 0;
		this.cs = this.STATE_MOVING;
		this.holdPositionTimer = 0f;
		this.shootDelay = 0.1f;
		this.chargeTimer = 1.5f;
		this.changeDirectionTimer = 0f;
		this.laserTurret.lastGuidedBullet = null;
		this.laserTurret.reset();
		this.laserTurret.onDequip();
	}

	public override void kill () {
		base.kill();
		this.laserTurret.onDequip();
	}

	protected void goToSurface () {
		// spawnTimer rises 1.5 per second, so alpha starts climbing after about 0.67 s and, at 2
		// per second, reaches 1 about 0.5 s later.
		this.spawnTimer += this.timeElapsed * 1.5f;
		if (this.spawnTimer > 1f) {
			this.alpha += this.timeElapsed * 2f;
		}

		if (this.alpha >= 1f) {
			this.immortal = false;
			this.onSurface = true;
			this.speed = 100f;
			// round(random) gives 0 or 1, so travel is angle+90 or angle-90, at right angles to
			// the facing; for example, angle 90 gives 180 or 0.
			this.direction = PH.normalizeAngle(this.angle + 90f - 180 * UMath.round(UMath.random()));
			// Folds 360 to 0 because keepInStage matches direction only against exactly 0, 90, 180
			// and 270.
			if (this.direction == 360f) {
				this.direction = 0f;
			}

			this.lastDirection = this.direction;
			this.setVelocity(this.speed, this.direction);
		}
	}

	protected virtual void move () {
		// Accelerates 200 per second; for example, going from 100 to the default cap of 240 takes
		// 0.7 s.
		this.speed += 200f * this.timeElapsed;
		if (this.speed > this.maxSpeed) {
			this.speed = this.maxSpeed;
		}
	}

	protected void followPlayer () {
		var shootingPlayerMode = 1.5f;
		// Target speed is 1.5 times maxSpeed rescaled by scaleclamp from 100–200 into 40–80; the
		// hull slows at 200 per second until it reaches it, and it never speeds up here.
		var followSpeed = shootingPlayerMode * this.scaleclamp(this.maxSpeed, 100f, 200f, 40f, 80f);
		
		if (this.speed > followSpeed ) {
			this.speed -= 200f * this.timeElapsed;

			if (this.speed < followSpeed) {
				this.speed = followSpeed;
			}
		}

		// Turns at most once per 0.5 s of steady heading. Facing 0 or 180 means travel is
		// vertical, so it steers on y toward the player, with an 8-unit dead zone; otherwise it
		// steers on x.
		if (this.changeDirectionTimer > 0.5f) {
			if (this.angle == 0f || this.angle == 180f) {

				if (UMath.abs(this._y - this.game.player._y) > 8f) {
					if (this._y > this.player._y) {
						this.direction = 270f;
					} else {
						this.direction = 90f;
					}
				}

			} else if(UMath.abs(this._x - this.game.player._x) > 8f) {

				if (this._x > this.player._x) {
					this.direction = 180f;
				} else {
					this.direction = 0f;
				}
			}
		}

		this.changeDirectionTimer += this.timeElapsed;

		// Any heading change restarts the turn cooldown.
		if (this.lastDirection != this.direction) {
			this.changeDirectionTimer = 0f;
		}

		this.lastDirection = this.direction;
	}

	/// <summary>
	/// At a zone edge, the moving state reverses direction; charging or shooting instead holds
	/// still for 0.1 s. height serves as the extent on both axes.
	/// </summary>
	public override void keepInStage (float leftX = 0, float rightX = 0, float upY = 0, float downY = 0)
	{
		if (this.direction == 0f) {
			if (this._x + this.height / 2f >= this.waterZone.x + this.waterZone.width) {
				if (this.cs == this.STATE_MOVING) {
					this.direction = 180f;
					this.changeDirectionTimer = 0f;
				} else {
					this.holdPositionTimer = 0.1f;
				}
			}
		} else if (this.direction == 180f) {
			if (this._x - this.height / 2f <= this.waterZone.x) {
				if (this.cs == this.STATE_MOVING) {
					this.direction = 0f;
					this.changeDirectionTimer = 0f;
				} else {
					this.holdPositionTimer = 0.1f;
				}
			}
		} else if (this.direction == 90f) {
			if (this._y + this.height / 2f >= this.waterZone.y + this.waterZone.height) {
				if (this.cs == this.STATE_MOVING) {
					this.direction = 270f;
					this.changeDirectionTimer = 0f;
				} else {
					this.holdPositionTimer = 0.1f;
				}
			}
		} else if (this.direction == 270f && this._y - this.height / 2f <= this.waterZone.y) {
			if (this.cs == this.STATE_MOVING) {
				this.direction = 90f;
				this.changeDirectionTimer = 0f;
			} else {
				this.holdPositionTimer = 0.1f;
			}
		}

		this.holdPositionTimer -= this.timeElapsed;
		if (this.holdPositionTimer <= 0f) {
			this.setVelocity(this.speed, this.direction);
		} else {
			this.setVelocity(0f, this.direction);
		}

		// Stops the hull when it is within 8 units of the player's line along its travel axis, so
		// it parks level with the player.
		if (this.angle == 0f || this.angle == 180f) {
			if (UMath.abs(this._y - this.game.player._y) < 8f) {
				this.setVelocity(0f, this.direction);
			}
		} else if(UMath.abs(this._x - this.game.player._x) < 8f) {
			this.setVelocity(0f, this.direction);
		}
	}

	protected virtual void checkIsPlayerInLine () {
		// Cooldown first. After it, a facing of 0 or 180 compares y offsets and a facing of 90 or
		// 270 compares x offsets against 100; any other angle never starts a charge.
		if (this.shootDelay > 0f) {
			this.shootDelay -= this.timeElapsed;
			return;
		}

		if (this.angle == 0f || this.angle == 180f) {
			if (UMath.abs(this._y - this.player._y) < 100f) {
				this.startCharging();
			}
		} else if (this.angle == 90f || this.angle == 270f) {
			if (UMath.abs(this._x - this.player._x) < 100f) {
				this.startCharging();
			}
		}
	}

	protected void startCharging () {
		this.cs = this.STATE_CHARGING;
		this.chargeTimer = 1.5f;
		this.chargeLaserSFX();
	}

	protected virtual void setPositionInsideWaterZone () {
		// Random spot with a height-sized margin; if the hull is larger than the zone on an axis,
		// it snaps to the zone's position there.
		this.x = this.waterZone.x + UMath.random() * (this.waterZone.width - this.height);
		this.y = this.waterZone.y + UMath.random() * (this.waterZone.height - this.height);
		if (this.height > this.waterZone.height) {
			this._y = this.waterZone._y;
		}

		if (this.height > this.waterZone.width) {
			this._x = this.waterZone._x;
		}
	}

	protected override void setSpawnPosition () {
		base.setSpawnPosition();
		// Skips placement when the base leaves it nonexistent or without a water zone.
		if (!this.exists || this.waterZone == null) {
			return;
		}

		// In a wide zone, it faces 270 when the zone lies past the view's vertical middle, 90 when
		// it lies before it, and either at random on an exact tie; in a tall zone it does the same
		// on x with 180 and 0.
		if (this.waterZone.width > this.waterZone.height) {
			if (this.waterZone._y > FlxG.camera.scrollY + this.gameSize.y / 2) {
				this.angle = 270f;
			} else if (this.waterZone._y < FlxG.camera.scrollY + this.gameSize.y / 2f) {
				this.angle = 90f;
			} else {
				this.angle = 90 + UMath.round(UMath.random()) * 180;
			}
		} else if (this.waterZone.height > this.waterZone.width) {
			if (this.waterZone._x > FlxG.camera.scrollX + this.gameSize.x / 2) {
				this.angle = 180f;
			} else if (this.waterZone._x < FlxG.camera.scrollX + this.gameSize.x / 2f) {
				this.angle = 0f;
			} else {
				this.angle = 0 + UMath.round(UMath.random()) * 180;
			}
		} else {
			// A square zone picks any of the four facings.
			var angles = new List<int>();
			angles.Add(0);
			angles.Add(90);
			angles.Add(180);
			angles.Add(270);

			this.angle = PH.choose(angles) ;
		}

		this.setPositionInsideWaterZone();
		// maxSpeed follows the zone's longer side, rescaled by PH.scaleclamp from 100–400 into
		// 50–260.
		this.maxSpeed = PH.scaleclamp(UMath.max(this.waterZone.width, this.waterZone.height), 100f, 400f, 50f, 260f);
		this.laserTurret.angle = this.angle;
	}

	protected override void drawSpawnMarker () {
		if (this.waterZone != null) {
		}

		// Marks where the hull will surface; draw only calls this while submerged and under 0.1
		// alpha.
		this.spawnPoint._x = this._x;
		this.spawnPoint._y = this._y;
		this.spawnPoint.waterZone = this.waterZone;
		this.spawnPoint.draw();
	}

	/// <summary>
	/// Destroys the overlay and turret this class created before the base teardown, then nulls
	/// them.
	/// </summary>
	public override void destroy () {
		if (this.chargeOverlay != null) {
			this.chargeOverlay.destroy();
		}

		this.chargeOverlay = null;
		if (this.laserTurret != null) {
			this.laserTurret.destroy();
		}

		this.laserTurret = null;
		base.destroy();
	}

	protected virtual void drawAndPositionTurret()
	{
		pos = PH.attachToPart(this.laserTurret, this, this.laserSubmarineOffset, this.angle, pos);
		this.laserTurret.x = pos.x;
		this.laserTurret.y = pos.y;
	}

	public override void draw () {
		base.draw();
		this.drawAndPositionTurret();
		// The turret fades in together with the hull.
		this.laserTurret.alpha = this.alpha;
		if (this.cs == this.STATE_CHARGING) {
		}

		this.laserTurret.draw();
		if (this.cs == this.STATE_CHARGING) {
			this.chargeOverlay.angle = this.laserTurret.angle;
			this.chargeOverlay._x = this.laserTurret._x;
			this.chargeOverlay._y = this.laserTurret._y;
			// scaleclamp maps chargeTimer from 1.5 to 0 onto 0 to 1 of the animation length; the
			// rounded result, as a string, names the frame, so the overlay fills as the charge
			// runs down.
			this.chargeOverlay.animation.play(Convert.ToString(UMath.round(this.scaleclamp(this.chargeTimer, 0f, 1.5f, 1f, 0f) * this.chargeOverlay.animationLength)), false, 0);
			this.chargeOverlay.draw();
		}

		if (!this.onSurface && this.alpha < 0.1f) {
			this.drawSpawnMarker();
		}
	}

	protected override void setStartMovement (float speed)
	{
		// Spawn leaves it stationary; movement begins in goToSurface.
		this.velocity.x = this.velocity.y = 0f;
	}
}
