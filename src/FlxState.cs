/*
 * Root group that drives the game each frame. Start makes the state current in FlxG.state, creates
 * the exclusivity and top-drawing lists, runs Construct, which starts Init once and then calls
 * create, and builds the pause overlay. Update resets the shared pools and input, watches for idle
 * time, resets globalZ and updates either all members or only the exclusivity list. LateUpdate
 * draws the group, then the top-drawing list, then the pause overlay while paused. Focus and pause
 * events set the static isPaused and disconnect or reconnect Controls.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using AdvancedInspector;
using System.Linq;

public class FlxState : FlxTypedGroup<FlxBasic>
{
	[Inspect(-20)]
	public Data data;
	[Inspect(-20)]
	public GameObject logoWithMask;
	[Inspect(-20)]
	public GameObject video;

	/// <summary>
	/// When this list is not empty, update runs only its entries, not the group members.
	/// </summary>
	public List<FlxBasic> activeExclusivityList;
	public List<FlxBasic> topDrawingList;
	
	
	float inactiveTimer = 0;

	public static int gameFrameStatic;
	static int globalZ; //static zeby globalZ != 0 dopoki kolejny state nie ustawi sie na swoim HARDWARE HAX
	public string name = string.Empty;
	public bool haveTransition = true;
	public bool showCursor = false;
	public bool addCursor = true;
	public static float xOff, yOff;
	public bool persistentUpdate;
	public bool persistentDraw = true;
	public List<FlxText> allTexts = new List<FlxText>();

	FlxGroup pauseBKGGroup;
	public static bool isPaused;
	public static bool wasGameReseted;

	public static bool isMenu;
	public static bool isBossLevel;

	public static AudioSource menuMusic;
	public static AudioSource gameMusic;

	public TransitionState transitionState;

	public static List<Sprite> levelBKGs;

	public FlxState()
	{
	}

	public static float globalTotalTimeElapsed = 0;

	public void Awake()
	{
	}

	public void Start()
	{
		FlxMouse.forceShowMouseTimer = -5;

		Camera.main.rect = new Rect(0, 0, 1, 1);

		SFX.reset();
		Controls.reset();

		FlxG.state = this;

		activeExclusivityList = new List<FlxBasic>();
		topDrawingList = new List<FlxBasic>();

		Construct();

		globalTotalTimeElapsed = SaveData.instance.read<float>(SaveData.STATS_TOTAL_PLAYTIME);

		pauseBKGGroup = FlxNew.Create<FlxGroup>();
		pauseBKGGroup.Construct();

		// The overlay and its sprites use scroll factor 0, so camera scrolling does not move them.
		pauseBKGGroup.scrollFactorX = pauseBKGGroup.scrollFactorY = 0;

		FlxSprite blackBKG;
		blackBKG = FlxNew.Create<FlxSprite>();
		blackBKG.Construct();
		blackBKG.loadGraphic(Data.instance.SpriteDotBlack);
		// Origin 0 makes the one-dot black sprite grow from its top-left corner when scaled to the
		// camera's upscaled size.
		blackBKG.originX = blackBKG.originY = 0;
		blackBKG.alpha = 0.5f;
		blackBKG.scaleX = FlxG.camera.realCamera.upscaledWidth;
		blackBKG.scaleY = FlxG.camera.realCamera.upscaledHeight;
		blackBKG.x = FlxG.camera.realCamera.upscaledX;
		blackBKG.y = FlxG.camera.realCamera.upscaledY;
		blackBKG.scrollFactorX = blackBKG.scrollFactorY = 0;
		pauseBKGGroup.add(blackBKG);

		FlxSprite playIcon;
		playIcon = FlxNew.Create<FlxSprite>();
		playIcon.Construct();
		playIcon.loadGraphic(Data.instance.SpriteMapButtonPlayIcon);
		playIcon._x = FlxG.center;
		playIcon._y = FlxG.center;
		playIcon.scrollFactorX = playIcon.scrollFactorY = 0;
		pauseBKGGroup.add(playIcon);
	}

	T Test<T>() where T : IConvertible
	{
		object val = 2.343f;
		return (T) Convert.ChangeType(val, typeof(T));
	}

	public void OnApplicationFocus(bool focus)
	{
		ShowPauseScreen(!focus);
	}

	public void OnApplicationPause(bool pause)
	{
		ShowPauseScreen(pause);
	}

	void ShowPauseScreen(bool show)
	{
		// Losing focus pauses the game. LateUpdate then draws the overlay, and Controls stay
		// disconnected until focus returns.
		isPaused = show;

		if (isPaused)
		{
			Controls.disconnectOnPause();
		}
		else
		{
			Controls.connectInput();
		}
			
	}




	public int setZ
	{
		set
		{
			globalZ = value;
		}
	}

	/// <summary>
	/// Wraca z Z i uzywamy.
	/// </summary>
	/// <value>The z.</value>
	public static int getZ
	{
		get
		{
			// Each read goes down by 10 and Update sets globalZ back to 0 every frame. So the
			// first caller in a frame gets -10, the next gets -20, and so on.
			globalZ -= 10;

			return globalZ;
		}
	}

	void resetWholeGame()
	{
		wasGameReseted = true;

		SaveData.instance.CreateNewData();

		SoundManager.StopSFX();

		// With INITIAL_RESTART_STATE 0, the stored level backgrounds and mode flags are cleared
		// and the tutorial level is loaded through PlayState. Any other value opens level
		// selection.
		if (Const.INITIAL_RESTART_STATE == 0)
		{
			Level.backgroundGroundSprite = null;
			Level.backgroundWaterSprite = null;
			Level.backgroundWavesSprite = null;

			saveData.save(SaveData.CAMERA_SCROLL_MAP, 0);
			Level.isHardMode = false;
			Level.isSurvivalStatic = false;
			Level.buttonName = "LevelDesertTutorialKillingSoldiers";
			FlxG.nextClass = typeof(LevelDesertTutorialKillingSoldiers);
			FlxG.switchState("PlayState", false);
		}
		else
		{
			FlxG.switchState("LevelSelectionScreen", false);
		}
	}

	void Update()
	{
		if(FlxG.mouse.movedSinceLastFrame)
		{
			FlxMouse.forceShowMouseTimer = 5;
		}

		Cursor.lockState = CursorLockMode.Confined;

		SFX.update();

		// Pooled Points and FlxRects handed out last frame become reusable from this point.
		Point.resetPoolIndex();
		FlxRect.resetPoolIndex();

		Controls.update();

		RPServer.handleInternetConnection();
		Voices.update();

	
		if(Const.RESTART_AFTER_IDLE)
		{
			// Idle time is counted in FlxG.elapsed units, and after more than 60 of them the whole
			// game is reset. Any key, mouse movement or a set wasGameReseted clears the count.
			if(Input.anyKey || FlxG.mouse.movedSinceLastFrame || wasGameReseted)
			{
				inactiveTimer = 0;
			}
			else
			{
				inactiveTimer += FlxG.elapsed;
			}

			if(inactiveTimer > 60)
			{
				inactiveTimer = 0f;
				resetWholeGame();
			}
		}

		Cursor.visible = false;

		SoundManager.clean();

		globalZ = 0; //robimy rozszezenie w scadencjonowaniu, bo czasami dwa obiekty maja te same wartosci i pokazywac sie w losowych kolejnosciach.

		update();
		alwaysUpdate();

		gameFrameStatic++;

		// The frame counter goes back to 0 once it passes 1,000,000.
		if(gameFrameStatic > 1000000)
		{
			gameFrameStatic = 0;
		}

		globalTotalTimeElapsed += FlxG.elapsed;

		if(Controls.RESET_ALL)
		{
			resetWholeGame();
		}
	}

	void LateUpdate()
	{
		draw();

		foreach(FlxBasic b in topDrawingList)
		{
			b.draw();
		}

		if(isPaused)
		{
			pauseBKGGroup.update();
			pauseBKGGroup.draw();
		}
	}

	public override void update()
	{
		UpdateMusicTracks();

		int i = 0;
		FlxBasic basic = null;
		FlxText text = null;

		// Each text with wasUpdating set gets onStoppedUpdating once and has the flag cleared,
		// before any member updates.
		while(i < allTexts.Count)
		{
			text = allTexts[i++];

			if(text != null)
			{
				if(text.wasUpdating)
				{
					text.onStoppedUpdating();
					text.wasUpdating = false;
				}
			}
		}

		i = 0;
		
		if(FlxG.state.activeExclusivityList.Count == 0)
		{
			while (i < Length) 
			{
				
				basic = members[i++];
				if((basic != null) && basic.exists && basic.active)
				{
					basic.update();
				}
			}
		}
		else
		{
			// Entries here are updated even if they are not members of this group. There is no
			// duplicate check, so an entry added twice updates twice per frame.
			for(i = 0; i < FlxG.state.activeExclusivityList.Count; i++)
			{
				basic = FlxG.state.activeExclusivityList[i];
				
				if((basic != null) && basic.exists && basic.active)
				{
					basic.update();
				}
			}
		}
	}

	public void Construct()
	{
		// Init runs at most once for the program, whichever state is constructed first.
		if(!Init.started)
		{
			Init init = new Init();
			init.Start();
		}		

		Construct(0);
		create();
	}



	public void setGameMusic()
	{
		isMenu = false;

		if(!isBossLevel)
		{
			SoundManager.PlayConnection("game", false);	
		}
		else
		{
			SoundManager.PlayConnection("boss", false);
		}
	}

	public void setMenuMusic()
	{
		isMenu = true;

		SoundManager.PlayConnection("menu", false);
	}

	void UpdateMusicTracks()
	{

	}


	public virtual void create()
	{
		if(haveTransition)
		{
			transitionState = FlxNew.Create<TransitionState>();
			transitionState.Construct(null, true);
			add(transitionState);

			// Putting the transition on the top-drawing list makes LateUpdate draw it after the
			// group.
			addToTopDrawingList(transitionState);
		}
	}

	protected void addLevelBackground(float alpha = 0.4f, float x = 0, float y = 0, FlxTypedGroup<FlxSprite> layer = null)
	{
		FlxSprite bkg = FlxNew.Create<FlxSprite>();
		bkg.Construct(x, y);
		bkg.loadGraphic(Data.instance.SpriteBKG);
		bkg.alpha = alpha;
		
		if(layer == null)
		{
			add(bkg);
		}
		else
		{
			layer.add(bkg);
		}
	}

	protected void addLevelBackground(Sprite gfx, float x = 0, float y = 0, bool scrolls = false, float alpha = 1f)
	{
		FlxSprite bkg = FlxNew.Create<FlxSprite>();
		bkg.Construct(x, y);
		bkg.loadGraphic(gfx);
		bkg.alpha = alpha;
		
		add(bkg);

		if(!scrolls)
		{
			bkg.scrollFactorX = bkg.scrollFactorY = 0;
		}
	}

	/// <summary>
	/// Both lists belong to FlxG.state and not necessarily to this instance. The remove methods
	/// take out only the first matching entry.
	/// </summary>
	public void addToActiveExclusivityList(FlxBasic b)
	{
		FlxG.state.activeExclusivityList.Add(b);
	}

	public void removeFromActiveExclusivityList(FlxBasic b)
	{
		FlxG.state.activeExclusivityList.Remove(b);
	}

	public void addToTopDrawingList(FlxBasic b)
	{
		// The top-drawing list keeps no duplicates.
		if(!PH.isInArray(b, FlxG.state.topDrawingList))
		{
			FlxG.state.topDrawingList.Add(b);
		}
	}

	public void removeFromTopDrawingList(FlxBasic b)
	{
		FlxG.state.topDrawingList.Remove(b);
	}

	public void tryUpdate()
	{
	}
}
