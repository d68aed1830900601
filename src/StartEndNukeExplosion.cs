/*
 * Nuke blast fixed at (290, 290) by reset. Like the other nukes, it shrinks from scale 0.5 to near
 * zero, then grows until its scale passes 7 and kills itself. At the turn it spawns four centre
 * effects and eight invisible parts sent outward. While growing it scatters five effects around
 * random ring points. It damages only enemies, 40 per hit, gives no score, and marks itself as an
 * end explosion with its own name.
 */
using UnityEngine;
using System.Collections.Generic;

public class StartEndNukeExplosion : Explosion {					// nuclear bombs and Demolition expert

	protected bool			isShrinking = true;
	protected float			releasedBoomTimer = 0.05f;
	protected float			endSize = 1f;
	public float			shrinkSpeed;
	public float			growSpeed;

	public static ChanceStruct<int>		explosionDistances;
	public static ChanceStruct<int>		explosionAngles;

	static StartEndNukeExplosion() {
		explosionDistances = new ChanceStruct<int>(new List<int> {80, 150, 240, 320}, true);
		explosionAngles = new ChanceStruct<int>(new List<int> {45, 90, 135, 180, 225, 270, 315, 0 }, true);
	}

	public void Construct() {
		base.Construct();

		loadGraphic(Data.instance.SpriteNukeExplosion, true, false, 0, 0);
		animation.add("1", new List<int> {1}, 30, true);
		animation.play("1");

		// onHit replaces this with 40 before every enemy hit.
		damage = 100000;
		isReducingDamageOverTime = true;
		blend = BlendModes.BlendMode.Screen;

		FlxBasic._explosions.add(this);

		// so this won't kill all other enemies
		name = Tags.STARTENDNUKEEXPLOSION;
		endExplosion = true;
	}

	public override void onHit(FlxSprite _object) {
		if (!dealsDamage) {
			return;
		}
		if (_object.isEnemy) {
			damage = 40;
			isReducingDamageOverTime = true;
			_object.onHit(this);
		}
	}

	protected void shrinkGrowExplosion() {
		if (isShrinking) {
			shrinkExplosion();
		} else {
			growExplosion();
		}
	}

	public override void update() {
		base.update();
		shrinkGrowExplosion();
	}

	public override void reset() {
		base.reset();
		killAllAtEndOfExplosion = false;
		scaleX = scaleY = 0.5f;
		isShrinking = true;
		releasedBoomTimer = 0.05f;
		growSpeed = 14f;
		shrinkSpeed = 0.4f;
		endSize = 7;
		_x = 290;
		_y = 290;
		giveScore = false;
	}

	public override void kill() {
		base.kill();
	}

	// After the Explosion ist tiny the explosion growns again
	protected void shrinkExplosion() {
		// From scale 0.5, with shrinkSpeed 0.4 rising 11 per second, near zero is reached after
		// about 0.27 s.
		shrinkSpeed += 11f * timeElapsed;
		scaleX -= shrinkSpeed * timeElapsed;
		scaleY = scaleX;
		if (scaleX < 0.001f) {
			isShrinking = false;
			onGrowStart();
		}
	}

	protected void growExplosion() {
		// With growSpeed 14 rising 5 per second, scale 7 is passed after about 0.46 s.
		growSpeed += 5f * timeElapsed;
		scaleX += growSpeed * timeElapsed;
		scaleY = scaleX;

		// releasing booms when growing
		releasedBoomTimer -= timeElapsed;
		if (releasedBoomTimer < 0) {
			releasedBoomTimer = 0.1f + UMath.random() * 0.1f;
			// BUGFIX: always spawn close to the explosion
			float distance = explosionDistances.getRndElement(true) + randomRange(-40, 40);
			float angle = explosionAngles.getRndElement(true) + randomRange(-20, 20);
			for (int i = 0; i < 5; i++) {
				ExplosionEffect effect = game.explosionEffects.recycleFromThis(0);
				if (!effect._constructed) {
					effect.Construct();
				}
				effect.reset();
				effect._x = _x + lengthdir_x(distance, angle) + randomRange(-40, 40);
				effect._y = _y + lengthdir_y(distance, angle) + randomRange(-40, 40);
				effect.setAnimation(0);
			}
		}

		if (scaleX > endSize) {
			kill();
		}
	}

	protected void onGrowStart() {
		for (int i = 0; i < 4; i++) {
			ExplosionEffect effect = game.explosionEffects.recycleFromThis(0);
			if (!effect._constructed) {
				effect.Construct();
			}
			effect.reset();
			effect._x = _x;
			effect._y = _y;
			effect.setAnimation(0);
		}
		for (int i = 0; i < 8; i++) {
			Part part = Game.parts.recycleFromThis(0);
			if (!part._constructed) {
				part.Construct();
			}
			float _enemyX = _x;
			float _enemyY = _y;
			part.reset();
			// Each part starts at the centre with zero velocity, then gets 150 along i*360/8,
			// which gives eight directions 45 degrees apart, from 0 up to 315.
			part.visible = false;
			part._x = _enemyX;
			part._y = _enemyY;
			part.velocity.x = 0;
			part.velocity.y = 0;
			part.motion_add(150, i * 360 / 8);
			part.damage = 0;
			part.scaleY = part.scaleX = part.startScale = 1;
			part.spawnAmmo = false;
		}
	}
}
