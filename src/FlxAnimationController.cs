/*
 * Holds a sprite's named animations, tracks which one is current, and turns frame changes into
 * sprite frames. play and the curAnim and name setters switch animations and stop the old one.
 * update advances only the current animation. Its frame changes come back through frameIndex,
 * which wraps the index, sets the sprite's frame from framesData and fires callback. add checks
 * frame indexes against the sprite's frame count, so the sprite needs its frames before animations
 * are added.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FlxAnimationController
{
	private Dictionary<string, FlxAnimation> _animations;

	public Action<string, int, int> callback;

	private FlxSprite _sprite;

	private FlxAnimation _curAnim;

	private int _frameIndex;

	public FlxAnimationController(FlxSprite Sprite)
	{
		_sprite = Sprite;
		_animations = new Dictionary<string, FlxAnimation>();
	}

	public FlxAnimation curAnim
	{
		get
		{
			FlxAnimation result = null;
			result = _curAnim;
			return result;
		}
		set
		{
			// Assigning the current animation again doesn't restart it. A different one is started
			// with a non-forced play.
			if (value != null && value != _curAnim)
			{
				if (_curAnim != null)
				{
					_curAnim.stop();
				}
				value.play();
			}
			_curAnim = value;
		}
	}

	public bool paused
	{
		get
		{
			bool result = false;
			if (_curAnim != null)
			{
				result = _curAnim.paused;
			}
			return result;
		}
		set
		{
			if (_curAnim != null)
			{
				_curAnim.paused = value;
			}
		}
	}

	public string name
	{
		get
		{
			string result = string.Empty;
			if (_curAnim != null)
			{
				result = _curAnim.name;
			}
			return result;
		}
		set
		{
			play(value);
		}
	}

	private int frames
	{
		get
		{
			return _sprite.frames;
		}
	}

	public void update()
	{
		if (_curAnim != null)
		{
			_curAnim.update();
		}
	}

	/// <summary>
	/// Names already present here are kept by add. The name assignment afterwards starts the
	/// source's current animation by name.
	/// </summary>
	public FlxAnimationController copyFrom(FlxAnimationController controller)
	{
		foreach (KeyValuePair<string, FlxAnimation> animation in controller._animations)
		{
			FlxAnimation sourceAnimation = animation.Value;
			// Passes a copy of the frame list, so trimming here leaves the source list intact.
			add(sourceAnimation.name, new List<int>(sourceAnimation._frames), sourceAnimation.frameRate, sourceAnimation.looped);
		}
		name = controller.name;
		frameIndex = controller.frameIndex;
		return this;
	}

	public void destroyAnimations()
	{
		clear_animations();
		clear_prerotated();
	}

	public void destroy()
	{
		destroyAnimations();
		_animations = null;
		callback = null;
		_sprite = null;
	}

	private void clear_prerotated()
	{
	}

	private void clear_animations()
	{
		if (_animations != null)
		{
			foreach (KeyValuePair<string, FlxAnimation> animation in _animations)
			{
				FlxAnimation storedAnimation = animation.Value;
				if (storedAnimation != null)
				{
					storedAnimation.destroy();
				}
			}
		}
		_curAnim = null;
	}

	public FlxAnimation get(string Name)
	{
		return _animations[Name];
	}

	public void add(string Name, List<int> Frames, int FrameRate = 30, bool Looped = true)
	{
		// Walks backwards so RemoveAt doesn't shift entries not yet checked. The caller's list is
		// trimmed in place: with 4 sprite frames, [0, 2, 5, 3] becomes [0, 2, 3].
		for (int i = Frames.Count - 1; i >= 0; i--)
		{
			if (Frames[i] >= frames)
			{
				Debug.LogWarning("INCORRECT NUMBER OF FRAMES " + Name + "   " + Frames.Count);
				Frames.RemoveAt(i);
			}
		}
		// A list left empty adds nothing, and a name already registered keeps its first animation.
		if (Frames.Count > 0)
		{
			FlxAnimation flxAnimation = new FlxAnimation(this, Name, Frames, FrameRate, Looped);
			if (!_animations.ContainsKey(Name))
			{
				_animations.Add(Name, flxAnimation);
			}
		}
	}

	public void play(string AnimName, bool Force = false, int Frame = 0)
	{
		if (AnimName == null)
		{
			if (_curAnim != null)
			{
				_curAnim.stop();
			}
			_curAnim = null;
			return;
		}
		// The lookup goes into a local, so an unknown name leaves the current animation as it is.
		FlxAnimation anim;
		_animations.TryGetValue(AnimName, out anim);
		if (anim == null)
		{
			Debug.LogWarning("No animation called \"" + AnimName + "\"");
			return;
		}
		// Playing the current name again doesn't stop it, so without Force it resumes instead of
		// restarting.
		if (_curAnim != null && AnimName != _curAnim.name)
		{
			_curAnim.stop();
		}
		_curAnim = _animations[AnimName];
		_curAnim.play(Force, Frame);
	}

	public void pause()
	{
		if (_curAnim != null)
		{
			_curAnim.paused = true;
		}
	}

	public void resume()
	{
		if (_curAnim != null)
		{
			_curAnim.paused = false;
		}
	}

	public FlxAnimation getByName(string Name)
	{
		return _animations[Name];
	}

	public void randomFrame()
	{
		if (_curAnim != null)
		{
			_curAnim.stop();
			_curAnim = null;
		}
		// The current animation is cleared first, so later updates don't overwrite this frame.
		frameIndex = UMath.floor(UMath.random() * (float)frames);
	}

	public int frameIndex
	{
		get
		{
			return _frameIndex;
		}
		set
		{
			int frame = value;
			if (_sprite.framesData != null)
			{
				// Wraps into range: 10 with 4 frames becomes 2. When framesData is null, the raw
				// value is stored with no wrap and no callback.
				frame %= frames;
				if (_sprite != null && _sprite.framesData != null && _sprite.framesData.Length > frame)
				{
					_sprite.frame = _sprite.framesData[frame];
				}
				if (callback != null)
				{
					// With no current animation, the second argument is the wrapped frame itself.
					callback(_curAnim?.name, _curAnim?.curFrame ?? frame, frame);
				}
			}
			_frameIndex = frame;
		}
	}

	public bool get_finished()
	{
		// Reports finished when no animation is current.
		bool result = true;
		if (_curAnim != null)
		{
			result = _curAnim.finished;
		}
		return result;
	}

	private bool set_finished(bool Value)
	{
		if (Value && _curAnim != null)
		{
			_curAnim.finished = true;
			frameIndex = _curAnim.numFrames - 1;
		}
		return Value;
	}
}
