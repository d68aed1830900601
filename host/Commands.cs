// The host's input and screen: one command per line (wait N, press KEY, down KEY, up KEY, mouse X Y,
// click [X Y], scroll D, screen, quit). Positions are screen positions in game units, the same ones
// `screen` prints: x from the left, y from the top.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Commands
{
	static float mouseX, mouseY;
	const int CLICK_FRAMES = 5;

	public static void Run(TextReader input, TextWriter output)
	{
		string line;
		while (!EnginePlayer.QuitRequested && (line = input.ReadLine()) != null)
		{
			if (!Execute(line, output))
				break;
		}
	}

	/// <summary>
	/// Runs one command line; false when the run should end.
	/// </summary>
	public static bool Execute(string line, TextWriter output)
	{
		string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
			return true;
		switch (words[0])
		{
			case "wait":
				Frames(words.Length > 1 ? int.Parse(words[1]) : 1);
				break;
			case "press":
				Input.SetKey(Key(words[1]), true);
				Frames(1);
				Input.SetKey(Key(words[1]), false);
				Frames(1);
				break;
			case "down":
				Input.SetKey(Key(words[1]), true);
				Frames(1);
				break;
			case "up":
				Input.SetKey(Key(words[1]), false);
				Frames(1);
				break;
			case "mouse":
				MoveMouse(Number(words[1]), Number(words[2]));
				Frames(1);
				break;
			case "click":
				if (words.Length > 2)
				{
					MoveMouse(Number(words[1]), Number(words[2]));
					Frames(1);
				}
				// Held for a few frames, as a person clicks: the map hides its cursor on the press
				// frame and shows it again the frame after, and its buttons read the release only
				// while the cursor shows.
				Input.SetMouseButton(0, true);
				Frames(CLICK_FRAMES);
				Input.SetMouseButton(0, false);
				Frames(1);
				break;
			case "scroll":
				Input.SetMouseScroll(Number(words[1]));
				Frames(1);
				break;
			case "screen":
				Screen(output);
				break;
			case "quit":
				return false;
			default:
				output.WriteLine("unknown command: " + line);
				break;
		}
		return !EnginePlayer.QuitRequested;
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count && !EnginePlayer.QuitRequested; i++)
			EnginePlayer.Frame();
	}

	static KeyCode Key(string name)
	{
		return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Game units to the camera's screen pixels: the world holds x * UPSCALE and y flipped from the
	/// bottom of the upscaled game height, as FlxMouse reads it back.
	/// </summary>
	static void MoveMouse(float x, float y)
	{
		mouseX = x;
		mouseY = y;
		Vector3 pixel = Camera.main.WorldToScreenPoint(new Vector3(x * FlxG.UPSCALE, FlxG.upscaleHeight - y * FlxG.UPSCALE, 0));
		Input.SetMousePosition(pixel.x, pixel.y);
	}

	/// <summary>
	/// Prints what the renderer would draw this frame: the scene, the window (size, mode, vsync,
	/// the scanlines effect), then every visible text and sprite, farthest first (the game hands
	/// lower z to what it draws later).
	/// </summary>
	public static void Screen(TextWriter output)
	{
		output.WriteLine("scene " + EnginePlayer.CurrentSceneName);
		ScanlinesEffect scanlines = Camera.main.GetComponent<ScanlinesEffect>();
		output.WriteLine("window " + UnityEngine.Screen.width + "x" + UnityEngine.Screen.height + (UnityEngine.Screen.fullScreen ? " fullscreen" : " windowed") + " vsync " + QualitySettings.vSyncCount
			+ " scanlines " + (scanlines.enabled ? Math.Round(scanlines.lineIntensity, 2).ToString(CultureInfo.InvariantCulture) : "off"));
		foreach (string line in ScreenLines())
			output.WriteLine(line);
		output.WriteLine("end screen");
	}

	public static List<string> ScreenLines()
	{
		var drawn = new List<(float z, int order, string line)>();
		int order = 0;
		foreach (GameObject g in EnginePlayer.GameObjects)
		{
			if (!g.activeInHierarchy)
				continue;
			Vector3 p = g.transform.position;
			string at = Format(p.x / FlxG.UPSCALE) + " " + Format((FlxG.upscaleHeight - p.y) / FlxG.UPSCALE);
			TMPro.TextMeshPro text = g.GetComponent<TMPro.TextMeshPro>();
			if (text != null && text.enabled && !string.IsNullOrEmpty(text.text) && TextShown(g))
				drawn.Add((p.z, order++, "text \"" + text.text.Replace("\n", "\\n") + "\" at " + at));
			UnityEngine.UI.Text label = g.GetComponent<UnityEngine.UI.Text>();
			if (label != null && label.enabled && !string.IsNullOrEmpty(label.text))
				drawn.Add((p.z, order++, "text \"" + label.text.Replace("\n", "\\n") + "\" at " + at));
			UnityEngine.UI.Selectable part = g.GetComponent<UnityEngine.UI.Selectable>();
			if (part != null && part.enabled)
				drawn.Add((p.z, order++, (part is UnityEngine.UI.Slider slider ? "slider " + g.name + " " + Math.Round(slider.value, 2).ToString(CultureInfo.InvariantCulture) : "button " + g.name) + " at " + at + (part.interactable ? "" : " off")));
			SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
			if (sprite != null && sprite.enabled && sprite.sprite != null && sprite.color.a > 0)
			{
				Vector3 size = sprite.bounds.size;
				drawn.Add((p.z, order++, "sprite " + sprite.sprite.name + " at " + at + " size " + Format(Math.Abs(size.x) / FlxG.UPSCALE) + " " + Format(Math.Abs(size.y) / FlxG.UPSCALE)));
			}
		}
		return drawn.OrderByDescending(d => d.z).ThenBy(d => d.order).Select(d => d.line).ToList();
	}

	static bool TextShown(GameObject g)
	{
		MeshRenderer mesh = g.GetComponent<MeshRenderer>();
		return mesh == null || mesh.enabled;
	}

	static string Format(float value)
	{
		return Math.Round(value).ToString(CultureInfo.InvariantCulture);
	}
}
