/*
 * Base popup for awards. A screen-wide black overlay fades in to 0.8 alpha, and OnShown then plays
 * the next progress sound. After that, a mouse press closes the group, which hides it and calls
 * the OnClose callback.
 */
using UnityEngine;
using Flixel;
using DG.Tweening;

using System;  

public class AwardGroup : FlxGroup
{


	/// <summary>
	/// Shared by all award groups, so consecutive popups step through SFX.progressSounds; with
	/// three sounds it goes 0, 1, 2, 0.
	/// </summary>
	public static int counter = 0;

	protected FlxSprite blackOverlay;

	protected Action OnClose;
	
	public AwardGroup()
	{

	}

	public void Construct(Action OnClose)
	{
		base.Construct();

		blackOverlay = FlxNew.Create<FlxSprite>();
		blackOverlay.Construct(0, 0);
		blackOverlay.loadGraphic(Data.instance.SpriteDotBlack);
		blackOverlay.scaleX = FlxG.width + 2000;
		blackOverlay.scaleY = FlxG.height;

		blackOverlay.originX = blackOverlay.originY = 0;

		add(blackOverlay);
		blackOverlay.alpha = 0;
		blackOverlay.x = -1000;
		blackOverlay.scrollFactorX = blackOverlay.scrollFactorY = 0;

		this.OnClose = OnClose;

		FlxG.mouse.reset();
	}


	public virtual void Open()
	{
		FlxG.mouse.reset();
	}

	public virtual void Close()
	{
		FlxG.mouse.reset();
		exists = false;
		
		if(OnClose != null)
		{
			OnClose();
		}
	}

	public virtual void OnShown()
	{
		playSounds();
	}

	protected virtual void playSounds()
	{
		SFX.OnAwardShown(counter);

		counter++;

		if(counter > SFX.progressSounds.Count - 1)
			counter = 0;
	}

	protected virtual void checkClose()
	{
		
		// Clicks made during the fade-in are ignored.
		if(FlxG.mouse.justPressed && blackOverlay.alpha >= 0.8f)
		{
			Close();
		}
	}

	public override void update()
	{
		base.update();


		checkClose();

		if(blackOverlay.alpha < 0.8f)
		{
			blackOverlay.alpha += 4f * timeElapsed;

			if(blackOverlay.alpha >= 0.8f)
			{
				blackOverlay.alpha = 0.8f;
				// Reached only in the frame the cap is hit, so OnShown runs once per popup.
				OnShown();
			}
		}
	}
}
