/*
 * Shows a story character as a screen-fixed sprite that fades in and out and sways according to an
 * emotion. Show and Hide set direction flags that update uses to move alpha by 5 per second, so a
 * full fade takes about 0.2 s. Both return true once their fade is already done, so callers poll
 * them. startEmotion, called by Show and changePose, loads emo_t with a duration for each emotion
 * and restarts the phase t. update counts emo_t down, turns it into emo_strength, and scales
 * sine-based offsets and angle by it. Hide calls Reset first, clearing tilt, offset, tint and
 * placement.
 */
using System;
using UnityEngine;
using DG.Tweening;
using Object = System.Object;

public class NarrativeCharacter : FlxSprite
{
	public const int EMO_TALKING = 0;
	public const int EMO_ANGRY = 1;
	public const int EMO_LAUGHING = 2;
	public const int EMO_HAPPY = 3;
	public const int EMO_COOL = 4;

	public Sprite image;
	/// <summary>
	/// Oscillation phase, in seconds since the last startEmotion.
	/// </summary>
	private float t = 2;
	private bool isShowing;
	private bool isHiding;
	public bool isPlaced;
	public string identifier = String.Empty;
	public bool talkingEnabled;
	private int emotion = EMO_LAUGHING;
	private float emo_t;
	private float emo_strength;
	private float emo_strength_multi = 1;
	/// <summary>
	/// Scales every sway amplitude. For example, an angry character at strength 1 and multiplier 1
	/// tilts at most 7 * 0.25 = 1.75.
	/// </summary>
	private static float emo_strength_balancer = 0.25f;
	private int currentPose = 1;
	private float targetAngle;
	private float targetOffset;

	public void Construct(Sprite image, String identifier)
	{
		Construct(0, 0);
		this.identifier = identifier;
		this.image = image;
		loadGraphic(image, false, false, 0, 0);
		// A scroll factor of 0 keeps the sprite fixed on screen while the camera moves.
		scrollFactorX = scrollFactorY = 0;
		alpha = 0;
		// Setting the origin at the bottom edge makes tilting pivot around the character's base.
		originY = height;
	}

	public void Reset()
	{
		angle = targetAngle = 0;
		offsetX = targetOffset = 0;
		color = 0xffffff; //reset color
		isPlaced = false;
	}

	public void setEmotionalBehavior(int emotion, float emo_strength_multi)
	{
		
		// Takes effect on the next update using whatever emo_t remains. The new emotion only gets
		// its own duration on the next startEmotion.
		this.emotion = emotion;
		this.emo_strength_multi = emo_strength_multi;
	}

