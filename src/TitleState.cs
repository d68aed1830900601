using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using BlendModes;
using Flixel;

public class TitleState : FlxState
{
	public PlayerCursor playerCursor;
	
	private List<Button> navigationElements = new List<Button>();
	
	public static bool visitedFlag = false;
	private FlxSprite arrowPointingAtSelectedRow;
	private float life;
	private Button languageButton;
	private SettingsGroup creditsGroup;
	private Button playButton;
	private Button creditsButton;
	private Button quitButton;
	private FlxSprite menuBackground;
	private FlxSprite logo;
	private FlxSprite helicopter;
	private FlxGroup pressStartButtonGroup;
	private Sequence pressStartTextBlinkingSequence;
	private GameText pressStartText;
	private FlxSprite pressStartBackground;
	private FlxSprite topEdgeCover;
	private FlxSprite bottomEdgeCover;
	private GameText versionText;
	private bool started;
	private int selectedIndex;
	private Button selectedElement;
	private bool wasSettingsJustClosed;
	private bool isStartPressed;
	
	public override void create()
	{
		base.create();
		
		Achievements.checkUnlocks();

		haveTransition = true;
		TitleState.visitedFlag = true;
		showCursor = true;
		
		// sound
		SoundManager.PlayConnection("title");
		
		// background
		FlxSprite bg;
		
		bg = FlxNew.Create<FlxSprite>(false);
		bg.Construct(0, 0);
		bg.loadGraphic(Data.instance.SpriteTitleScreenBackground);
		add(bg);
		bg._x = FlxG.center;
		bg._y = FlxG.center;
			
		SmokeBackground smokeBackground = FlxNew.Create<SmokeBackground>(false);
		smokeBackground.Construct();
		add(smokeBackground);
		
		// press start
		pressStartButtonGroup = FlxNew.Create<FlxGroup>(false);
		pressStartButtonGroup.Construct(0);
		
		pressStartBackground = FlxNew.Create<FlxSprite>(false);
		pressStartBackground.Construct(0, 0);
		pressStartBackground.loadGraphic(Data.instance.SpriteTitleScreenPressStartBackground);
		pressStartButtonGroup.add(pressStartBackground);
		
		pressStartBackground._x = FlxG.center;
		pressStartBackground.y = FlxG.height - pressStartBackground.height - 20;
		
		pressStartText = FlxNew.CreateText<GameText>(false);
		pressStartText.Construct(0, 0, pressStartBackground.width, "PRESS START", 40, "center", Const.COLOR_TEXT_WHITE, Data.FontBombard, BlendMode.None);
		pressStartText.blend = null;
		pressStartText.disableUnderlay();
		pressStartText._x = pressStartBackground._x;
		pressStartText._y = pressStartBackground._y;
		pressStartButtonGroup.add(pressStartText);
		
		// is title state
		showMenu();
	}
	
