/*
 * A rotor sprite that spins all the time and, while activateOverdrive is set, switches to a fury
 * state that damages and sets immortal. checkPieceOverlap decides contact by distance from the
 * rotor's point to an object's center. onHit spawns a pooled spark and passes the hit back to the
 * object. managePropelerHitSound turns each frame's hits into a sound volume. update syncs the
 * state from activateOverdrive after the base update.
 */
using UnityEngine;
using System.Collections.Generic;

public class DummyPropeller : FlxSprite
{
	public bool isDamaging;
	public bool isInFuryMode;
	public float propelerSize;

	public AudioSource propelerHitSound;
	public bool propelerHit = false;

	/// <summary>
	/// NORMAL is left at 0, the same default as propelerState, so a new rotor starts in the normal
	/// state.
	/// </summary>
	private int PROPELER_STATE_SPECIAL = 1;
	private int PROPELER_STATE_NORMAL;
	private int propelerState;

	public bool activateOverdrive = false;
	public float propelerHitSoundVolume = 1;

	public DummyPropeller()
	{
	}
	
	public void Construct()
	{
		Construct(0, 0);

		loadGraphic(Data.instance.SpritePlayerRotor);

		animation.add("0", new List<int>(){0},30,true);
		animation.add("1", new List<int>(){1},30,true);

		animation.play("0");

		angularVelocity = 1000;
		
		tag = Tags.PROPELER;
	}
	
	public bool checkPieceOverlap(FlxSprite _object)
	{
		// Non-bullet reach is 60 + 18 - 8 = 70 in normal mode and 60 + 10 - 8 = 62 in fury mode;
		// bullets use 56 in either mode.
		float propelerReach = 60;
		float propelerReachPlayer = 10;
		
		if(!isInFuryMode)
		{
			propelerReachPlayer = 18;
		}
		
		propelerReachPlayer -= 8;
		
		if(!_object.isBullet 
			&& PH.distance(_x, _y, _object.x + _object.width / 2, _object.y + _object.height / 2) < (propelerReach + propelerReachPlayer))
		{
			return true;
		}
		if(_object.isBullet && PH.distance(_x, _y, _object.x + _object.width / 2, _object.y + _object.height / 2) < (propelerReach + -4))
		{
			return true;
		}
		
		return false;
	}
	
	public void spawnEffectOnHit(FlxSprite _object)
	{
		propelerHit = true;

		// A hit after silence jumps straight to 0.5, and later hits ramp up by 2 per second to 1.
		// In fury mode the volume is pinned at 0.6.
		if(propelerHitSoundVolume < 0.5f)
		{
			propelerHitSoundVolume = 0.5f;
		}
		else
		{
			propelerHitSoundVolume += 2 * timeElapsed;

			if(propelerHitSoundVolume > 1)
				propelerHitSoundVolume = 1;
		}

		if(propelerState == PROPELER_STATE_SPECIAL)
		{
			propelerHitSoundVolume = 0.6f;
		}

		PropelerHitEffect propellerHitEffect = game.propelerSparksEffects.recycleFromThis(0);

		// Pooled effects are constructed only the first time they are recycled; reset runs on
		// every reuse.
		if(!propellerHitEffect._constructed)
		{
			propellerHitEffect.Construct();
		}
		
		propellerHitEffect.reset();
		propellerHitEffect.shrinkSpeed = 2;
		
		float angleTowards = PH.angleTowards(_object._x, _object._y, _x, _y);
		
		// The spark sits on the rotor's rim along the angle between the two points and is turned
		// by up to 45 degrees either way. It then flies at 250 in a direction roughly opposite
		// that angle.
		propellerHitEffect.angle = angleTowards - 45 + (UMath.random() * 90);
		propellerHitEffect._x = _x + lengthdir_x(width * scaleX / 2, angleTowards);
		propellerHitEffect._y = _y + lengthdir_y(height * scaleY / 2, angleTowards);
		
		propellerHitEffect.setVelocity (250, 180 + propellerHitEffect.angle - 45 + (UMath.random() * 90));
		
		if (propellerHitEffect.getDirection() > propellerHitEffect.angle) {
			propellerHitEffect.angularVelocity = 300;
		} else {
			propellerHitEffect.angularVelocity = -300;
		}
	}
	
	public override void onHit(FlxSprite _object)
	{
		spawnEffectOnHit(_object);
		_object.onHit(this);
	}

	protected void managePropelerHitSound()
	{
		// With no hit this frame the volume fades by 2 per second to 0. propelerHit is cleared at
		// the end, so each frame needs a new hit to hold the volume.
		if(!propelerHit)
		{
			propelerHitSoundVolume -= 2 * timeElapsed;

			if(propelerHitSoundVolume < 0)
				propelerHitSoundVolume = 0;
		}

		// The net factor is 1.3, or 1.25 times that in fury; e.g. full volume in fury gives 1.625
		// × 6 = 9.75 times the SFX multiplier.
		float volume = 0.8f * propelerHitSoundVolume;
		volume /= 0.8f;
		volume *= 1.3f;
		
		if(propelerState == PROPELER_STATE_SPECIAL)
		volume *= 1.25f;
		
		if(volume < 0)
		{
			volume = 0;
		}

		propelerHitSound.volume = volume * 6 * SoundManager.volumeSFXMultiplier;
		propelerHit = false;
	}

	public void stopSounds()
	{
		if (propelerHitSound != null)
		{
			propelerHitSound.stop();
			propelerHitSound = null;
		}
	}
	
	public override void update()
	{
		base.update();
		if(activateOverdrive)
		{
			// The animation is replayed only when the state changes, not on every frame.
			if(propelerState == PROPELER_STATE_NORMAL)
				animation.play("1");

			propelerState = PROPELER_STATE_SPECIAL;
			isInFuryMode = true;
			isDamaging = true;
			immortal = true;
		}
		else
		{
			if(propelerState == PROPELER_STATE_SPECIAL)
				animation.play("0");

			propelerState = PROPELER_STATE_NORMAL;
			isInFuryMode = false;
			isDamaging = false;
			immortal = false;
		}
	}
}
