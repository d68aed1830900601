/*
 * Power-up nuke blast. After reset it shrinks from scale 0.3 ever faster; near zero it spawns four
 * centre effects and starts a fresh nuke sound. It then grows with rising speed until its scale
 * passes endSize and it kills itself. While growing it fades the sound, fires boom sounds and
 * scatters five effects around a random ring point. Enemies take 300 damage, and each enemy ID
 * spawns its own burst of four effects only once per reset.
 */
using UnityEngine;
using System.Collections.Generic;

public class PowerUpNukeExplosion : Explosion {					// nuclear bombs and Demolition expert

	public bool				isShrinking = true;
	protected float			releasedBoomTimer = 0.05f;
	public float			endSize = 1f;

	/// <summary>
	/// Created only in reset, so onHit needs reset to have run first; each reset starts a new list.
	/// </summary>
	protected List<int>		hittedIDs;
	protected AudioSource	nukeSound;

	/// <summary>
	/// Shared tables for picking the ring point of growth effects; each picked value is combined
	/// with random jitter.
	/// </summary>
	public static ChanceStruct<int>		explosionDistances;
	public static ChanceStruct<int>		explosionAngles;

	static PowerUpNukeExplosion() {
		explosionDistances = new ChanceStruct<int>(new List<int> {80, 150, 240, 320}, true);
		explosionAngles = new ChanceStruct<int>(new List<int> {45, 90, 135, 180, 225, 270, 315, 0 }, true);
	}

	public float			shrinkSpeed;
	public float			growSpeed;
	private bool			playedWaveExplosion = false;

	public void Construct() {
		base.Construct();

		loadGraphic(Data.instance.SpriteNukeExplosion, true, false, 0, 0);
		animation.add("1", new List<int> {1}, 30, true);
		animation.play("1");

		isReducingDamageOverTime = true;
		standardDamage = damage = 300;

		blend = BlendModes.BlendMode.Screen;

		deathName = "NUKE EXPLOSION";

		// reset replaces these with its own values: growSpeed 4, shrinkSpeed 0.2, endSize 3,
		// damage 300.
		growSpeed = 7f;
		shrinkSpeed = 2.5f;
		endSize = 3f;
		FlxBasic._explosions.add(this);
	}

	public override void onHit(FlxSprite _object) {
		if (_object.isEnemy) {
			damage = 300;
			_object.onHit(this);
			if (!PH.isInArray(_object.ID, hittedIDs)) {
				hittedIDs.Add(_object.ID);
				for (int i = 0; i < 4; i++) {
					ExplosionEffect effect = game.explosionEffects.recycleFromThis(0);
					if (!effect._constructed) {
						effect.Construct();
					}
					effect.reset();
					effect._x = _object._x;
					effect._y = _object._y;
					effect.setAnimation(0);
				}
			}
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
		playWaveExplosion();
	}

	public override void reset() {
		base.reset();
		
		// Stopping here keeps a sound from the previous run from playing on.
		stopNukeSound();

		scaleX = scaleY = 0.3f;
		isShrinking = true;
		releasedBoomTimer = 0.05f;
		growSpeed = 4f;
		endSize = 3f;
		shrinkSpeed = 0.2f;
		damage = 300;
		hittedIDs = new List<int>();
		playedWaveExplosion = false;
	}

	private void playWaveExplosion() {
		if (!playedWaveExplosion) {
			playedWaveExplosion = true;
		}
	}

	protected void stopNukeSound() {
		if (nukeSound != null) {
			nukeSound.stop();
			nukeSound = null;
		}
	}

	public override void kill() {
		base.kill();
	}

	// After the Explosion ist tiny the explosion growns again
	protected void shrinkExplosion() {
		// From the reset values, scale 0.3 reaches near zero after about 0.34 s as shrinkSpeed
		// climbs 4 per second.
		shrinkSpeed += 4f * timeElapsed;
		scaleX -= shrinkSpeed * timeElapsed;
		scaleY = scaleX;
		if (scaleX < 0.001f) {
			isShrinking = false;
			onGrowStart();

			// stopNukeSound sets nukeSound to null, so the null check below always passes and a
			// fresh sound starts.
			stopNukeSound();

			if (nukeSound == null) {
				nukeSound = SFX.NukeExplosion();
			}
		}
	}

	protected void growExplosion() {
		growSpeed += 16f * timeElapsed;
		scaleX += growSpeed * timeElapsed;
		scaleY = scaleX;

		// magically reduce volume over time so there is no previous sound being listened
		if (nukeSound != null){ 
			// Volume runs from 1.95 times the SFX multiplier at scale 0 down to 0.45 times at
			// scale endSize.
			nukeSound.volume = 1.5f * (1.3f - (scaleX / endSize)) * SoundManager.volumeSFXMultiplier;
		}

		// releasing booms when growing
		releasedBoomTimer -= timeElapsed;
		if (releasedBoomTimer < 0) {
			releasedBoomTimer = 0.1f + UMath.random() * 0.1f;
			SFX.MultipleExplosionsWhileNukeIsGrowing();

			// BUGFIX: always spawn close to the explosion
			float distance = 0.6f * explosionDistances.getRndElement(true) + randomRange(-40, 40);
			float angle = explosionAngles.getRndElement(true) + randomRange(-20, 20);
			for (int i = 0; i < 5; i++) {
				ExplosionEffect effect = game.explosionEffects.recycleFromThis(0);
				if (!effect._constructed) {
					effect.Construct();
				}
				effect.reset();
				effect._x = _x + lengthdir_x(distance, angle) + randomRange(-40, 40);
				effect._y = _y + lengthdir_y(distance, angle) + randomRange(-40, 40);
			}
		}

		// From near zero, with growSpeed 4 rising 16 per second, scale 3 is passed after about
		// 0.41 s.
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
	}
}