	private void showMenu()
	{
		// start the voice line and upcoming animations
		isStartPressed = true;
		
		// voice line of the player character
		Voices.playVoice(Voices.TeltaVanIntro);
		
		// helicopter -----------------------
		float positionX = FlxG.camera.realCamera.upscaledX;
		helicopter = FlxNew.Create<FlxSprite>(false);
		helicopter.Construct(0, 0);
		helicopter.loadGraphic(Data.instance.SpriteTitleScreenHelicopter);
		add(helicopter);
		
		helicopter.x = positionX + 262;
		helicopter.y = -88;
		
		// background -----------------------
		menuBackground = FlxNew.Create<FlxSprite>(false);
		menuBackground.Construct(0, 0);
		menuBackground.loadGraphic(Data.instance.SpriteTitleScreenMenuBackground);
		add(menuBackground);
		
		menuBackground.x = 37 + positionX;
		menuBackground.y = 0;
		
		// logo -----------------------------
		logo = FlxNew.Create<FlxSprite>(false);
		logo.Construct(0, 0);
		logo.loadGraphic(Data.instance.SpriteTitleScreenLogo);
		add(logo);
		
		logo.x = positionX + 40.5f;
		logo.y = 87.5f;
		
		// menu buttons ---------------------
		playButton =		addButton(Data.instance.SpriteTitleScreenPlayButton, TXT.Get(TXT.TITLE_SCREEN_PLAY), onPlay, 84);
		creditsButton =	addButton(Data.instance.SpriteTitleScreenCreditsButton, TXT.Get(TXT.TITLE_SCREEN_CREDITS), onCredits, 36);
		quitButton =		addButton(Data.instance.SpriteTitleScreenQuitButton, TXT.Get(TXT.TITLE_SCREEN_QUIT), onQuit, 36);
		
		float normalPlayButtonY = 336f;
		float normalSecondButtonOffsetY = 338f;
		
		playButton._x = menuBackground._x;
		creditsButton.x = playButton.x;
		quitButton.x = playButton.x + playButton.width - quitButton.width;
		playButton.y = normalPlayButtonY;
		creditsButton.y = playButton.y + playButton.height + 7;
		quitButton.y = creditsButton.y;
		
		UnityEngine.Sprite language = Data.instance.SpriteLanguageIconEnglish;
		int languageRead = SaveData.instance.read<int>(SaveData.LANGUAGE);
		
		if(languageRead == Const.LANGUAGE_ENGLISH)
		{
			language = Data.instance.SpriteLanguageIconEnglish;
		}
		else if(languageRead == Const.LANGUAGE_GERMAN)
		{
			language = Data.instance.SpriteLanguageIconGerman;
		}
		else if(languageRead == Const.LANGUAGE_SPANISH)
		{
			language = Data.instance.SpriteLanguageIconSpanish;
		}
		else if(languageRead == Const.LANGUAGE_RUSSIAN)
		{
			language = Data.instance.SpriteLanguageIconRussian;
		}
		else if(languageRead == Const.LANGUAGE_FRENCH)
		{
			language = Data.instance.SpriteLanguageIconFrench;
		}
		else if(languageRead == Const.LANGUAGE_CHINESE)
		{
			language = Data.instance.SpriteLanguageIconChinese;
		}
		else if(languageRead == Const.LANGUAGE_JAPANESE)
		{
			language = Data.instance.SpriteLanguageIconJapanese;
		}

		languageButton = FlxNew.Create<Button>(false);
		languageButton.Construct(0, 0, language, onLanguage);
		add(languageButton);
		
		languageButton.x = FlxG.camera.realCamera.upscaledX + FlxG.camera.realCamera.upscaledWidth - languageButton.width - 7;
		languageButton.y = FlxG.height - languageButton.height - 7;
		languageButton.originX = languageButton.originY = 0f;
		languageButton.scaleX = languageButton.scaleY = 0.4f;
		
		// shift it according to the new origin
		languageButton.x += (1 - languageButton.scaleX) * languageButton.width;
		languageButton.y += (1 - languageButton.scaleY) * languageButton.height;
		
		navigationElements.Add(languageButton);
		
		// hide all navigation elements
		foreach(Button item in navigationElements)
		{
			item.exists = false;
		}
		
		// credits group
		creditsGroup = FlxNew.Create<SettingsGroup>(false);
		creditsGroup.Construct(false);
		add(creditsGroup);
		creditsGroup.exists = false;
		creditsGroup.isCreditsOnly = true;
		
		// selected element arrow
		arrowPointingAtSelectedRow = FlxNew.Create<FlxSprite>(false);
		arrowPointingAtSelectedRow.Construct(0, 0);
		arrowPointingAtSelectedRow.loadGraphic(Data.instance.SpriteTextSelect);
		add(arrowPointingAtSelectedRow);
		
		arrowPointingAtSelectedRow.shakesOpposite = false;
		arrowPointingAtSelectedRow.scrollFactorY = arrowPointingAtSelectedRow.scrollFactorX = 0;
		
		arrowPointingAtSelectedRow.y = FlxG.center - 50;
		arrowPointingAtSelectedRow.exists = false;
		
		arrowPointingAtSelectedRow.scaleY = arrowPointingAtSelectedRow.scaleX = 2.6f;

		// cursor
		playerCursor = FlxNew.Create<PlayerCursor>(false);
		playerCursor.Construct(false);
		add(playerCursor);
		
		playerCursor.isTitleScreenOrLanguageScreen = true;
		playerCursor.isMap = false;
		
		// animations ------------------
		float duration = 0.7f;
		
		Point helicopterPositionA = new Point(FlxG.camera.realCamera.upscaledX + FlxG.camera.realCamera.upscaledWidth, helicopter.y);
		Point helicopterPositionB = new Point(helicopter.x, helicopter.y);
		
		helicopter.x = helicopterPositionA.x;
		helicopter.y = helicopterPositionA.y;
		
		Point menuBackgroundPositionA = new Point(menuBackground.x, -menuBackground.height);
		Point menuBackgroundPositionB = new Point(menuBackground.x, menuBackground.y);
		
		menuBackground.x = menuBackgroundPositionA.x;
		menuBackground.y = menuBackgroundPositionA.y;
		
		Point logoPositionA = new Point(FlxG.camera.realCamera.upscaledX - logo.width - 100, logo.y);
		Point logoPositionB = new Point(logo.x, logo.y);
		
		logo.x = logoPositionA.x;
		logo.y = logoPositionA.y;
		
		Point playButtonPositionA = new Point(FlxG.camera.realCamera.upscaledX - playButton.width - 100, playButton.y);
		Point playButtonPositionB = new Point(playButton.x, playButton.y);
		
		playButton.x = playButtonPositionA.x;
		playButton.y = playButtonPositionA.y;
		
		Point creditsButtonPositionA = new Point(FlxG.camera.realCamera.upscaledX - creditsButton.width - 100, creditsButton.y);
		Point creditsButtonPositionB = new Point(creditsButton.x, creditsButton.y);
		
		creditsButton.x = creditsButtonPositionA.x;
		creditsButton.y = creditsButtonPositionA.y;
		
		Point quitButtonPositionA = new Point(FlxG.camera.realCamera.upscaledX - quitButton.width - 100, quitButton.y);
		Point quitButtonPositionB = new Point(quitButton.x, quitButton.y);
		
		quitButton.x = quitButtonPositionA.x;
		quitButton.y = quitButtonPositionA.y;
		
		pressStartBackground.velocity.y = +300;
		pressStartBackground.acceleration.y = +900;
		
		pressStartText.velocity.y = pressStartBackground.velocity.y;
		pressStartText.acceleration.y = pressStartBackground.acceleration.y;
		
		var sequence = DOTween.Sequence();
		
		sequence.Append(DOTween.To((float newX) => {helicopter.x = newX;}, helicopterPositionA.x, helicopterPositionB.x, duration).SetEase(Ease.OutExpo));
		sequence.Join(DOTween.To((float newX) => {menuBackground.y = newX;}, menuBackgroundPositionA.y, menuBackgroundPositionB.y, duration * 0.05f).SetEase(Ease.OutExpo));
		sequence.Join(DOTween.To((float newX) => {logo.x = newX;}, logoPositionA.x, logoPositionB.x, duration).SetEase(Ease.OutExpo));
		sequence.Join(DOTween.To((float newX) => {playButton.x = newX;}, playButtonPositionA.x, playButtonPositionB.x, duration).SetEase(Ease.OutExpo));
		sequence.Join(DOTween.To((float newX) => {creditsButton.x = newX;}, creditsButtonPositionA.x, creditsButtonPositionB.x, duration).SetEase(Ease.OutExpo));
		sequence.Join(DOTween.To((float newX) => {quitButton.x = newX;}, quitButtonPositionA.x, quitButtonPositionB.x, duration).SetEase(Ease.OutExpo));
		
		sequence.Play();
		
		// ui squares
		topEdgeCover = FlxNew.Create<FlxSprite>(false);
		topEdgeCover.Construct(0, 0);
		topEdgeCover.loadGraphic(Data.instance.SpriteDotBlack);
		add(topEdgeCover);
		
		topEdgeCover.scrollFactorY = topEdgeCover.scrollFactorX = 0;
		topEdgeCover.originX = topEdgeCover.originY = 0;
		topEdgeCover.scaleX = UMath.abs(FlxG.camera.realCamera.upscaledWidth);
		topEdgeCover.scaleY = UMath.abs(FlxG.camera.realCamera.upscaledY);
		topEdgeCover.y = -FlxG.camera.realCamera.upscaledY;
		topEdgeCover.x = FlxG.camera.realCamera.upscaledX;
		topEdgeCover.shakeFactor = 0;
		
		bottomEdgeCover = FlxNew.Create<FlxSprite>(false);
		bottomEdgeCover.Construct(0, 0);
		bottomEdgeCover.loadGraphic(Data.instance.SpriteDotBlack);
		add(bottomEdgeCover);
		
		bottomEdgeCover.scrollFactorY = bottomEdgeCover.scrollFactorX = 0;
		bottomEdgeCover.originX = bottomEdgeCover.originY = 0;
		bottomEdgeCover.scaleX = UMath.abs(FlxG.camera.realCamera.upscaledWidth);
		bottomEdgeCover.scaleY = UMath.abs(FlxG.camera.realCamera.upscaledY);
		bottomEdgeCover.y = FlxG.camera.height;
		bottomEdgeCover.x = FlxG.camera.realCamera.upscaledX;
		bottomEdgeCover.shakeFactor = 0;
	}
	
