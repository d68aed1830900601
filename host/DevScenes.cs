// The developer scenes no menu reaches: "Testing" shows the event log's timeline (Testing), and
// "GameSettings" holds the settings test managers and TestConsole on the UI parts their fields
// name, with the GameSettings asset they read.
using UnityEngine;
using UnityEngine.UI;

public class TestingState : FlxState
{
	public override void create()
	{
		base.create();
		Testing timeline = FlxNew.Create<Testing>(false);
		timeline.Construct();
		add(timeline);
	}
}

public static partial class Scenes
{
	static void BuildSettings()
	{
		if (shared == null)
			BuildShared();
		GameSettings defaults = ScriptableObject.CreateInstance<GameSettings>();
		defaults.soundVolume = defaults.musicVolume = 1f;
		EnginePlayer.RegisterAsset("GameSettings", defaults);

		GameObject canvas = new GameObject("Canvas");
		TestResolutionManager resolution = canvas.AddComponent<TestResolutionManager>();
		resolution.resolutionText = Part<Text>(canvas, "Resolution", 20, 40);
		resolution.prevButton = Part<Button>(canvas, "ResolutionPrev", 20, 60);
		resolution.nextButton = Part<Button>(canvas, "ResolutionNext", 130, 60);
		resolution.applyButton = Part<Button>(canvas, "ResolutionApply", 240, 60);
		TestTextureQualityManager quality = canvas.AddComponent<TestTextureQualityManager>();
		quality.valueText = Part<Text>(canvas, "Quality", 20, 90);
		quality.prevButton = Part<Button>(canvas, "QualityPrev", 20, 110);
		quality.nextButton = Part<Button>(canvas, "QualityNext", 130, 110);
		TestSoundManager sound = canvas.AddComponent<TestSoundManager>();
		sound.soundSlider = Part<Slider>(canvas, "SoundVolume", 20, 140);
		sound.musicSlider = Part<Slider>(canvas, "MusicVolume", 20, 170);
		TestWindowModeManager window = canvas.AddComponent<TestWindowModeManager>();
		window.fullscreenButton = Part<Button>(canvas, "Fullscreen", 20, 200);
		window.windowedButton = Part<Button>(canvas, "Windowed", 130, 200);
		Part<Text>(canvas, "Console", 20, 240).gameObject.AddComponent<TestConsole>();
	}

	/// <summary>
	/// A UI part under the canvas, at x, y game units from the top left.
	/// </summary>
	static T Part<T>(GameObject canvas, string name, float x, float y) where T : Component
	{
		GameObject part = new GameObject(name);
		part.transform.SetParent(canvas.transform);
		part.transform.position = new Vector3(x * FlxG.UPSCALE, FlxG.upscaleHeight - y * FlxG.UPSCALE, 0);
		return part.AddComponent<T>();
	}
}
