/*
 * Screen-blended nuke blast that adds itself to the shared explosion list. On each update it first
 * shrinks from scale 0.1 to near zero, then grows until it passes endSize and kills itself. Growth
 * can speed up through increaseGrowSpeed and fires boom sounds. At the turning point four
 * explosion effects appear at its position. Enemies take enemyDamage, and the player is hit only
 * when damagesPlayer is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class NukeExplosion : Explosion {					// nuclear bombs and Demolition expert

	protected bool			isShrinking = true;
	protected float			releasedBoomTimer = 0.05f;
	protected float			endSize = 1f;
	public bool				spawnExplosionEffects = true;

	public bool				damagesPlayer;
	public float			enemyDamage;
	public float			increaseGrowSpeed;

	protected float			shrinkSpeed;
	protected float			growSpeed;

	public void Construct() {
		base.Construct();

		loadGraphic(Data.instance.SpriteNukeExplosion, true, false, 0, 0);
		animation.add("0", new List<int> {0}, 30, true);
		animation.play("0");

		deathName = "NUKE EXPLOSION";

		isReducingDamageOverTime = true;
		blend = BlendModes.BlendMode.Screen;

		FlxBasic._explosions.add(this);
	}

	public override void onHit(FlxSprite _object) {
		if (!dealsDamage) {
			return;
		}
		if (_object.isEnemy) {
			damage = enemyDamage;
			isReducingDamageOverTime = true;
		} else if ( _object.tag == Tags.PLAYER && damagesPlayer ) {
			damage = SMALL_DAMAGE_30;
			isReducingDamageOverTime = false;
		}
		// Without damagesPlayer the player is skipped entirely, while any other object still gets
		// the hit.
		if ( _object.tag != Tags.PLAYER || ( _object.tag == Tags.PLAYER && damagesPlayer ) ) {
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

	/// <summary>
	/// reset restores the defaults 1, 2.5 and 2, so this call must come after reset.
	/// </summary>
	public void setExplosionSizeAndSpeed(float endSize = 1, float growSpeed = 2.5f, float shrinkSpeed = 2) {
		this.endSize = endSize;
		this.growSpeed = growSpeed;
		this.shrinkSpeed = shrinkSpeed;
	}

	public override void reset() {
		base.reset();
		scaleX = scaleY = 0.1f;
		isShrinking = true;
		releasedBoomTimer = 0.05f;
		growSpeed = 2.5f;
		shrinkSpeed = 2f;
		endSize = 1;
		increaseGrowSpeed = 0;

		damagesPlayer = true;
		enemyDamage = 400f;
		spawnExplosionEffects = true; // für tutorial
		color = 0xffffff;
	}

	public override void kill() {
		base.kill();
	}

	// After the Explosion ist tiny the explosion growns again
	protected void shrinkExplosion() {
		// With the reset values, scale 0.1 at speed 2 falls below 0.001 after about 0.05 s.
		scaleX -= shrinkSpeed * timeElapsed;
		scaleY = scaleX;
		if (scaleX < 0.001f) {
			isShrinking = false;
			onGrowStart();
		}
	}

	protected void growExplosion() {
		growSpeed += increaseGrowSpeed * timeElapsed;
		scaleX += growSpeed * timeElapsed;
		scaleY = scaleX;

		// releasing booms when growing
		releasedBoomTimer -= timeElapsed;
		if (releasedBoomTimer < 0) {
			// The next boom comes 0.1 s plus 0.1 times UMath.random() later; the first one fires
			// 0.05 s into growth.
			releasedBoomTimer = 0.1f + UMath.random() * 0.1f;
			SFX.MultipleExplosionsWhileNukeIsGrowing();
		}

		// With the default speeds and no increase, growing from near 0 to 1 takes about 0.4 s.
		if (scaleX > endSize) {
			kill();
		}
	}

	protected void onGrowStart() {
		if (spawnExplosionEffects) {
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
		}
	}
}