	private void showCreditsButton()
	{
		creditsButton.exists = true;
		onButtonShown();
	}
	
	private void showExitButton()
	{
		quitButton.exists = true;
		onButtonShown();
	}
	
	private void onButtonShown()
	{
		SFX.OnButtonFall();
	}
	
	private void onPlay()
	{
		FlxG.timeScale = 1;
		
		FlxG.switchState("LevelSelectionScreen");
	}
	
	private void onCredits()
	{
		creditsGroup.Open(false);
		creditsGroup.showCreditsGroup();
	}
	
	private void onQuit()
	{
		#if UNITY_EDITOR
		UnityEngine.Debug.Log("Quit");
		#endif

		UnityEngine.Application.Quit();
	}
	
	private void onLanguage()
	{
		FlxG.switchState("LanguageState");
	}
	
	// ---------------------------------------------
	
	protected Button addButton(UnityEngine.Sprite sprite, string label, Action action, int size = 60)
	{
		Button button;
		
		button = FlxNew.Create<Button>(false);
		button.Construct(0, 0, sprite, action);
		add(button);
		
		GameText buttonDescription = button.addDescriptionText(label.ToUpper(), size, 0x010101u, Data.FontBombard, -18);
		buttonDescription.adjustSizeToFrame = true;
		button.scrollFactorX = button.scrollFactorY = 0;
		navigationElements.Add(button);

		return button;
	}
	
