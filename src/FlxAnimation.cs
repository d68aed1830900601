/*
 * Plays a list of sprite frame indexes at a fixed rate. update adds elapsed time and steps one
 * frame per delay, wrapping when looped and otherwise clamping at the end with finished set. Every
 * curFrame assignment pushes the list entry through curIndex to the parent's frameIndex.
 */
using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;

public class FlxAnimation : FlxBaseAnimation
{
	public float delay;

	public bool finished;

	public bool paused;

	public bool looped;

	public int numFrames;

	public List<int> _frames;

	private float _frameTimer;

	private int _frameRate;

	private int _curFrame;

	public FlxAnimation(FlxAnimationController Parent, string Name, List<int> Frames, int FrameRate = 0, bool Looped = true) : base(Parent, Name)
	{
		frameRate = FrameRate;
		_frames = Frames;
		numFrames = _frames.Count;
		looped = Looped;
		finished = true;
		paused = true;
		curFrame = 0;
		_frameTimer = 0f;
	}

	public int frameRate
	{
		get
		{
			return _frameRate;
		}
		set
		{
			delay = 0f;
			_frameRate = value;
			if (value > 0)
			{
				// For example, 30 frames per second gives a delay of about 0.033 s. A zero or
				// negative rate leaves delay at 0, so update never advances.
				delay = 1f / (float)value;
			}
		}
	}

	public int curFrame
	{
		get
		{
			return _curFrame;
		}
		set
		{
			if (value >= 0)
			{
				// A non-looped animation stops on its last frame. A looped one relies on update
				// wrapping to 0 before the index passes the end.
				if (!looped && value >= numFrames)
				{
					finished = true;
					_curFrame = numFrames - 1;
				}
				else
				{
					_curFrame = value;
				}
			}
			else
			{
				_curFrame = (int)(UMath.random() * (float)numFrames);
			}
			curIndex = _frames[_curFrame];
		}
	}

	public override void destroy()
	{
		_frames = null;
		name = null;
		base.destroy();
	}

	public void play(bool Force = false, int Frame = 0)
	{
		// A non-forced play resumes a looped or unfinished animation where it is, and reassigns
		// curFrame to push that frame to the sprite again.
		if (!Force && (looped || !finished))
		{
			paused = false;
			finished = false;
			curFrame = curFrame;
		}
		else
		{
			paused = false;
			_frameTimer = 0f;
			if (delay <= 0f || UMath.floatsEqual(delay, 0f, 0.001f) || Frame == numFrames - 1)
			{
				finished = true;
			}
			else
			{
				finished = false;
			}
			if (Frame < 0)
			{
				curFrame = (int)(UMath.random() * (float)numFrames);
			}
			else if (numFrames > Frame)
			{
				curFrame = Frame;
			}
			else
			{
				// A start frame past the end falls back to 0. For example, play(true, 7) on 4
				// frames starts at 0.
				curFrame = 0;
			}
		}
	}

	public void restart()
	{
		play(true);
	}

	public void stop()
	{
		finished = true;
		paused = true;
	}

	public override void update()
	{
		base.update();
		if (delay > 0f && (looped || !finished) && !paused)
		{
			_frameTimer += FlxG.elapsed;
			// Catches up several frames after a long tick: a delay of 0.1 and a timer of 0.25 give
			// two steps with 0.05 left over.
			while ((double)_frameTimer > (double)delay)
			{
				_frameTimer -= delay;
				if (looped && curFrame == numFrames - 1)
				{
					curFrame = 0;
					continue;
				}
				curFrame++;
			}
		}
	}

	public override FlxAnimation clone(FlxAnimationController Parent)
	{
		// The clone gets the same frame list object, not a copy.
		return new FlxAnimation(Parent, name, _frames, frameRate, looped);
	}
}
