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
		EnginePlayer.RegisterAsset("GameSettings", ScriptableObject.CreateInstance<GameSettings>());

		GameObject canvas = new GameObject("Canvas");
		TestResolutionManager resolution = canvas.AddComponent<TestResolutionManager>();
		resolution.prevButton = Part<Button>(canvas, "ResolutionPrev");
		resolution.nextButton = Part<Button>(canvas, "ResolutionNext");
		resolution.applyButton = Part<Button>(canvas, "ResolutionApply");
		resolution.resolutionText = Part<Text>(canvas, "Resolution", 40);
		TestTextureQualityManager quality = canvas.AddComponent<TestTextureQualityManager>();
		quality.prevButton = Part<Button>(canvas, "QualityPrev");
		quality.nextButton = Part<Button>(canvas, "QualityNext");
		quality.valueText = Part<Text>(canvas, "Quality", 80);
		TestSoundManager sound = canvas.AddComponent<TestSoundManager>();
		sound.soundSlider = Part<Slider>(canvas, "SoundVolume");
		sound.musicSlider = Part<Slider>(canvas, "MusicVolume");
		TestWindowModeManager window = canvas.AddComponent<TestWindowModeManager>();
		window.fullscreenButton = Part<Button>(canvas, "Fullscreen");
		window.windowedButton = Part<Button>(canvas, "Windowed");
		Part<Text>(canvas, "Console", 120).gameObject.AddComponent<TestConsole>();
	}

	/// <summary>
	/// A UI part under the canvas, y game units from the top.
	/// </summary>
	static T Part<T>(GameObject canvas, string name, float y = 0) where T : Component
	{
		GameObject part = new GameObject(name);
		part.transform.SetParent(canvas.transform);
		part.transform.position = new Vector3(20 * FlxG.UPSCALE, FlxG.upscaleHeight - y * FlxG.UPSCALE, 0);
		return part.AddComponent<T>();
	}
}
