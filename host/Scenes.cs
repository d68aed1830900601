// The scenes, built as the engine would build them from the scene files: a builder for each scene
// name the game loads. The objects every scene shares (the main camera, the FlxG object, the
// music) are made once and kept across loads; each scene then gets its "Global" and its FlxState
// with its data.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	public static readonly Dictionary<string, Type> States = new Dictionary<string, Type>
	{
		{ "TitleState", typeof(TitleState) },
		{ "LanguageState", typeof(LanguageSwitchState) },
		{ "LevelSelectionScreen", typeof(LevelSelectionScreen) },
		{ "PlayState", typeof(PlayState) },
		{ "AuthenticationState", typeof(AuthenticationState) },
		{ "TestState", typeof(TestState) },
		{ "TestPointInPolygonState", typeof(TestPointInPolygonState) },
		{ "TestStateSatOverlap", typeof(TestStateSatOverlap) },
		{ "Testing", typeof(TestingState) },
	};

	static GameObject shared;
	static GameObject logoWithMask;

	public static void RegisterAll()
	{
		foreach (KeyValuePair<string, Type> scene in States)
		{
			string name = scene.Key;
			Type type = scene.Value;
			EnginePlayer.RegisterScene(name, () => Build(name, type));
		}
		EnginePlayer.RegisterScene("GameSettings", BuildSettings);
		EnginePlayer.RegisterPrefab("FlxTextPrefab", TextPrefab());
	}

	/// <summary>
	/// Forgets the shared objects, after EnginePlayer.Reset, so a new game starts from nothing.
	/// </summary>
	public static void Forget()
	{
		shared = null;
		logoWithMask = null;
	}

	static void Build(string name, Type type)
	{
		if (shared == null)
			BuildShared();

		// Every scene holds its own "Global", so the play changes its power-up data makes don't
		// carry into the next scene.
		GameObject global = new GameObject("Global");
		global.AddComponent<SaveData>();
		SceneValues.Apply(global.AddComponent<Global>(), "Global");

		Data data = new GameObject("Data").AddComponent<Data>();
		Placeholders.Fill(data);
		SceneValues.Apply(data, "Data");

		FlxState state = (FlxState)new GameObject(name).AddComponent(type);
		state.data = data;
		state.logoWithMask = logoWithMask;
		SceneValues.Apply(state, name);
	}

	/// <summary>
	/// The camera comes first, because FlxG's Awake reads Camera.main; FlxGame and FlxMouse come
	/// before FlxG, because its Awake looks them up on its own object.
	/// </summary>
	static void BuildShared()
	{
		GameObject cameraObject = new GameObject("Main Camera");
		cameraObject.tag = "MainCamera";
		cameraObject.transform.position = new Vector3(FlxG.upscaleWidth * 0.5f, FlxG.upscaleHeight * 0.5f, -10);
		Camera camera = cameraObject.AddComponent<Camera>();
		camera.orthographic = true;
		GameCameraDirector director = cameraObject.AddComponent<GameCameraDirector>();
		director.targetSize = new Vector2(FlxG.upscaleHeight * UnityEngine.Screen.width / (float)UnityEngine.Screen.height, FlxG.upscaleHeight);
		cameraObject.AddComponent<ScanlinesEffect>();
		cameraObject.AddComponent<FlxCamera>().realCamera = director;
		UnityEngine.Object.DontDestroyOnLoad(cameraObject);

		GameObject sound = new GameObject("SoundManager");
		SceneValues.Apply(sound.AddComponent<SoundManager>(), "SoundManager");
		UnityEngine.Object.DontDestroyOnLoad(sound);

		shared = new GameObject("FlxG");
		shared.AddComponent<FlxGame>();
		shared.AddComponent<FlxMouse>();
		shared.AddComponent<FlxG>();
		UnityEngine.Object.DontDestroyOnLoad(shared);

		logoWithMask = EnginePlayer.CreatePrefab("logoWithMask");
		logoWithMask.AddComponent<SpriteMask>();
		GameObject logo = EnginePlayer.CreatePrefab("logo");
		logo.transform.SetParent(logoWithMask.transform);
		logo.AddComponent<FlxSprite>();
		EnginePlayer.RegisterPrefab("logoWithMask", logoWithMask);
	}

	static GameObject TextPrefab()
	{
		GameObject text = EnginePlayer.CreatePrefab("FlxTextPrefab");
		text.AddComponent<MeshRenderer>();
		text.AddComponent<TMPro.TextMeshPro>();
		return text;
	}
}