	public override void update()
	{
		base.update();
		float speed = 5 * timeElapsed;
		//controll alpha
		if (isShowing)
			alpha += speed;
		else
			alpha -= speed;
		
		//change emotion
		t += timeElapsed;
		// emo_t counts down to 0 and is held there.
		if (emo_t > 0)
			emo_t -= timeElapsed;
		else
			emo_t = 0;

		
		
		switch (emotion)
		{
			case EMO_TALKING:
				// Talking strength eases toward 2 while more than 0.13 s remain, then eases back
				// toward 0 at twice the rate. It drives a quick vertical bob.
				if (emo_t > 0.13f)
					emo_strength += (2 - emo_strength) * 4 * timeElapsed;
				else
					emo_strength += (-emo_strength) * 8 * timeElapsed;
				offsetY = -UMath.sin(t * 20) * 1 * emo_strength * emo_strength_multi * emo_strength_balancer;
				break;
			case EMO_ANGRY:
				// Strength eases toward the remaining emo_t, so the sway dies out as the countdown
				// reaches 0.
				emo_strength += (emo_t - emo_strength) * 4 * timeElapsed;
				offsetX = -UMath.sin(t * 4 ) * 10 * emo_strength * emo_strength_multi * emo_strength_balancer;
				angle = UMath.sin(t * 30) * 7 * emo_strength * emo_strength_multi * emo_strength_balancer;
				break;
			case EMO_LAUGHING:
				emo_strength += (emo_t - emo_strength) * 4 * timeElapsed;
				offsetX = -UMath.sin(t * 4) * 5 * emo_strength * emo_strength_multi * emo_strength_balancer;
				offsetY = UMath.sin(t * 20) * 5 * emo_strength * emo_strength_multi * emo_strength_balancer;
				angle = UMath.sin(t * 16) * 2 * emo_strength * emo_strength_multi * emo_strength_balancer;
				break;
			// Uses the same motion as laughing, but startEmotion gives only 0.3 s instead of 2, so
			// the sway is shorter and weaker.
			case EMO_COOL:
				emo_strength += (emo_t - emo_strength) * 4 * timeElapsed;
				offsetX = -UMath.sin(t * 4) * 5 * emo_strength * emo_strength_multi * emo_strength_balancer;
				offsetY = UMath.sin(t * 20) * 5 * emo_strength * emo_strength_multi * emo_strength_balancer;
				angle = UMath.sin(t * 16) * 2 * emo_strength * emo_strength_multi * emo_strength_balancer;
				break;
			case EMO_HAPPY:
				// Above 1, emo_t drops at twice the normal rate. Strength rises from 0 to 1 as
				// emo_t falls from 2 to 1, then follows emo_t back down. For example, 1.5 gives
				// 0.5, and the peak lift is -10 * 0.25 = -2.5.
				if (emo_t > 1)
					emo_t -= timeElapsed;
				if (emo_t > 1)
					emo_strength = 2 - emo_t;
				else
					emo_strength = emo_t;
				offsetY = -10 * emo_strength * emo_strength_multi * emo_strength_balancer;
				angle = UMath.cos(emo_t * 16) * emo_strength * 2 * emo_strength_multi * emo_strength_balancer;
				break;
		}
	}

	public void startEmotion()
	{
		switch (emotion)
		{
			case EMO_TALKING:
				emo_t = 2;
				break;
			case EMO_ANGRY:
				emo_t = 1;
				break;
			case EMO_LAUGHING:
				emo_t = 2;
				break;
			case EMO_COOL:
				emo_t = 0.3f;
				break;
			case EMO_HAPPY:
				emo_t = 2;
				break;
		}
		// Every call restarts the phase along with the duration, so repeated calls keep the
		// emotion at its start.
		t = 0;
	}

	/// <summary>
	/// Snaps alpha to the end of whichever fade is in progress.
	/// </summary>
	public void forceAnimationFinish()
	{
		if (isShowing)
			alpha = 1;
		if (isHiding)
			alpha = 0;
	}

	public bool Show()
	{
		isShowing = true;
		isHiding = false;
		startEmotion();
		// Returns true only when the sprite is already almost fully visible. Each call also
		// restarts the emotion.
		if (alpha > 0.99f)
			return true;
		return false;
	}

	public void setActive(bool isActive)
	{
		if (isActive)
		{
			color = 0xffffff;
		}
		else
		{
			// A dark grey tint marks a character who is not the active speaker, while white
			// removes the tint.
			color = 0x333333;
		}
	}

	public bool Hide()
	{
		// Reset runs first, so the fade-out starts with no tilt, offset or tint.
		Reset();
		isShowing = false;
		isHiding = true;
		if (alpha < 0.01f)
			return true;
		return false;
	}

	public void changePose()
	{
		// currentPose alternates between 1 and -1 on each call.
		currentPose *= -1;
		startEmotion();

		targetAngle = 0;
		targetOffset = 0;
	}

	public void setFacingLeft()
	{
		// A negative scaleX mirrors the sprite horizontally. isPlaced stays true until Reset.
		scaleX = -1;
		isPlaced = true;
	}

	public void setFacingRight()
	{
		scaleX = 1;
		isPlaced = true;
	}
}
