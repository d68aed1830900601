/*
 * Builds and drives one mission or survival card on the level-selection screen: a frame, a
 * screenshot, name and rank text, lock UI, an optional story icon, and a row of trophy, key, star
 * or crown slots. setupGraphics creates the children, calling setupLockedUI and setupTrophies
 * along the way. The x and y setters then lay every child out relative to the frame, so positions
 * are only right once both have been assigned. checkAnimations compares each "current" count with
 * its "last" count and queues gain animations on LevelSelectionScreen; each animation's callback
 * raises the last count and saves it. The click handlers may first show a story or a quote, then
 * start the mission once.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Flixel;

public class LevelButtonGroupMission : LevelButtonGroup
{
	public FlxSprite screenshot;

	public GameText nameText;

	public GameText rankText;

	public GameText lockText;

	public FlxSprite lockConditionSprite;

	public FlxSprite lockSprite;

	public List<LevelButtonTrophy> trophySprites = new List<LevelButtonTrophy>();

	public List<LevelButtonTrophy> starsSprites = new List<LevelButtonTrophy>();

	public List<LevelButtonTrophy> crownsSprites = new List<LevelButtonTrophy>();

	public Flixel.Button storyIcon;

	public int storyIndex;

	public FlxSprite frame;

	/// <summary>
	/// Stays 0 unless a boss or survival icon is shown, in which case it is 60. It narrows the name
	/// text, switches the text to left alignment, and shifts it right in the x setter.
	/// </summary>
	private float addOffsetToNameText;

	/// <summary>
	/// Ensures totalData.startMission runs at most once for this card.
	/// </summary>
	private bool missionStarted;

	/// <summary>
	/// Set by the score-mode handler just before it calls the normal-mode handler, which copies the
	/// flag into Level.isScoreMode.
	/// </summary>
	public bool isScoreModeStarted;

	public bool unlockedScoreMode;

	private AwardShiningEffect awardShiningEffect;

	public FlxGroup trophiesLayer;

	private float _alpha = 1f;

	/// <summary>
	/// Added to the screenshot's y in the y setter.
	/// </summary>
	public float screenshotOffset;

	/// <summary>
	/// Static camera scroll captured when an award unlock animation is queued, and restored once
	/// that animation finishes.
	/// </summary>
	private static float lastCameraScroll;

	public LevelButtonGroupMission()
	{
	}

	public void Construct()
	{
		Construct(0);
	}

	protected override void setupGraphics()
	{
		add3DBackground(Data.instance.SpriteLSCardMissionBack);
		// Frame 0 is the normal look and frame 1 is the hovered look; the mouse handlers switch
		// between them.
		frame = FlxNew.Create<FlxSprite>(false);
		frame.Construct(0f, 0f, null, false);
		frame.loadGraphic(Data.instance.SpriteLSCardMissionFront, true, false, 0, 0);
		frame.animation.add("not_overlapped", new List<int> { 0 }, 30, true);
		frame.animation.add("overlapped", new List<int> { 1 }, 30, true);
		frame.animation.play("not_overlapped");
		add(frame);
		screenshot = FlxNew.Create<FlxSprite>(false);
		screenshot.Construct(0f, 0f, null, false);
		screenshot.loadGraphic(data.screenshotImage, false, false, 0, 0);
		// Uniform scale that makes the screenshot 276 wide, e.g. a 552-wide image gives 0.5.
		screenshot.scaleX = screenshot.scaleY = 276f / screenshot.width;
		add(screenshot);
		// Runs after the screenshot exists because the lock text takes its width from
		// screenshot.width.
		setupLockedUI();
		if (data.isBossLevel || data.isSurvival)
		{
			iconTypeSprite = FlxNew.Create<FlxSprite>(false);
			iconTypeSprite.Construct(0f, 0f, null, false);
			addOffsetToNameText = 60f;
			if (data.isSurvival)
			{
				iconTypeSprite.loadGraphic(Data.instance.SpriteIconCardBossHunter, false, false, 0, 0);
				iconTypeSprite.offsetX = -26f;
				iconTypeSprite.offsetY = -18f;
				iconTypeSprite.scaleX = (iconTypeSprite.scaleY = 0.8f);
				iconTypeSprite.originX = (iconTypeSprite.originY = 0f);
			}
			else
			{
				iconTypeSprite.loadGraphic(Data.instance.SpriteIconCardBoss, false, false, 0, 0);
				iconTypeSprite.offsetX = -20f;
				iconTypeSprite.offsetY = -16f;
			}
			add(iconTypeSprite);
		}
		nameText = FlxNew.CreateText<GameText>(false);
		// Text width is the screenshot width minus 40 margin minus the icon offset, e.g. 276 - 40
		// - 60 = 176 when an icon is present.
		nameText.Construct(0f, 0f, screenshot.width - 40f - addOffsetToNameText, TXT.Get(data.levelNameKey).ToUpper(), 26, "center", 14723631u, Data.FontBombard, BlendModes.BlendMode.Normal);
		nameText.blend = null;
		nameText.addFilter(4f, 90f, 0u, 1f, 0f, 0f, 1f, 0f);
		add(nameText);
		if (data.isHardMode)
		{
			nameText.text += " HARD";
		}
		nameText.adjustSizeToFrame = true;
		if (addOffsetToNameText > 0f)
		{
			nameText.alignment = "left";
		}
		setupTrophies();
		rankText = FlxNew.CreateText<GameText>(false);
		rankText.Construct(0f, 0f, screenshot.width, "#" + rank, 50, "center", 14723631u, Data.FontBombard, BlendModes.BlendMode.Normal);
		rankText.blend = null;
		rankText.addFilter(4f, 90f, 0u, 1f, 0f, 0f, 1f, 0f);
		rankText.adjustSizeToFrame = true;
		// Rank stays hidden when it is 0, when the saved flag shows score mode was never played
		// for this level, or when the level has neither score mode nor survival.
		if (rank == 0 || saveData.read<int>(SaveData.PLAYED_SCORE_MODE + data.dataName) != 1 || (!data.hasScoreMode && !data.isSurvival))
		{
			rankText.exists = false;
		}
		// Locked cards hide the name and icon and dim the screenshot; onUnlockedMission reverses
		// each of these.
		if (!unlockChecker.isUnlocked && !forceUnlock)
		{
			nameText.exists = false;
			if (iconTypeSprite != null)
			{
				iconTypeSprite.exists = false;
			}
			screenshot.alpha = 0.5f;
		}
		// Only finished levels with a story get the icon. It starts hidden and appears on click or
		// after an unlock auto-select.
		if (data.hasStory && unlockChecker.isFinished)
		{
			storyIcon = FlxNew.Create<Flixel.Button>(false);
			storyIcon.Construct(0f, 0f, Data.instance.SpriteDialogIcon, startStoryWhenStoryIconClicked);
			storyIcon.exists = false;
		}
	}

	public override void update()
	{
		base.update();
		if (storyIcon != null && storyIcon.exists)
		{
			// Bobs the icon by up to 6 pixels at 8 radians per second, a period of about 0.79 s.
			storyIcon.offsetY = -6f * UMath.sin(8f * FlxState.globalTotalTimeElapsed);
		}
	}

	public float alpha
	{
		get
		{
			return _alpha;
		}
		set
		{
			_alpha = value;
			// The four children assigned in this chain are always created. The others are
			// null-checked because they exist only for locked cards, icon levels or story levels.
			frame.alpha = (screenshot.alpha = (nameText.alpha = (rankText.alpha = value)));
			if (lockText != null)
			{
				lockText.alpha = value;
			}
			if (lockConditionSprite != null)
			{
				lockConditionSprite.alpha = value;
			}
			if (lockSprite != null)
			{
				lockSprite.alpha = value;
			}
			if (storyIcon != null)
			{
				storyIcon.alpha = value;
			}
			if (iconTypeSprite != null)
			{
				iconTypeSprite.alpha = value;
			}
			foreach (LevelButtonTrophy trophySprite in trophySprites)
			{
				trophySprite.alpha = value;
			}
			foreach (LevelButtonTrophy starsSprite in starsSprites)
			{
				starsSprite.alpha = value;
			}
			foreach (LevelButtonTrophy crownsSprite in crownsSprites)
			{
				crownsSprite.alpha = value;
			}
		}
	}

	public override float scrollFactorX
	{
		get
		{
			return _scrollFactorX;
		}
		set
		{
			_scrollFactorX = value;
			// Propagates the scroll factor to every child using the same null rules as alpha.
			frame.scrollFactorX = (screenshot.scrollFactorX = (nameText.scrollFactorX = (rankText.scrollFactorX = value)));
			if (lockText != null)
			{
				lockText.scrollFactorX = value;
			}
			if (lockConditionSprite != null)
			{
				lockConditionSprite.scrollFactorX = value;
			}
			if (lockSprite != null)
			{
				lockSprite.scrollFactorX = value;
			}
			if (storyIcon != null)
			{
				storyIcon.scrollFactorX = value;
			}
			if (iconTypeSprite != null)
			{
				iconTypeSprite.scrollFactorX = value;
			}
			foreach (LevelButtonTrophy trophySprite in trophySprites)
			{
				trophySprite.scrollFactorX = value;
			}
			foreach (LevelButtonTrophy starsSprite in starsSprites)
			{
				starsSprite.scrollFactorX = value;
			}
			foreach (LevelButtonTrophy crownsSprite in crownsSprites)
			{
				crownsSprite.scrollFactorX = value;
			}
		}
	}

	public override float scrollFactorY
	{
		get
		{
			return _scrollFactorY;
		}
		set
		{
			_scrollFactorY = value;
			frame.scrollFactorY = (screenshot.scrollFactorY = (nameText.scrollFactorY = (rankText.scrollFactorY = value)));
			if (lockText != null)
			{
				lockText.scrollFactorY = value;
			}
			if (lockConditionSprite != null)
			{
				lockConditionSprite.scrollFactorY = value;
			}
			if (lockSprite != null)
			{
				lockSprite.scrollFactorY = value;
			}
			if (storyIcon != null)
			{
				storyIcon.scrollFactorY = value;
			}
			if (iconTypeSprite != null)
			{
				iconTypeSprite.scrollFactorY = value;
			}
			foreach (LevelButtonTrophy trophySprite in trophySprites)
			{
				trophySprite.scrollFactorY = value;
			}
			foreach (LevelButtonTrophy starsSprite in starsSprites)
			{
				starsSprite.scrollFactorY = value;
			}
			foreach (LevelButtonTrophy crownsSprite in crownsSprites)
			{
				crownsSprite.scrollFactorY = value;
			}
		}
	}

	private void startStoryWhenStoryIconClicked()
	{
		// The completion callback is empty, so reading the story from the icon leaves the card's
		// state unchanged.
		LevelSelectionScreen.instance.openStory(storyIndex, onStoryFinishedReadingAfterClickedStoryIcon, false);
	}

	private void onStoryFinishedReadingAfterClickedStoryIcon()
	{
	}

	protected override void onMouseOverlapping()
	{
		base.onMouseOverlapping();
		// Highlights the card unless it is already the last selected mission while a row other
		// than 0 is selected.
		if (LevelSelectionScreen.instance.lastSelectedMissionGroup != this || LevelSelectionScreen.instance.selectedRow == 0)
		{
			frame.animation.play("overlapped");
			if (isUnlocked)
			{
				// Locked cards get a darker tint instead of white.
				frame.color = 16777215;
			}
			else
			{
				frame.color = 9067851;
			}
		}
	}

	protected override void onMouseOutside()
	{
		base.onMouseOutside();
		frame.animation.play("not_overlapped");
	}

	/// <summary>
	/// Each pending interlude (this card's story, then a quote) is opened with this method as its
	/// callback and its flag is cleared. On return the method re-enters and falls through to the
	/// next step. The story branch here leaves startQuote set, so a quote check follows the story.
	/// </summary>
	public void onButtonClickedScoreMode()
	{
	    if (LevelSelectionScreen.instance.startStory && LevelSelectionScreen.instance.storyIndex == storyIndex)
	    {
	        LevelSelectionScreen.instance.openStory(LevelSelectionScreen.instance.storyIndex, onButtonClickedScoreMode, true);
	        LevelSelectionScreen.instance.startStory = false;
	    }
        else if (LevelSelectionScreen.instance.startQuote && Const.START_QUOTE_STORY_AT_START_OF_MISSION)
        {
            // Shared countdown: a quote appears only when it reaches 0 and is then reset to 3. At
            // counter 1 it drops to 0 and shows a quote; at 3 it drops to 2 and the method simply
            // recurses.
            NarrativeUI.NEXT_QUOTE_COUNTER--;
            if (NarrativeUI.NEXT_QUOTE_COUNTER <= 0)
            {
                NarrativeUI.NEXT_QUOTE_COUNTER = 3;
                LevelSelectionScreen.instance.openQuote(TXT.Get(EndScreen.quotesAndHints.getRndElement()), onButtonClickedScoreMode);
                LevelSelectionScreen.instance.startQuote = false;
            }
            else
            {
                LevelSelectionScreen.instance.startQuote = false;
                onButtonClickedScoreMode();
            }
        }
        else
	    {
	        isScoreModeStarted = true;
	        LevelSelectionScreen.startedMission = true;
	        // Delegates to the normal-mode path; by now both interlude flags are cleared, so that
	        // path goes straight to starting the mission.
	        onButtonClickedSNormalMode();
	    }
	}

	/// <summary>
	/// Same interlude sequence as score mode, except the story branch also clears startQuote, so no
	/// quote follows a story here.
	/// </summary>
	public void onButtonClickedSNormalMode()
	{
	    if (LevelSelectionScreen.instance.startStory && LevelSelectionScreen.instance.storyIndex == storyIndex)
	    {
	        LevelSelectionScreen.instance.openStory(LevelSelectionScreen.instance.storyIndex, onButtonClickedSNormalMode, true);
	        LevelSelectionScreen.instance.startStory = false;
	        LevelSelectionScreen.instance.startQuote = false;
	    }
        else if (LevelSelectionScreen.instance.startQuote && Const.START_QUOTE_STORY_AT_START_OF_MISSION)
        {
            NarrativeUI.NEXT_QUOTE_COUNTER--;
            if (NarrativeUI.NEXT_QUOTE_COUNTER <= 0)
            {
                NarrativeUI.NEXT_QUOTE_COUNTER = 3;
                LevelSelectionScreen.instance.openQuote(TXT.Get(EndScreen.quotesAndHints.getRndElement()), onButtonClickedSNormalMode);
                LevelSelectionScreen.instance.startQuote = false;
            }
            else
            {
                LevelSelectionScreen.instance.startQuote = false;
                onButtonClickedSNormalMode();
            }
        }
        else if (!missionStarted)
	    {
	        missionStarted = true;
	        Level.isScoreMode = isScoreModeStarted;
	        // Persists the map scroll and the selected mission index before the mission starts.
	        saveData.save(SaveData.CAMERA_SCROLL_MAP, FlxG.camera.scrollX);
	        saveData.save(SaveData.LAST_SELECTED_MISSION_INDEX, LevelSelectionScreen.instance.selectedMissionIndex);
	        totalData.startMission();
	        LevelSelectionScreen.startedMission = true;
	    }
	}

	public override void onButtonClicked()
	{
		// Does nothing while the screen blocks interaction; otherwise it reveals the story icon
		// and asks for the start buttons.
		if (LevelSelectionScreen.instance.isInteractionEnabled())
		{
			if (storyIcon != null)
			{
				storyIcon.exists = true;
			}
			LevelSelectionScreen.instance.showMissionStartButtons(this);
		}
	}

	protected override void checkAnimations()
	{
		// The achievement is sent on every call while trophies plus keys equal 3 on a score-mode
		// level.
		if (currentTrophies + currentKeys == 3 && data.hasScoreMode)
		{
			unlockedScoreMode = true;
            Achievements.SendAchievement(Achievements.ACHIEVEMENT_SCORE_MODE_UNLOCKED);
		}
		// Counts the slot animations queued by the first loop so that the second loop and the
		// crown loop index past them in trophySprites.
		int skipNumber = 0;
		if (data.isTutorial)
		{
			if (currentTrophies != lastTrophies && data.buttonType != BUTTON_TYPE.Survival)
			{
				// Tutorial slots hold trophies first and the key last. For example, trophies going
				// 0→2 animate slots 0 and 1 (skipNumber 2), and a key going 0→1 then animates slot
				// 0+0+2 = 2.
				for (int t = lastTrophies; t < currentTrophies; t++)
				{
					skipNumber++;
					LevelButtonAnimationGainingTrophies animationGainingTrophies = new LevelButtonAnimationGainingTrophies(this, trophySprites[t], increaseTrophies, 0, 1);
					LevelSelectionScreen.instance.addAnimation(animationGainingTrophies);
				}
				// Current is reset to last because each animation's callback increments last once;
				// when all animations finish, the count is back at its target.
				currentTrophies = lastTrophies;
			}
			if (currentKeys != lastKeys && data.buttonType != BUTTON_TYPE.Survival)
			{
				for (int i = lastKeys + currentTrophies + skipNumber; i < currentKeys + currentTrophies + skipNumber; i++)
				{
					LevelButtonAnimationGainingTrophies animationGainingTrophies = new LevelButtonAnimationGainingTrophies(this, trophySprites[i], increaseKeys);
					LevelSelectionScreen.instance.addAnimation(animationGainingTrophies);
				}
				currentKeys = lastKeys;
			}
		}
		else
		{
			if (currentKeys != lastKeys && data.buttonType != BUTTON_TYPE.Survival)
			{
				// Other missions put the key first. For example, a key going 0→1 animates slot 0
				// (skipNumber 1, currentKeys reset to 0), then trophies going 0→2 animate slots 1
				// and 2.
				for (int t = lastKeys; t < currentKeys; t++)
				{
					skipNumber++;
					LevelButtonAnimationGainingTrophies animationGainingTrophies = new LevelButtonAnimationGainingTrophies(this, trophySprites[t], increaseKeys);
					LevelSelectionScreen.instance.addAnimation(animationGainingTrophies);
				}
				currentKeys = lastKeys;
			}
			if (currentTrophies != lastTrophies && data.buttonType != BUTTON_TYPE.Survival)
			{
				for (int i = lastTrophies + currentKeys + skipNumber; i < currentTrophies + currentKeys + skipNumber; i++)
				{
					LevelButtonAnimationGainingTrophies animationGainingTrophies = new LevelButtonAnimationGainingTrophies(this, trophySprites[i], increaseTrophies, 0, 1);
					LevelSelectionScreen.instance.addAnimation(animationGainingTrophies);
				}
				currentTrophies = lastTrophies;
			}
		}
		if (currentStars != lastStars && data.buttonType != BUTTON_TYPE.Survival)
		{
			for (int t = lastStars; t < currentStars; t++)
			{
				LevelButtonAnimationGainingTrophies animationGainingTrophies = new LevelButtonAnimationGainingTrophies(this, starsSprites[t], increaseStars, 0, 2);
				LevelSelectionScreen.instance.addAnimation(animationGainingTrophies);
			}
			currentStars = lastStars;
		}
		if (currentCrowns != lastCrowns)
		{
			// Boss levels keep crowns in trophySprites after the key slot. For example, a key
			// going 0→1 then crowns going 0→2 animates slots 1 and 2. Other levels use
			// crownsSprites.
			for (int i = lastCrowns + currentKeys + skipNumber; i < currentCrowns + currentKeys + skipNumber; i++)
			{
				List<LevelButtonTrophy> crowns;
				crowns = ((!data.isBossLevel) ? crownsSprites : trophySprites);
				LevelButtonAnimationGainingTrophies animationGainingTrophies = new LevelButtonAnimationGainingTrophies(this, crowns[i], increaseCrowns, 0, 3);
				LevelSelectionScreen.instance.addAnimation(animationGainingTrophies);
			}
			currentCrowns = lastCrowns;
		}
		// A plain unlock plays the unlock animation; an award unlock goes through
		// unlockMissionByAward so that the camera and save flag are also handled.
		if (unlockChecker.isJustUnlocked)
		{
			if (!unlockChecker.lockedByAward)
			{
				LevelButtonAnimationUnlockedMission animationUnlockedMission = new LevelButtonAnimationUnlockedMission(this, lockSprite, null, onUnlockedMission, unlockChecker._unlockConditionButtons);
				LevelSelectionScreen.instance.addAnimation(animationUnlockedMission);
			}
			else
			{
				unlockMissionByAward();
			}
		}
	}

	public void onUnlockedMission()
	{
		unlockChecker.saveJustUnlocked();
		if (iconTypeSprite != null)
		{
			iconTypeSprite.exists = true;
		}
		nameText.exists = true;
		// Self-assignment reruns the position setters so the newly shown children are laid out.
		x = x;
		y = y;
		trophiesLayer.visible = true;
		screenshot.alpha = 1f;
		if (lockText != null)
		{
			lockText.exists = false;
		}
		if (lockSprite != null)
		{
			lockSprite.exists = false;
		}
		if (lockConditionSprite != null)
		{
			lockConditionSprite.exists = false;
		}
		if (data.isBossLevel && !data.isHardMode)
		{
			Voices.forceBossStageVoice = true;
		}
		if (!skipAutoSelectAfterUnlock)
		{
			// Selects this card by finding its own position in the screen's button list.
			LevelSelectionScreen.instance.selectedMissionIndex = LevelSelectionScreen.instance.buttonsGroupsList.IndexOf(this);
			LevelSelectionScreen.instance.setSelectedMission();
			if (storyIcon != null)
			{
				storyIcon.exists = true;
			}
		}
	}

	public override void playShineEffect()
	{
		// Borrows the screen's shared effect, adds it to this card and removes it again on finish.
		awardShiningEffect = LevelSelectionScreen.instance.awardShiningEffect;
		awardShiningEffect.play(frame._x, frame._y, onShineEffectFinished);
		add(awardShiningEffect);
		// Scales the effect to the frame plus 0.6, e.g. a 300-wide frame and a 200-wide effect
		// give 0.6 + 1.5 = 2.1.
		awardShiningEffect.scaleX = 0.6f + frame.width / awardShiningEffect.width;
		awardShiningEffect.scaleY = 0.6f + frame.height / awardShiningEffect.height;
	}

	private void onShineEffectFinished()
	{
		remove(awardShiningEffect, false);
	}

	/// <summary>
	/// Callback of the award unlock animation: it completes the unlock, restores the camera scroll
	/// captured when the animation was queued, and clears the saved pending flag.
	/// </summary>
	public void onUnlockedMissionByAward()
	{
		unlockChecker.unlockByAward();
		onUnlockedMission();
		if (!skipAutoSelectAfterUnlock)
		{
			LevelSelectionScreen.instance.targetScrollX = lastCameraScroll;
		}
		saveData.save(SaveData.UNLOCKED_MISSION_BY_AWARD + data.dataName, 0);
	}

	public void unlockMissionByAward()
	{
		// Captured here so onUnlockedMissionByAward can scroll back after the animation.
		lastCameraScroll = FlxG.camera.scrollX;
		LevelButtonAnimationUnlockedMission animationUnlockedMission = new LevelButtonAnimationUnlockedMission(this, lockSprite, null, onUnlockedMissionByAward, unlockChecker._unlockConditionButtons);
		LevelSelectionScreen.instance.addAnimation(animationUnlockedMission, true);
		// Records a pending award unlock until the animation's callback writes 0.
		saveData.save(SaveData.UNLOCKED_MISSION_BY_AWARD + data.dataName, 1);
	}

	private void updateWorldProgression()
	{
		LevelSelectionScreen.instance.GetAwardsProgressionGroup().updateCurrentWorldProgress();
	}

	/// <summary>
	/// Called once per finished key animation: it advances the displayed count, saves it under the
	/// level name, and updates the screen totals, per-play counter and world progress. The three
	/// methods below do the same for trophies, stars and crowns.
	/// </summary>
	private void increaseKeys()
	{
		lastKeys++;
		saveData.save(SaveData.HIGHSCORE_KEYS_COUNT_LAST + base.name, lastKeys);
		LevelSelectionScreen.instance.increaseTotalStars(UNLOCK_TYPE.Key);
		LevelSelectionScreen.instance.keysCollectedInLastPlay++;
		updateWorldProgression();
	}

	private void increaseTrophies()
	{
		lastTrophies++;
		saveData.save(SaveData.HIGHSCORE_TROPHIES_COUNT_LAST + base.name, lastTrophies);
		LevelSelectionScreen.instance.increaseTotalStars(UNLOCK_TYPE.Trophy);
		LevelSelectionScreen.instance.trophiesCollectedInLastPlay++;
		updateWorldProgression();
	}

	private void increaseStars()
	{
		lastStars++;
		saveData.save(SaveData.HIGHSCORE_STARS_COUNT_LAST + base.name, lastStars);
		LevelSelectionScreen.instance.increaseTotalStars(UNLOCK_TYPE.Star);
		LevelSelectionScreen.instance.starsCollectedInLastPlay++;
		updateWorldProgression();
	}

	private void increaseCrowns()
	{
		lastCrowns++;
		saveData.save(SaveData.HIGHSCORE_CROWNS_COUNT_LAST + base.name, lastCrowns);
		LevelSelectionScreen.instance.increaseTotalStars(UNLOCK_TYPE.Crown);
		LevelSelectionScreen.instance.crownsCollectedInLastPlay++;
		updateWorldProgression();
	}

	/// <summary>
	/// Position and size queries read the frame sprite.
	/// </summary>
	public override float midX
	{
		get
		{
			return frame._x;
		}
	}

	public override float midY
	{
		get
		{
			return frame._y;
		}
	}

	public override float width
	{
		get
		{
			return frame.width;
		}
	}

	public override float height
	{
		get
		{
			return frame.height;
		}
	}

	/// <summary>
	/// Mission cards get three slots in trophySprites and, when not a tutorial and score mode
	/// exists, a row of star slots. Survival cards get crown slots only. Whether a slot is filled
	/// comes from comparing earned counts with its index, e.g. last trophies plus keys = 2 marks
	/// slots 0 and 1.
	/// </summary>
	private void setupTrophies()
	{
		trophiesLayer = FlxNew.Create<FlxGroup>(false);
		trophiesLayer.Construct();
		add(trophiesLayer);
		if (!unlockChecker.isUnlocked && !forceUnlock)
		{
			// Slots stay hidden on locked cards until onUnlockedMission shows the layer.
			trophiesLayer.visible = false;
		}
		if (data.buttonType == BUTTON_TYPE.Mission)
		{
			for (int t = 0; t < 3; t++)
			{
				LevelButtonTrophy trophySprite = FlxNew.Create<LevelButtonTrophy>(false);
				UnityEngine.Sprite[] trophyFrame = Data.instance.SpriteLSSlotTrophy;
				// Boss side missions use three crown slots; main boss missions use a key slot
				// followed by two crown slots.
				if (data.isBossLevel)
				{
					if (data.isSideMission)
					{
						trophyFrame = Data.instance.SpriteLSSlotCrown;
						trophySprite.Construct(trophyFrame, lastCrowns > t, currentCrowns > t);
					}
					else
					{
						if (t == 0)
						{
							trophyFrame = Data.instance.SpriteLSSlotKey;
						}
						else
						{
							trophyFrame = Data.instance.SpriteLSSlotCrown;
						}
						trophySprite.Construct(trophyFrame, lastCrowns + lastKeys > t, currentCrowns + currentKeys > t);
					}
				}
				else
				{
					// Tutorials put the key in the last slot; regular non-side missions put it
					// first; side missions use trophies only.
					if (t == 2 && data.isTutorial)
					{
						trophyFrame = Data.instance.SpriteLSSlotKey;
					}
					if (t == 0 && !data.isTutorial && !data.isSideMission)
					{
						trophyFrame = Data.instance.SpriteLSSlotKey;
					}
					trophySprite.Construct(trophyFrame, lastTrophies + lastKeys > t, currentTrophies + currentKeys > t);
				}
				trophiesLayer.add(trophySprite);
				trophySprites.Add(trophySprite);
			}
			if (!data.isTutorial && data.hasScoreMode)
			{
				for (int s = 0; s < Const.MAX_STARS_PER_LEVEL; s++)
				{
					LevelButtonTrophy starSprite = FlxNew.Create<LevelButtonTrophy>(false);
					starSprite.Construct(Data.instance.SpriteLSSlotStar, lastStars > s, currentStars > s);
					trophiesLayer.add(starSprite);
					starsSprites.Add(starSprite);
				}
			}
		}
		else if (data.buttonType == BUTTON_TYPE.Survival)
		{
			for (int s = 0; s < Const.MAX_CROWNS_PER_LEVEL; s++)
			{
				LevelButtonTrophy crownSprite = FlxNew.Create<LevelButtonTrophy>(false);
				crownSprite.Construct(Data.instance.SpriteLSSlotCrown, lastCrowns > s, currentCrowns > s);
				trophiesLayer.add(crownSprite);
				crownsSprites.Add(crownSprite);
			}
		}
	}

	public override float x
	{
		get
		{
			return _x;
		}
		set
		{
			base.x = value;
			_x = value;
			frame.x = value;
			screenshot._x = frame._x;
			// With the icon present, the name is shifted by the full 60; otherwise the offset is 0
			// and the name starts at the frame.
			if (addOffsetToNameText > 1f)
			{
				nameText.x = frame.x + addOffsetToNameText;
			}
			else
			{
				nameText._x = frame._x + addOffsetToNameText * 0.5f;
			}
			rankText._x = frame._x;
			if (lockText != null)
			{
				lockText._x = frame._x;
			}
			if (lockConditionSprite != null)
			{
				lockConditionSprite._x = frame._x;
			}
			if (lockSprite != null)
			{
				lockSprite._x = frame._x;
			}
			if (storyIcon != null)
			{
				// Places the story icon 18 pixels inside the card's right edge.
				storyIcon.x = x + width - 6f - 12f;
			}
			if (iconTypeSprite != null)
			{
				iconTypeSprite._x = frame.x;
			}
			// Each slot row is spread across the frame width, with side margins of 38, 32 and 8.
			distributeUnevenSpritesByX(trophySprites, frame.x + 38f, frame.x + frame.width - 38f);
			distributeUnevenSpritesByX(starsSprites, frame.x + 32f, frame.x + frame.width - 32f);
			distributeUnevenSpritesByX(crownsSprites, frame.x + 8f, frame.x + frame.width - 8f);
		}
	}

	public override float y
	{
		get
		{
			return _y;
		}
		set
		{
			base.y = value;
			_y = value;
			frame.y = value;
			// The screenshot sits 34 below the frame top, plus any screenshotOffset.
			screenshot.y = frame.y + 34f + screenshotOffset;
			nameText.y = frame.y + 7f;
			// Bottom-aligns the rank text at 334 below the frame top.
			rankText.y = frame.y + 334f - rankText.textHeight;
			if (lockSprite != null)
			{
				lockSprite._y = frame._y - 30f;
			}
			if (lockText != null)
			{
				lockText._y = frame._y - 30f;
			}
			if (lockConditionSprite != null)
			{
				lockConditionSprite.y = lockText.y + lockText.textHeight + 2f;
			}
			if (storyIcon != null)
			{
				storyIcon.y = y - 6f - 6f - 10f;
			}
			if (iconTypeSprite != null)
			{
				iconTypeSprite._y = frame.y;
			}
			foreach (LevelButtonTrophy trophySprite in trophySprites)
			{
				trophySprite.y = frame.y + 334f;
				if (trophySprite.framesData == Data.instance.SpriteLSSlotKey)
				{
					// Key slots sit 4 pixels lower than trophy slots.
					trophySprite.y += 4f;
				}
				if (data.isTutorial || !data.hasScoreMode)
				{
					// With no star row, slots drop by a quarter of their height plus 6, e.g. +16
					// for a height of 40.
					trophySprite.y += trophySprite.height * 0.25f + 6f;
				}
			}
			foreach (LevelButtonTrophy starsSprite in starsSprites)
			{
				starsSprite.y = frame.y + 385f + 4f;
			}
			foreach (LevelButtonTrophy crownsSprite in crownsSprites)
			{
				crownsSprite.y = frame.y + 350f;
			}
		}
	}

	protected override void setupLockedUI()
	{
		// Lock UI exists only for locked cards, which is why every other use of it is
		// null-checked. The text starts empty.
		if (!isUnlocked)
		{
			lockSprite = FlxNew.Create<FlxSprite>(false);
			lockSprite.Construct(0f, 0f, null, false);
			lockSprite.loadGraphic(Data.instance.SpriteNewLock, false, false, 0, 0);
			add(lockSprite);
			lockSprite.scaleX = (lockSprite.scaleY = 1.5f);
			lockText = FlxNew.CreateText<GameText>(false);
			lockText.Construct(0f, 0f, screenshot.width, string.Empty, 38, "center", 14723631u, Data.FontBombard, BlendModes.BlendMode.Normal);
			lockText.blend = null;
			lockText.addFilter(4f, 90f, 0u, 1f, 0f, 0f, 1f, 0f);
			add(lockText);
		}
	}

	/// <summary>
	/// Splits the free space into count + 1 equal whole-pixel gaps and puts half the leftover
	/// pixels before the first sprite. For example, for edges 38 to 238 with three sprites 40 wide:
	/// gap = 80/4 = 20, remainder 0, and x positions are 58, 118 and 178. An empty list places
	/// nothing.
	/// </summary>
	public static void distributeUnevenSpritesByX(List<LevelButtonTrophy> sprites, float leftEdge, float rightEdge)
	{
		int count = sprites.Count;
		float distributionSize = rightEdge - leftEdge;
		float sumWidths2 = 0f;
		foreach (LevelButtonTrophy sprite2 in sprites)
		{
			sumWidths2 += sprite2.width * sprite2.scaleX;
		}
		float delta = (distributionSize - sumWidths2) / (float)(count + 1);
		float deltaFloored = UMath.floor(delta);
		float remainder = distributionSize - sumWidths2 - deltaFloored * (float)(count + 1);
		float xPosition = leftEdge + remainder * 0.5f + deltaFloored;
		foreach (LevelButtonTrophy sprite in sprites)
		{
			sprite.x = xPosition;
			xPosition += sprite.width + deltaFloored;
		}
	}
}
