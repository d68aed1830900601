/*
 * Builds and runs the in-game HUD as one Flixel group: black edge strips, the UI background, score
 * and high-score texts, the combo text, the special bar, life icons, a grid of progress icons, the
 * goal text, an options button and shared effect groups. Construct creates everything once and
 * must run before update or draw, which read its fields. ResetProgress rebuilds the progress icons
 * and goal bar for the current level. NotifyProgress maps level.percentageComplete onto those
 * icons, while update refreshes the texts and the new-record pulse each frame. Tutorial highlights
 * are queued with highlight and drawn by drawHighlightSections, and the goTo methods leave the
 * level after resetting the time scale.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using DG.Tweening;
using Rewired;
using Flixel;

public class NewInGameMenu : FlxGroup {
	public FlxSprite topCoverSprite;
	public FlxSprite bottomCoverSprite;
	public FlxGroup tutorialLayer;
	
	public FlxTypedGroupProgressIcon progressIconsGroup;
	public FlxTypedGroupProgressIcon fallingProgressIconsGroup;

	public FlxGroup standardGroup;
	protected FlxGroup optionsGroup;

	protected FlxSprite menuBKG;

	protected  GameText timePassedText;

	/// <summary>
	/// Reads as 20 whatever is assigned to it, so NotifyProgress always divides progress over 20
	/// icons, the same number ResetProgress builds.
	/// </summary>
	protected int iconsCount {
		get {
			return 20;
		}
		set {;}
	}

	private int nekiBroj;
	
	public FlxSprite framePowerUp;
	public FlxSprite frameGoalText;
	public FlxSprite frameTrophies;
	public FlxSprite frameProgression;

	public bool highscoreAnimationEnabled;

	public float specialBarMulti = 1;

	// Special //
	private FlxSprite specialBarBKG;
	public GameText goalText;
	public FlxTypedGroupFlxSprite lifeGroup;

	public FlxSprite specialBar;
	private float currentSpecialSizeMulti = 1;

	// Score //
	public GameText scoreText;
	public GameText highscoreText;
	protected AlphaMaskedBar progressBar;
	public GameText sideMissionProgressText;
	
	public FlxSprite ui;
	public FlxSprite blackBKG;

	protected  Flixel.Button restartButton;
	protected  Flixel.Button titleButton;
	protected  Flixel.Button shopButton;
	protected  Flixel.Button mapButton;
	protected  Flixel.Button backButton;

	public ComboText comboText;

	protected  FlxSprite topProgressBar;

	protected  FlxSprite bossFrameBackground;

	public ProgressTextBar progressGoalText;
	public FlxGroup progressGroup;

	public GameText scoreTitle;
	public ComboShardsGroup comboShardsGroup;
	
	public SettingsGroup settingsGroup;
	
	public FlxSprite blackui;
	private FlxSprite highlightTargetArrow;

	public FlxGroup nextPowerUpGroup;
	public LifeIconExplosionEffect lifeIconExplosionEffect;
	
	private FlxSprite leftEdgeCover;
	private FlxSprite rightEdgeCover;
	private FlxSprite topEdgeCover;
	private FlxSprite bottomEdgeCover;
	
	protected Flixel.Button moreGamesButton;
	private Flixel.Button mainMenuButton;
	
	private FlxGroup trophySlotsGroup;

	/// <summary>
	/// Builds every HUD element in one pass. Members draw in the order they are added, so the edge
	/// strips and blackBKG draw first, then the tutorial layer, the UI background, standardGroup,
	/// the options button and finally the two cover sprites.
	/// </summary>
	public void Construct () {
		// Runs the integer Construct overload on this group first, so the group is set up before
		// any add call below.
		Construct(0);

		// Four black strips made by stretching the dot graphic with its scale along the camera's
		// upscaled edges; scroll factor 0 keeps them fixed on screen and shakeFactor 0 keeps them
		// still during screen shake.
		leftEdgeCover = FlxNew.Create<FlxSprite>(false);
		leftEdgeCover.Construct(0, 0);
		leftEdgeCover.loadGraphic(Data.instance.SpriteDotBlack);
		add(leftEdgeCover);
		leftEdgeCover.scrollFactorX = leftEdgeCover.scrollFactorY = 0;
		leftEdgeCover.originX = 0;
		// The width equals the size of the upscaled X offset, and originX 0 makes the strip grow
		// rightward from x; the height is twice the upscaled height plus 100, so it reaches well
		// past the view vertically.
		leftEdgeCover.scaleX = UMath.abs(FlxG.camera.realCamera.upscaledX);
		leftEdgeCover.scaleY = FlxG.camera.realCamera.upscaledHeight * 2 + 100;
		leftEdgeCover._y = FlxG.center;
		leftEdgeCover.x = FlxG.camera.realCamera.upscaledX - 100;
		leftEdgeCover.shakeFactor = 0;

		rightEdgeCover = FlxNew.Create<FlxSprite>(false);
		rightEdgeCover.Construct(0, 0);
		rightEdgeCover.loadGraphic(Data.instance.SpriteDotBlack);
		add(rightEdgeCover);
		rightEdgeCover.scrollFactorX = rightEdgeCover.scrollFactorY = 0;
		rightEdgeCover.originX = 0;
		rightEdgeCover.scaleX = UMath.abs(FlxG.camera.realCamera.upscaledX);
		rightEdgeCover.scaleY = FlxG.camera.realCamera.upscaledHeight * 2 + 100;
		rightEdgeCover._y = FlxG.center;
		rightEdgeCover.x = FlxG.height + 100;
		rightEdgeCover.shakeFactor = 0;

		// The top and bottom strips use origin 0,0, so their scale stretches from the top-left
		// corner; the top one sits above y 0 by the upscaled Y offset and is just as tall, the
		// bottom one starts at the camera height.
		topEdgeCover = FlxNew.Create<FlxSprite>(false);
		topEdgeCover.Construct(0, 0);
		topEdgeCover.loadGraphic(Data.instance.SpriteDotBlack);
		add(topEdgeCover);
		topEdgeCover.scrollFactorX = topEdgeCover.scrollFactorY = 0;
		topEdgeCover.originX = 0;
		topEdgeCover.originY = 0;
		topEdgeCover.scaleX = UMath.abs(FlxG.camera.realCamera.upscaledWidth);
		topEdgeCover.scaleY = UMath.abs(FlxG.camera.realCamera.upscaledY);
		topEdgeCover.y = -FlxG.camera.realCamera.upscaledY;
		topEdgeCover.x = FlxG.camera.realCamera.upscaledX;
		topEdgeCover.shakeFactor = 0;

		bottomEdgeCover = FlxNew.Create<FlxSprite>(false);
		bottomEdgeCover.Construct(0, 0);
		bottomEdgeCover.loadGraphic(Data.instance.SpriteDotBlack);
		add(bottomEdgeCover);
		bottomEdgeCover.scrollFactorX = bottomEdgeCover.scrollFactorY = 0;
		bottomEdgeCover.originX = 0;
		bottomEdgeCover.originY = 0;
		bottomEdgeCover.scaleX = UMath.abs(FlxG.camera.realCamera.upscaledWidth);
		bottomEdgeCover.scaleY = UMath.abs(FlxG.camera.realCamera.upscaledY);
		bottomEdgeCover.y = FlxG.camera.height;
		bottomEdgeCover.x = FlxG.camera.realCamera.upscaledX;
		bottomEdgeCover.shakeFactor = 0;

		// Full-screen black overlay that starts fully transparent; update keeps it out of the
		// update and draw passes until its alpha rises above 0.02.
		blackBKG = FlxNew.Create<FlxSprite>(false);
		blackBKG.Construct(-1, 0);
		blackBKG.loadGraphic(Data.instance.SpriteDotBlack);
		blackBKG.scaleX = FlxG.height + 20;
		blackBKG.scaleY = FlxG.height;
		blackBKG._x = FlxG.center;
		blackBKG.originY = 0;
		blackBKG.alpha = 0;
		add(blackBKG);
		blackBKG.shakesOpposite = false;

		tutorialLayer = FlxNew.Create<FlxGroup>(false);
		tutorialLayer.Construct();
		add(tutorialLayer);

		// COMMON VALUES
		float overlayYoffset = -140.5f;
		// Also used as the width of the score and high-score texts.
		float startTimeX = 451.5f / FlxG.UPSCALE;
		float startScoreX = startTimeX;
		float topContainerX = 580;

		// UI
		ui = FlxNew.Create<FlxSprite>(false);
		ui.Construct(0, 0);
		ui.loadGraphic(Data.instance.SpriteUIBkg);
		ui._x = FlxG.center;
		ui._y = FlxG.center;
		add(ui);
		ui.color = 0xddddddu;


		// Of the four frames, only framePowerUp is added to this group; all four take positions
		// given in the camera's reference layout through convertXtoUpscaled and
		// convertYtoUpscaled.
		framePowerUp = FlxNew.Create<FlxSprite>(false);
		framePowerUp.Construct(0, 0);
		add(framePowerUp);

		frameGoalText = FlxNew.Create<FlxSprite>(false);
		frameGoalText.Construct(0, 0);

		frameTrophies = FlxNew.Create<FlxSprite>(false);
		frameTrophies.Construct(0, 0);

		frameProgression = FlxNew.Create<FlxSprite>(false);
		frameProgression.Construct(0, 0);

		framePowerUp.loadGraphic(Data.instance.SpriteFramePowerUp);
		frameGoalText.loadGraphic(Data.instance.SpriteFrameGoalText);
		frameTrophies.loadGraphic(Data.instance.SpriteFrameTrophies);
		frameProgression.loadGraphic(Data.instance.SpriteFrameProgression);

		framePowerUp.x = FlxG.camera.realCamera.convertXtoUpscaled(170);
		framePowerUp.y = FlxG.camera.realCamera.convertYtoUpscaled(726);

		frameGoalText.x = FlxG.camera.realCamera.convertXtoUpscaled(1645);
		frameGoalText.y = FlxG.camera.realCamera.convertYtoUpscaled(32);
		frameGoalText.scaleY = frameGoalText.scaleX = 1.13f;

		frameProgression.x = FlxG.camera.realCamera.convertXtoUpscaled(1645);
		frameProgression.y = FlxG.camera.realCamera.convertYtoUpscaled(289);

		frameTrophies.x = FlxG.camera.realCamera.convertXtoUpscaled(1645);
		frameTrophies.y = FlxG.camera.realCamera.convertYtoUpscaled(612);

		frameProgression.shakesOpposite = framePowerUp.shakesOpposite = frameGoalText.shakesOpposite = frameTrophies.shakesOpposite = false;

		standardGroup = FlxNew.Create<FlxGroup>(false);
		standardGroup.Construct();
		add(standardGroup);

		// Set to not exist further down, so it neither updates nor draws until something turns it
		// on.
		optionsGroup = FlxNew.Create<FlxGroup>(false);
		optionsGroup.Construct();
		add(optionsGroup);

		// Holds the live and the falling progress icon groups; ResetProgress, called later in
		// Construct, replaces both groups created here.
		progressGroup = FlxNew.Create<FlxGroup>(false);
		progressGroup.Construct();

		progressIconsGroup = FlxNew.Create<FlxTypedGroupProgressIcon>(false);
		progressIconsGroup.Construct();
		progressGroup.add(progressIconsGroup);

		fallingProgressIconsGroup = FlxNew.Create<FlxTypedGroupProgressIcon>(false);
		fallingProgressIconsGroup.Construct();
		progressGroup.add(fallingProgressIconsGroup);

		// SCORE
		float scoreTimerY = 380;
		scoreTitle = FlxNew.CreateText<GameText>(false);
		scoreTitle.Construct(topContainerX, scoreTimerY + 60 + 18 + 10, 140, TXT.Get(TXT.HUD_SCORE), 28, "center", Const.COLOR_SCORE_TITLE_TEXT, Data.FontBombard);
		add(scoreTitle);
		// Puts the title's bottom edge at 470: y becomes 440 - height + 20, then 10 more.
		scoreTitle.y = scoreTimerY + 60 - scoreTitle.height + 20;
		scoreTitle.y += 10;
		scoreTitle.addFilter(4, 45, 0xdd6a0cu, 1, 4, 4, 1, 0.0f);

		scoreTitle.adjustSizeToFrame = true;

		scoreText = FlxNew.CreateText<GameText> (false);
		scoreText.Construct(topContainerX, scoreTimerY + 60 + 18 + 10, startScoreX, String.Empty, 28, "center", 0xffffffu, string.Empty);
		standardGroup.add(scoreText);

		highscoreText = FlxNew.CreateText<GameText>(false);
		// The y passed here is overwritten just below; the final position is tied to scoreText, 30
		// pixels under it.
		highscoreText.Construct(topContainerX, scoreTimerY + 60 + 18 + 84, startScoreX, String.Empty, 28, "center", 0xff8c1eu, string.Empty);
		highscoreText.x = scoreText.x;
		highscoreText.y = scoreText.y + 30;
		highscoreText.size = 22;
		standardGroup.add(highscoreText);

		// Centers the title over scoreText: with scoreText at x 580 and width 200 and a title 100
		// wide, x = 580 + 100 - 50 = 630.
		scoreTitle.x = scoreText.x + scoreText.width * 0.5f - scoreTitle.width * 0.5f;

		comboText = FlxNew.CreateText<ComboText>(false);
		comboText.Construct(68);
		comboText.size = 50;
		comboText.adjustSizeToFrame = true;
		comboText._x = -108;
		comboText.y = scoreTimerY + 60 + 6;
		comboText.addFilter(0, 90, 0, 1, 0, 0, 1f, 0.149f);
		comboText.setBorderStyle(FlxText.OUTLINE, 0xffffffu, 1.3f);
		standardGroup.add(comboText);
		
		
		// Special bar
		specialBarBKG = FlxNew.Create<FlxSprite>(false);
		specialBarBKG.Construct (FlxG.camera.realCamera.convertXtoUpscaled(173), FlxG.camera.realCamera.convertYtoUpscaled(96));
		specialBarBKG.loadGraphic (Data.instance.SpriteSpecialBKG);
		standardGroup.add(specialBarBKG);
		specialBarBKG.shakesOpposite = false;
		specialBarBKG.originX = 0;
		specialBarBKG.originY = specialBarBKG.height;

		// Like its background, the bar uses a bottom-left origin, so changes to scaleY grow or
		// shrink it upward while its bottom edge stays fixed; it starts at half height.
		specialBar = FlxNew.Create<FlxSprite>(false);
		specialBar.Construct (FlxG.camera.realCamera.convertXtoUpscaled(179), FlxG.camera.realCamera.convertYtoUpscaled(158));
		specialBar.loadGraphic(Data.instance.SpriteUISpecial);
		specialBar.scaleY = 0.5f;
		specialBar.originY = specialBar.height;
		specialBar.originX = 0;
		standardGroup.add (specialBar);

		// Goal
		goalText = FlxNew.CreateText<GameText> (false);
		// Filled from level.goalText here and again on every update; drawHighlightSections aims
		// the arrow at its position.
		goalText.Construct (0, 0, 0, String.Empty, 17, "left", 0, String.Empty);
		goalText._x = 0;
		goalText.y = 1;
		goalText.text = level.goalText;

		// Player lives
		lifeGroup = FlxNew.Create<FlxTypedGroupFlxSprite>(false);
		lifeGroup.Construct();
		standardGroup.add(lifeGroup);
		// One life icon per possible life, stacked downward with a 2-pixel gap: with icons 30
		// tall, the icon at i = 2 sits 64 below the first.
		for (int i = 0; i < player.maxLives; i++) {
			LifeSprite auraSprite = FlxNew.Create<LifeSprite>(false);
			auraSprite.Construct();
			lifeGroup.add(auraSprite);
			auraSprite.x = FlxG.camera.realCamera.convertXtoUpscaled(25);
			auraSprite.y = FlxG.camera.realCamera.convertYtoUpscaled(300) + i * (auraSprite.height + 2);
		}

		lifeIconExplosionEffect = FlxNew.Create<LifeIconExplosionEffect>(false);
		lifeIconExplosionEffect.Construct();

		standardGroup.add(lifeIconExplosionEffect);
		// Starts with exists false, so it neither updates nor draws until it is turned back on;
		// onLifeChanged calls play on it.
		lifeIconExplosionEffect.exists = false;

		// Options
		optionsGroup.exists = false;

		// Needs progressGroup and level, so it runs after progressGroup exists; it replaces the
		// icon groups made above and builds the goal text bar, whose overlay length is the
		// measured width of the text passed here.
		ResetProgress (level.goalText);
		
		comboShardsGroup = FlxNew.Create<ComboShardsGroup>(false);
		comboShardsGroup.Construct();
		standardGroup.add(comboShardsGroup);

		nextPowerUpGroup = FlxNew.Create<FlxGroup>(false);
		nextPowerUpGroup.Construct();
		standardGroup.add(nextPowerUpGroup);
		
		// Each effect class fills its static group through CreateGroup, and that shared group is
		// then added to standardGroup so its effects update and draw with the HUD.
		AmmoShardFallEffect.CreateGroup();
		standardGroup.add(AmmoShardFallEffect.group);

		ComboShardGrowEffect.CreateGroup();
		standardGroup.add(ComboShardGrowEffect.group);

		PowerUpGrowEffect.CreateGroup();
		standardGroup.add(PowerUpGrowEffect.group);

		PowerUpRankDownEffect.CreateGroup();
		standardGroup.add(PowerUpRankDownEffect.group);
		
		mainMenuButton = FlxNew.Create<Flixel.Button>( false );
		// openMainMenu is passed as the click callback.
		mainMenuButton.Construct( 0, 0, Data.instance.SpriteOptionsButton, openMainMenu );
		add( mainMenuButton );
		mainMenuButton.scrollFactorX = mainMenuButton.scrollFactorY = 0;
		mainMenuButton.shakesOpposite = false;

		mainMenuButton.x = FlxG.camera.realCamera.convertXtoUpscaled(1947);
		mainMenuButton.y = FlxG.camera.realCamera.convertYtoUpscaled(1044);
		
		specialBar.shakesOpposite = comboText.shakesOpposite = scoreTitle.shakesOpposite = scoreText.shakesOpposite = highscoreText.shakesOpposite = ui.shakesOpposite = false;
		
		// Starts not existing; openMainMenu switches it on before opening it.
		settingsGroup = FlxNew.Create<SettingsGroup>(false);
		settingsGroup.Construct(false);
		settingsGroup.exists = false;

		blackui = FlxNew.Create<FlxSprite>(false);
		blackui.Construct(0, 0);
		blackui.loadGraphic(Data.instance.SpriteUIBkg);
		blackui._x = FlxG.center;
		blackui._y = FlxG.center;
		blackui.scaleX = ui.scaleX;
		blackui.scaleY = ui.scaleY;
		blackui.color = 0x000000;
		blackui.alpha = 0.8f;

		highlightTargetArrow = FlxNew.Create<FlxSprite>(false);
		highlightTargetArrow.Construct(0, 0);
		highlightTargetArrow.loadGraphic(Data.instance.SpriteHighlightTargetArrow);
		highlightTargetArrow.shakesOpposite = false;

		// Black covers as wide as the UI background's scaled width and 300 tall, parked just off
		// screen: with originY 0 the top cover spans -300 to 0, so its bottom edge meets the top
		// of the screen, and the bottom cover starts at FlxG.height.
		topCoverSprite = FlxNew.Create<FlxSprite>(false);
		topCoverSprite.Construct(0, 0);
		topCoverSprite.loadGraphic(Data.instance.SpriteDotBlack);
		topCoverSprite.scaleX = ui.width * ui.scaleX;
		topCoverSprite.scaleY = 300;
		topCoverSprite.originY = 0;
		topCoverSprite.y = -topCoverSprite.scaleY;
		add(topCoverSprite);
		topCoverSprite.shakesOpposite = false;

		bottomCoverSprite = FlxNew.Create<FlxSprite>(false);
		bottomCoverSprite.Construct(0, 0);
		bottomCoverSprite.loadGraphic(Data.instance.SpriteDotBlack);
		bottomCoverSprite.scaleX = ui.width * ui.scaleX;
		bottomCoverSprite.scaleY = topCoverSprite.scaleY;
		bottomCoverSprite.originY = 0;
		bottomCoverSprite.y = FlxG.height;
		add(bottomCoverSprite);
		bottomCoverSprite.shakesOpposite = false;
		
		topCoverSprite._x = bottomCoverSprite._x = FlxG.center;

		// The new-record animation in update runs only when the value saved under
		// HIGHSCORE_ENABLED plus the level's button name is exactly 1; any other value leaves it
		// off.
		if (saveData.read<int>(SaveData.HIGHSCORE_ENABLED + Level.buttonName) == 1) {
			highscoreAnimationEnabled = true;
		}
	}
	
	/// <summary>
	/// Clears the layer first, so only the newest tutorial message is shown.
	/// </summary>
	public void addTutorialMessage(string s) {
		tutorialLayer.clear();

		TutorialMessage t = FlxNew.Create<TutorialMessage>(false);
		t.Construct(s);
		tutorialLayer.add(t);
	}

	public void removeTutorialMessages() {
		// The null check lets this run before Construct has created the layer.
		if (tutorialLayer != null) {
			tutorialLayer.clear();
		}
	}

	public override void destroy() {
		// base.destroy runs first while the references are still set, then the fields are cleared.
		base.destroy();

		standardGroup = null;
		optionsGroup = null;

		menuBKG = null;

		timePassedText = null;

		goalText = null;
		specialBar = null;

		scoreText = null;
		progressBar = null;

		sideMissionProgressText = null;

		restartButton = null;
		titleButton = null;
		shopButton = null;
		mapButton = null;
		backButton = null;

		comboText = null;
	
		topProgressBar = null;

		progressGoalText = null;

		progressGroup = null;
	}

	/// <summary>
	/// Makes the settings group exist before opening it, so it takes part in update and draw.
	/// </summary>
	public void openMainMenu() {
		settingsGroup.exists = true;
		settingsGroup.Open(true);
	}

	public void setLawSprite(Sprite gfx) {
	}
	
	public void increaseSpecialBarSize(bool increase) {}
	
	public void removeStarsGroup() {}
	
	/// <summary>
	/// Only detaches the slot group from standardGroup; the field keeps its reference.
	/// </summary>
	public void removeTrophySlots() {
		if (trophySlotsGroup != null) {
			standardGroup.remove(trophySlotsGroup, false);
		}
	}
	
	/// <summary>
	/// Any previous slots are detached first, so repeated calls leave one slot group in
	/// standardGroup.
	/// </summary>
	public void addTrophySlots(List<TrophySlot> slots) {
		removeTrophySlots();
		
		trophySlotsGroup = FlxNew.Create<FlxGroup>(false);
		trophySlotsGroup.Construct();
		standardGroup.add(trophySlotsGroup);
		foreach(var slot in slots) {
			trophySlotsGroup.add(slot);
		}
	}

	/// <summary>
	/// Progress state kept between NotifyProgress calls; ResetProgress sets lastIconsCompleted and
	/// lastPartialProgress back to 0.
	/// </summary>
	protected int lastIconsCompleted = 0;
	protected float lastPartialProgress = 0f;
	/// <summary>
	/// update stores level.currentProgressOfGoal here each frame.
	/// </summary>
	protected float lastGoalText;
	protected float progressBarColoredTimer;

	/// <summary>
	/// Rebuilds the progress display: discards the two icon groups, picks the icon sprite set from
	/// level.goalType, recreates the goal text bar and lays out 20 icons in rows of five, the last
	/// using the finished-flag sprites. Setting lastIconsCompleted to 0 makes the next
	/// NotifyProgress with any progress fill the new icons.
	/// </summary>
	public void ResetProgress(string goalText = "", int minIconsCount = 12) {
		lastIconsCompleted = 0;
		lastPartialProgress = 0;
		
		if (progressIconsGroup != null) {
			progressGroup.remove(progressIconsGroup);
		}

		if (fallingProgressIconsGroup != null) {
			progressGroup.remove(fallingProgressIconsGroup);
		}

		progressIconsGroup = FlxNew.Create<FlxTypedGroupProgressIcon>(false);
		progressIconsGroup.Construct();
		progressGroup.add(progressIconsGroup);

		fallingProgressIconsGroup = FlxNew.Create<FlxTypedGroupProgressIcon>(false);
		fallingProgressIconsGroup.Construct();
		progressGroup.add(fallingProgressIconsGroup);

		int progressIconsHolderWidth = 560;
		int iconSize = 24;

		float progressIconsHolderX = 40;

		Sprite[] iconSprites = Data.instance.SpriteProgressIconsBasics;

		// Goal types not listed below keep the basic icon sprites.
		if (level.goalType == Level.GOAL_KILL_ALL || level.goalType == Level.GOAL_KILL_WITH_GUN || level.goalType == Level.GOAL_KILL_WITH_OVERDRIVE) {
			iconsCount = UMath.ceil(level.goalCondition);
			iconSprites = Data.instance.SpriteProgressIconsKill;
		} else if (level.goalType == Level.GOAL_KILL_WITH_PROPELLERS || level.goalType == Level.GOAL_KILL_SOLDIERS_WITH_PROPELLERS) {
			iconsCount = UMath.ceil(level.goalCondition);
			iconSprites = Data.instance.SpriteProgressIconsKillWithPropellers;
		} else if (level.goalType == Level.GOAL_SURVIVE_X_SECONDS) {
			iconsCount = UMath.ceil(level.goalCondition * 0.25f);
			iconSprites = Data.instance.SpriteProgressIconsSurvive;
		} else if (level.goalType == Level.GOAL_GRIND_EDGES) {
			iconsCount = UMath.ceil(level.goalCondition * 0.25f);
			iconSprites = Data.instance.SpriteProgressIconsSurvive;
		} else if (level.goalType == Level.GOAL_GATHER_ENERGY_FROM_TOWERS) {
			iconsCount = UMath.ceil(level.goalCondition * 0.25f);
			iconSprites = Data.instance.SpriteProgressIconsSurvive;
		} else if (level.goalType == Level.GOAL_PROTECT_X_TOWERS) {
			iconsCount = UMath.ceil(level.goalCondition);
			iconSprites = Data.instance.SpriteProgressIconsSurvive;
		} else if (level.goalType == Level.GOAL_SAVE_PUSSIES) {
			iconsCount = UMath.ceil(level.goalCondition * 0.33f);
			iconSprites = Data.instance.SpriteProgressIconsCrateCollect;
		} else if (level.goalType == Level.GOAL_RAISE_COMBO) {
			iconsCount = UMath.ceil(level.goalCondition * 0.33f);
			iconSprites = Data.instance.SpriteProgressIconsScore;
		} else if (level.goalType == Level.GOAL_REDUCE_COMBO_WITH_GODMODE) {
			iconsCount = UMath.ceil(level.goalCondition * 0.33f);
			iconSprites = Data.instance.SpriteProgressIconsScore;
		} else if (level.goalType == Level.GOAL_KILL_BOSS) {
			iconsCount = 24;
			// Boss sprites follow bossIndex: 0 gives Boss1, 2 gives Boss2, 1 gives Boss3, and any
			// other index falls back to Boss1.
			if (level.bossIndex == 0) {
				iconSprites = Data.instance.SpriteProgressIconsBoss1;
			} else if (level.bossIndex == 2) {
				iconSprites = Data.instance.SpriteProgressIconsBoss2;
			} else if (level.bossIndex == 1) {
				iconSprites = Data.instance.SpriteProgressIconsBoss3;
			} else {
				iconSprites = Data.instance.SpriteProgressIconsBoss1;
			}
		} else if (level.goalType == Level.GOAL_SCORE) {
			iconsCount = 24;
			iconSprites = Data.instance.SpriteProgressIconsScore;
		} else if (level.goalType == Level.GOAL_USE_SPECIAL) {
			iconsCount = 12;
			iconSprites = Data.instance.SpriteProgressIconsSurvive;
		} else if (level.goalType == Level.GOAL_FILL_SPECIAL) {
			iconsCount = 8;
			iconSprites = Data.instance.SpriteProgressIconsSurvive;
		} else if (level.goalType == Level.GOAL_BLOW_OFF_POISON) {
			iconsCount = 24;
			iconSprites = Data.instance.SpriteProgressIconsDisperseSmoke;
		} else if (level.goalType == Level.GOAL_DEFLECT_BULLETS) {
			iconsCount = 24;
			iconSprites = Data.instance.SpriteProgressIconsDeflectBullets;
		} else if (level.goalType == Level.GOAL_COLLECT_POWERUPS) {
			iconsCount = 24;
			iconSprites = Data.instance.SpriteProgressIconsCollectShards;
		}

		if (iconsCount < minIconsCount) {
			iconsCount = minIconsCount;
		}

		if (iconsCount > iconSize) {
			iconsCount = iconSize;
		}

		iconsCount = 24;

		if (level.progressIconsCount > 0) {
			iconsCount = level.progressIconsCount;
		}

		while(iconsCount > iconSize) {
			iconsCount = UMath.floor(iconsCount * 0.5f);
		}

		int iconsWidth = iconsCount * 16;

		progressIconsHolderX += progressIconsHolderWidth * 0.5f - iconsWidth * 0.5f;

		// RECREATE
		if (progressGoalText != null) {
			remove (progressGoalText, true);
		}
	
		progressGoalText = FlxNew.CreateText<ProgressTextBar>(false);
		progressGoalText.Construct(FlxG.camera.realCamera.convertXtoUpscaled(1686), FlxG.camera.realCamera.convertYtoUpscaled(68), TasksGroup.GOAL_TEXT_WIDTH, string.Empty, 22, "left");
		progressGoalText.addFilter(2, 90, 0, 1, 0, 0, 1f, 0.149f);
		progressGoalText.setBorderStyle(FlxText.OUTLINE, 0xffffffff, 1.8f);

		// The overlay length defaults to 55. When goalText is not empty it becomes that string's
		// measured width, and only then is the shown text replaced with level.goalText, so the
		// overlay can be sized from a different string than the one displayed.
		int progressBarLength = 55;

		if (goalText != String.Empty) {
			progressGoalText.text = goalText;
			progressBarLength = (int) progressGoalText.textWidth;
		}

		progressGoalText.text = level.goalText;
		progressGoalText.AddOverlay(progressBarLength);

		float progressIconsWidth = (progressGoalText.width + iconsCount * 16) * 0.5f;
		float xProg = 290 - progressIconsWidth;

		progressIconsHolderX = progressGoalText.width + progressGoalText.x + 4;

		float offsetX = 0;
		float offsetY = 0;
		int iconIndex = 0;
		iconsCount = 20;
		// iconIndex counts icons within a row; after the fifth, offsetX resets and offsetY drops
		// by one icon height, so 20 icons form 4 rows of 5 starting at the converted point (1675,
		// 323), raised by 10.
		for (var i = 0; i < iconsCount; i++) {
			if (i == iconsCount-1) {
				iconSprites = Data.instance.SpriteProgressIconsFinishedFlag;
			}
			var icon = FlxNew.Create<ProgressIcon>(false);
			icon.Construct(iconSprites);
			icon.x = FlxG.camera.realCamera.convertXtoUpscaled(1675) + offsetX;
			icon.y = FlxG.camera.realCamera.convertYtoUpscaled(323) + offsetY - 10;
			// Icons start hidden until showAllProgressionIconsOnStartWithDelay reveals them.
			icon.hideOnStart();

			offsetX += icon.width;
			iconIndex ++;
			if (iconIndex == 2) {
				// Right edge of the second column; it is set in every row, but offsetX restarts
				// each row, so every row gives the same x.
				progressIconsCenterX = icon.x + icon.width;
			}
			// With 20 icons this is i = 12, the third icon of the third row, whose bottom edge
			// becomes the arrow's target y.
			if (i == UMath.floor(iconsCount * 0.5f) + 2) {
				progressIconsCenterY = icon.y + icon.height;
			}

			if (iconIndex == 5) {
				iconIndex = 0;
				offsetX = 0;
				offsetY += icon.height;
			}

			progressIconsGroup.add(icon);
		}
	}

	/// <summary>
	/// Moves only the icons' y, restacking them five per row from the given y; x stays as
	/// ResetProgress set it, and progressIconsCenterY, the arrow's target, is left unchanged.
	/// </summary>
	public void setPositionOfProgressIcons(float y) {
		float offsetY = 0;
		int iconIndex = 0;

		for (var i = 0; i < progressIconsGroup.members.Count; i++) {
			var icon = progressIconsGroup.members[i];
			icon.y = y + offsetY;
			iconIndex ++;
			if (iconIndex == 5) {
				iconIndex = 0;
				offsetY += icon.height;
			}
		}
	}

	/// <summary>
	/// Reveals icons one after another 0.05 s apart, skipping null slots without using up a step,
	/// so 20 icons start between 0 and 0.95 s. The appear sound plays once, after all reveals are
	/// scheduled.
	/// </summary>
	public void showAllProgressionIconsOnStartWithDelay() {
		float delay = 0;
		for (var i = 0; i < progressIconsGroup.members.Count; i ++) {
			var icon = progressIconsGroup.members[i];
			if (icon != null) {
				icon.showOnStart(delay);
				delay += 0.05f;
			}
		}

		SFX.EmptyProgressionIconsAppearing();
	}
	
	public void flashAllOnCompletedProgress() {
		SFX.FinishedProgressTowardsMissionGoal();
		for (var i = 0; i < progressIconsGroup.members.Count; i ++) {
			var icon = progressIconsGroup.members[i];
			if (icon != null) {
				icon.FlashWhenAllCollected();
			}
		}
	}

	/// <summary>
	/// Maps level.percentageComplete to a count of filled icons: with 20 icons and 0.37 complete,
	/// floor(7.4) = 7, so icons 0 to 6 are filled. Icons are touched only when that count differs
	/// from the last call.
	/// </summary>
	public void NotifyProgress() {
		int iconsCompleted = UMath.floor(level.percentageComplete * iconsCount);
		bool fallDown = false;

		if (lastIconsCompleted != iconsCompleted) {
			lastIconsCompleted = iconsCompleted;
			int completedIconsCount = 0;
			int activeIconsCount = 0; 
			for (var i = 0; i < progressIconsGroup.members.Count; i++) {
				var icon = progressIconsGroup.members[i];
				if (icon != null) {
					activeIconsCount ++;
					// Icon i is filled when i is below the count; Collect runs only for icons not
					// yet showing their completed image, so already-filled icons are left alone.
					if (iconsCompleted > i) {
						if (icon.completedIcon.visible == false) {
							icon.Collect();
						}
						completedIconsCount++;
					} else if (icon.completedIcon.visible) {
						icon.Deactivate();
						fallDown = true;
						level.repeatGoalVoiceTimer += 0.2f;
					}
				}
			}
			// Null slots count toward neither total, so the flash fires whenever every present
			// icon is filled, e.g. at 100% complete, on each call where the count changed to that
			// value.
			if (completedIconsCount == activeIconsCount) {
				flashAllOnCompletedProgress();
			}
		}

		if (fallDown) {
			SFX.ProgressionIconsFallingDown();
		}
	}

	private float progressIconsCenterX;
	private float progressIconsCenterY;

	/// <summary>
	/// Sections wait here first in, first out; highlightTarget, when set, takes precedence for that
	/// frame.
	/// </summary>
	private List<HIGHLIGHT_TYPE> highlightingSequence = new List<HIGHLIGHT_TYPE>();
	public HIGHLIGHT_TYPE highlightTarget = HIGHLIGHT_TYPE.NONE;
	
	public void highlight(HIGHLIGHT_TYPE type) {
		highlightingSequence.Add(type);
	}


	private float highlightArrowPositionTimer;
	/// <summary>
	/// Places the arrow at the target's y and on the side nearer targetX: below 0.45 × FlxG.height
	/// it sits at x 0 turned 180 degrees, otherwise at the right edge at angle 0. If FlxG.height
	/// were 1080 the split would be at 486. The timer advances by a quarter of elapsed time, so the
	/// tween phase, timer % 1, repeats every 4 s.
	/// </summary>
	private void drawHighlightArrow(float targetX, float targetY) {
		highlightArrowPositionTimer += 0.25f * timeElapsed;

		highlightTargetArrow._y = targetY;
		float areaLength = 0;
		if (targetX < FlxG.height * 0.45f) {
			highlightTargetArrow.x = 0 + UTween.quadInOut(highlightArrowPositionTimer % 1) * areaLength;
			highlightTargetArrow.angle = 180;
		} else {
			highlightTargetArrow.angle = 0;
			highlightTargetArrow.x = FlxG.height - highlightTargetArrow.width - UTween.quadInOut(highlightArrowPositionTimer % 1) * areaLength;
		}
		if (Const.TUTORIAL_HIGHLIGHT_ARROW_ENABLED) {
			highlightTargetArrow.draw();
		}

		// Clearing highlightTarget after each draw means a caller must set it again every frame to
		// keep a direct highlight.
		highlightTarget = HIGHLIGHT_TYPE.NONE;
	}

	private float highlightingAlphaTimer;

	/// <summary>
	/// Points the arrow at the section a level highlights this frame, or else at the sections
	/// queued with highlight(), each for 3 s in turn.
	/// </summary>
	public void drawHighlightSections() {
		HIGHLIGHT_TYPE target = highlightTarget;
		// The queue advances only while no direct target is set; its timer accumulates, and after
		// more than 3 s the head entry is dropped and the timer restarts for the next one.
		if (target == HIGHLIGHT_TYPE.NONE && highlightingSequence.Count > 0) {
			target = highlightingSequence[0];
			highlightingAlphaTimer += timeElapsed;
			if (highlightingAlphaTimer > 3) {
				highlightingAlphaTimer = 0;
				highlightingSequence.RemoveAt(0);
			}
		}
		if (target == HIGHLIGHT_TYPE.PROGRESS_ICONS) {
			drawHighlightArrow(progressIconsCenterX, progressIconsCenterY);
		} else if (target == HIGHLIGHT_TYPE.GOAL_TEXT) {
			drawHighlightArrow(goalText._x, goalText._y);
		} else if (target == HIGHLIGHT_TYPE.HEALTH && lifeGroup.members.Count > 0) {
			drawHighlightArrow(lifeGroup.members[0]._x, lifeGroup.members[0]._y);
		} else if (target == HIGHLIGHT_TYPE.OVERDRIVE) {
			drawHighlightArrow(specialBar._x, specialBar._y);
		}
	}

	public void switchState() {}

	protected void restartLevel() {
		// Leaving the level turns slowdown off both here and on the player, and resets the time
		// scale, so the next state does not start slowed. goToTitle, goToMap and goToShop touch
		// game.player only when game is set.
		canSlowDownFlag = game.player.canSlowDownFlag = false;
		FlxG.timeScale = 1;
		// Sets the level's own runtime type as the next class, so exiting through "PlayState"
		// loads the same level again.
		FlxG.nextClass = level.GetType();
		game.exitGame("PlayState");
	}

	protected void goToTitle() {
		canSlowDownFlag = false;
		if (game != null) game.player.canSlowDownFlag = false;
		FlxG.timeScale = 1;
			
		// With no game, or one that no longer exists, the state is switched directly; otherwise
		// the game's exitGame handles leaving.
		if (game == null || game.exists == false) {
			FlxG.switchState("TitleState");
		} else {
			game.exitGame("TitleState");
		}
	}

	protected void goToMap() {
		canSlowDownFlag = false;
		if (game != null) game.player.canSlowDownFlag = false;
		FlxG.timeScale = 1;
		if (game == null || game.exists == false) {
			FlxG.switchState("LevelSelectionScreen");
		} else {
			game.exitGame("LevelSelectionScreen");
		}
	}

	protected void goToShop() {
		canSlowDownFlag = false;
		if (game != null) game.player.canSlowDownFlag = false;
		FlxG.timeScale = 1;
		if (game == null || game.exists == false) {
			FlxG.switchState("NewShopState", false);
		} else {
			game.exitGame("NewShopState");
		}
	}
	
	/// <summary>
	/// Gaining a life changes nothing here. On a loss, the first icon still tinted white turns
	/// black and the explosion and sound play at its position; the break limits each call to one
	/// icon, and if no icon is white nothing happens.
	/// </summary>
	public void onLifeChanged(bool gained) {
		if (gained == true) {
		} else {
			for(int i = 0; i < lifeGroup.members.Count;i++) {
				FlxSprite fs = lifeGroup.members[i];
				if (fs.color == 0xffffff) {
					fs.color = 0;
					lifeIconExplosionEffect.play(fs._x, fs._y);
					SFX.PlayerLifeLost();
					break;
				}
			}
		}
	}

	private bool playedNewHighscoreAnimation;

	public  override void update() {
		base.update();

		// Keeps blackBKG out of update and draw while it is nearly transparent.
		blackBKG.exists = blackBKG.alpha > 0.02f;
		// Unless slowdown is allowed, the time scale is pinned to 1 every frame.
		if (canSlowDownFlag == false) {
			FlxG.timeScale = 1;
		}
		goalText.text = level.goalText;
		progressGoalText.text = level.goalText;

		// While an earlier record exists and the score is below it, both numbers show. Otherwise,
		// a score equal to the record included, highscoreText is hidden; with a record of 500 and
		// a score of 500 it hides, but no animation starts, since that needs the score to exceed
		// the record.
		if (game.currentHighScore > 0 && saveData.levelScore < game.currentHighScore) {
			scoreText.text = Convert.ToString(saveData.levelScore);
			highscoreText.text = game.currentHighScore.ToString();
		} else {
			scoreText.text =  Convert.ToString(saveData.levelScore);
			highscoreText.exists = false;
			if (highscoreAnimationEnabled) {
				if (game.currentHighScore > 0 && saveData.levelScore > game.currentHighScore) {
					scoreText.color = highscoreText.color;
					// The flag limits the title change, sound and pulse to once per menu instance.
					if (playedNewHighscoreAnimation == false) {
						playedNewHighscoreAnimation = true;
						
						scoreTitle.text = TXT.Get(TXT.HUD_NEW_RECORD);
						highscoreTitleShown = true;
						scoreTitle.color = Const.COLOR_HIGHSCORE_TITLE_TEXT;
						SFX.NewHighscore();

						// Three pulses, each scaling the title from 1 to 1.2 in 0.25 s and back in
						// 0.25 s; Join runs each Y tween together with the X tween just appended,
						// so the whole sequence lasts 1.5 s.
						Sequence sequence = DOTween.Sequence();
						for (float j = 0; j < 3; j ++) {
							sequence.Append(DOTween.To((float newX3) => {
								scoreTitle.scaleX = newX3;
							}, 1, 1.2f, 0.25f).SetEase(Ease.InOutQuad));
							sequence.Join(DOTween.To((float newX3) => {
								scoreTitle.scaleY = newX3;
							}, 1, 1.2f, 0.25f).SetEase(Ease.InOutQuad));
							
							sequence.Append(DOTween.To((float newX3) => {
								scoreTitle.scaleX = newX3;
							}, 1.2f, 1, 0.25f).SetEase(Ease.InOutQuad));
							sequence.Join(DOTween.To((float newX3) => {
								scoreTitle.scaleY = newX3;
							}, 1.2f, 1, 0.25f).SetEase(Ease.InOutQuad));
						}
						sequence.Play();
					}
				}
			}
		}

		lastGoalText = level.currentProgressOfGoal;
	}

	private bool highscoreTitleShown;
	private float showRanksOnScoreTitleTimer;

	protected  float lastLevelScore;

	public  override void draw() {
		if (comboText.text != String.Empty && showCombo) {
			comboText.exists = true;
		} else {
			comboText.exists = false;
			scoreText.exists = true;
		}

		comboText.exists = true;
		
		// The boss frame is created the first time a boss health bar exists and is kept
		// afterwards; it and the bar draw before base.draw, so every HUD member draws on top of
		// them.
		if (game.bossHealthBar != null) {
			if (bossFrameBackground == null) {
				bossFrameBackground = FlxNew.Create<FlxSprite>(false);
				bossFrameBackground.Construct(0, 0);
				bossFrameBackground.loadGraphic(Data.instance.SpriteBossFrame);
				bossFrameBackground._x = FlxG.center;
				bossFrameBackground.y = FlxG.height - bossFrameBackground.height;
			}

			bossFrameBackground.draw();

			game.bossHealthBar.draw();
		}

		base.draw();
	}

	public bool showCombo = true;
	/// <summary>
	/// While false, update forces FlxG.timeScale to 1 each frame; restartLevel and the goTo methods
	/// set it false.
	/// </summary>
	protected  bool canSlowDownFlag = true;
}
