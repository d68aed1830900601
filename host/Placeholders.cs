// Missing art and sound: every Sprite, Sprite[] and AudioClip field of the game's Data gets a blank
// placeholder named after its field (there are no image or sound files).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Placeholders
{
	/// <summary>
	/// Frames in a blank animation; a field that needs more gets its list in the scene values.
	/// </summary>
	public const int FRAMES = 32;
	public const int SIZE = 32;

	static readonly Texture2D blank = new Texture2D(SIZE, SIZE);
	static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
	static readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

	public static void Fill(object target)
	{
		foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (field.FieldType == typeof(Sprite))
				field.SetValue(target, Sprite(field.Name));
			else if (field.FieldType == typeof(Sprite[]))
			{
				var frames = new Sprite[FRAMES];
				for (int i = 0; i < FRAMES; i++)
					frames[i] = Sprite(field.Name + "[" + i + "]");
				field.SetValue(target, frames);
			}
			else if (field.FieldType == typeof(AudioClip))
				field.SetValue(target, Clip(field.Name));
		}
	}

	/// <summary>
	/// A name in the scene values may end in the art's size in pixels ("NAME 948x32"), where the
	/// play or a layout relies on it (a beam's length is its reach, a button's size is where it is clicked).
	/// </summary>
	public static Sprite Sprite(string name)
	{
		if (!sprites.TryGetValue(name, out Sprite sprite))
		{
			string[] size = (name.Split(' ') is { Length: 2 } words ? words[1] : SIZE + "x" + SIZE).Split('x');
			sprite = UnityEngine.Sprite.Create(blank, new Rect(0, 0, int.Parse(size[0]), int.Parse(size[1])), new Vector2(0.5f, 0.5f), 1f);
			sprite.name = name.Split(' ')[0];
			sprites[name] = sprite;
		}
		return sprite;
	}

	public static AudioClip Clip(string name)
	{
		if (!clips.TryGetValue(name, out AudioClip clip))
			clips[name] = clip = AudioClip.Create(name, 44100, 1, 44100, false);
		return clip;
	}
}