	// ---------------------------------------------
	
	public object getTotalValue(bool getLastValue = false)
	{
		object total = 0;
		
		return total;
	}
	
	private void navigateWithKeyboard()
	{
		// settings close
		if(creditsGroup.exists)
		{
			if(Controls.MENU_BACK)
			{
				creditsGroup.Close();
			}
			
			wasSettingsJustClosed = true;
			
			return;
		}
		else if(wasSettingsJustClosed)
		{
			wasSettingsJustClosed = false;
			
			return;
		}

		// go down
		if(Controls.MENU_MOVE_DOWN || Controls.MENU_MOVE_LEFT)
		{
			selectedIndex ++;
			
			if(selectedIndex > navigationElements.Count - 1)
			{
				selectedIndex = 0;
			}
			
			SFX.ButtonHovers();
		}
		
		// go up
		if(Controls.MENU_MOVE_UP || Controls.MENU_MOVE_RIGHT)
		{
			selectedIndex --;
			
			if(selectedIndex < 0)
			{
				selectedIndex = navigationElements.Count - 1;
			}
			
			SFX.ButtonHovers();
		}
		
		if(PlayerCursor.instance.shown)
		{
			for(int i = 0; i < navigationElements.Count; i ++)
			{
				if(navigationElements[i].isSelected)
				{
					selectedIndex = i;
				}
			}

			for(int i = 0; i < navigationElements.Count; i ++)
			{
				navigationElements[i].isSelectedByNavigation = false;
			}
		}
		
		selectedElement = navigationElements[selectedIndex];
		
		if(!PlayerCursor.instance.shown)
		{
			for(int i = 0; i < navigationElements.Count; i ++)
			{
				navigationElements[i].isSelectedByNavigation = false;
			}
			
			selectedElement.isSelectedByNavigation = true;
		}
		
		if(selectedElement == playButton)
		{
			arrowPointingAtSelectedRow._x = selectedElement._x;
			arrowPointingAtSelectedRow.y = selectedElement.y - arrowPointingAtSelectedRow.height - 12;
			arrowPointingAtSelectedRow.angle = 90;
		}
		else if(selectedElement == creditsButton)
		{
			arrowPointingAtSelectedRow._x = selectedElement._x;
			arrowPointingAtSelectedRow.y = selectedElement.y + selectedElement.height + 10;
			arrowPointingAtSelectedRow.angle = 270;
		}
		else if(selectedElement == quitButton)
		{
			arrowPointingAtSelectedRow._x = selectedElement._x;
			arrowPointingAtSelectedRow.y = selectedElement.y + selectedElement.height + 10;
			arrowPointingAtSelectedRow.angle = 270;
		}
		else if(selectedElement == languageButton)
		{
			arrowPointingAtSelectedRow._x = selectedElement._x - 36;
			arrowPointingAtSelectedRow.y = selectedElement.y - arrowPointingAtSelectedRow.height - 10;
			arrowPointingAtSelectedRow.angle = 90;
		}
		
		if(Controls.MENU_ENTER)
		{
			selectedElement.activate();
		}
	}
	
	public override void update()
	{
		if(isStartPressed)
		{
			life += timeElapsed;
			
			if(!started)
			{
				started = true;
				
				foreach(Button item in navigationElements)
				{
					item.exists = true;
				}
				
				arrowPointingAtSelectedRow.exists = true;
			}
		}
		
		base.update();
		
		if(isStartPressed)
		{
			navigateWithKeyboard();
		}
		else
		{
			pressStartText.alpha = 0.5f + UMath.abs(0.5f * UMath.sin(20 * globalTotalTimeElapsed));
			
			if(Controls.MENU_ENTER || FlxG.mouse.justPressed)
			{
				showMenu();
			}
		}
	}
	
	public override void draw()
	{
		base.draw();
	}

	public void playGame()
	{
		FlxG.timeScale = 1;
		FlxG.switchState("LevelSelectionScreen");
	}
	
	public void openCredits()
	{
		FlxG.timeScale = 1;
		FlxG.switchState("CreditsState");
	}
}
