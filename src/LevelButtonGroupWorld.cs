/*
 * World header card in the level-selection list: it draws the frame, the world number and the
 * world name, then either four collected/possible counters with their icons or, while the world is
 * locked, a lock with its unlock condition. setupGraphics builds every child and chooses which of
 * the two sets is visible. setLists must supply the world's mission buttons before
 * updateTotalCollectedTexts walks them to rebuild the counters, and updateTexts writes the
 * counters and re-lays the card by re-assigning x and y. Award counts come from AwardsData for the
 * world at worldIndexInt - 1, not from the missions. When the world has just been unlocked,
 * checkAnimations queues an unlocking animation whose callback onUnlockedWorld swaps the lock for
 * the counters and selects the first mission after this card. All child positions derive from the
 * x and y setters.
 */
using System.Collections.Generic;
using UnityEngine;
using Flixel;

public class LevelButtonGroupWorld : LevelButtonGroup
{
	private FlxSprite frame;
	private FlxSprite icons;
	private GameText worldIndexText;
	private GameText worldNameText;
	private GameText totalTrophiesText;
	private GameText totalStarsText;
	private GameText totalCrownsText;
	private GameText totalAwardsText;
	private FlxSprite lockIcon;
	private GameText lockConditionText;
	private string worldIndex;
	public int worldIndexInt;
	private string worldName;

	private List<LevelButtonGroupMission> currentWorldMissions;

	/// <summary>
	/// Running totals for this world only: updateTotalCollectedTexts resets and rebuilds them, and
	/// addProgressDuringUnlockingPhase adds to the collected ones in place. Keys are counted, but
	/// no key text is shown.
	/// </summary>
	public int totalKeys = 0;
	public int totalKeysCollected = 0;
	public int totalTrophies = 0;
	public int totalTrophiesCollected = 0;
	public int totalStars = 0;
	public int totalStarsCollected = 0;
	public int totalCrowns = 0;
	public int totalCrownsCollected = 0;

	/// <summary>
	/// Zero-based lookup, so world "1" reads AwardsData world 0. It is read fresh on each access,
	/// so it reflects awards gained after the card was built.
	/// </summary>
	private int totalAwards
	{
		get
		{
			return AwardsData.getWorldByIndex(worldIndexInt - 1).totalAwardsCount;
		}
	}
	private int totalAwardsCollected
	{
		get
		{
			return AwardsData.getWorldByIndex(worldIndexInt - 1).totalAwardsCollectedCount;
		}
	}

	/// <summary>
	/// Sets the world fields before the base Construct call. A non-numeric worldIndex makes
	/// int.Parse throw.
	/// </summary>
	public void Construct(float x, LevelButtonData totalData, string worldIndex, string worldName)
	{
		this.worldIndex = worldIndex;
		worldIndexInt = int.Parse(this.worldIndex);
		this.worldName = worldName;

		Construct(x, totalData, false);
	}

	public void setLists(List<LevelButtonGroupMission> currentWorldMissions)
	{
		this.currentWorldMissions = currentWorldMissions;
		// Only raises the screen's static flag. The stored list is read later by
		// updateTotalCollectedTexts.
		LevelSelectionScreen.updateStatsText = true; 
	}

	public override void update()
	{
		base.update();
	}

	protected override void setupGraphics()
	{
		frame = FlxNew.Create<FlxSprite>();
		frame.Construct(0, 0);
		frame.loadGraphic(Data.instance.SpriteLSCardWorld);
		add(frame);

		icons = FlxNew.Create<FlxSprite>();
		icons.Construct(0, 0);
		icons.loadGraphic(Data.instance.SpriteLSCardWorldIcons);
		add(icons);

		lockIcon = FlxNew.Create<FlxSprite>();
		lockIcon.Construct(0, 0);
		lockIcon.loadGraphic(Data.instance.SpriteNewLock);

		// Both axes are scaled by 1.5, and the y setter uses lockIcon.scaleY to place the
		// condition text under the enlarged lock.
		lockIcon.scaleX = (lockIcon.scaleY = 1.5f);
		add(lockIcon);

		lockConditionText = FlxNew.CreateText<GameText>();
		lockConditionText.Construct(20, 0, frame.width - 50, string.Empty, 30, "center", 14723631u, Data.FontBombard);
		lockConditionText.blend = null;
		lockConditionText.addFilter(4f, 90f, 0u, 1f, 0f, 0f, 1f, 0f);
		add(lockConditionText);

		// When there is no unlock-condition button, missionFinished stays true, so only the
		// trophy-count or plain destroy text can be chosen.
		string text = string.Empty;
		bool missionFinished = true;
		if (unlockChecker._unlockConditionButtons.Count > 0)
		{
			// Keeps the text after the first line break, with quotes removed. With no line break,
			// IndexOf gives -1, so +1 keeps the whole string; for example, "A\nB" becomes "B".
			text = TXT.Get(data.specificDescriptionKey);
			text = text.Replace("\"", string.Empty);
			text = text.Substring(text.IndexOf("\n") + 1);
			// Only the first condition button is checked to tell whether its mission is finished.
			missionFinished = unlockChecker._unlockConditionButtons[0].unlockChecker.isFinished;
		}
		// Three cases. A trophy requirement plus an unfinished mission shows both goals. A
		// requirement alone shows the count in the wording for unlockType. No requirement shows
		// only the mission to destroy.
		if (totalData.trophiesRequiredForUnlock > 0 && !missionFinished)
		{
			lockConditionText.text = TXT.Get(TXT.QUEST_DESTROY) + "\n" + Const.MARKER_AWARD_ORANGE + "\"" + TXT.Get(text).ToUpper() + "\"\n" +
				TXT.Get(TXT.QUEST_COLLECT) + " " + TXT.Get(TXT.QUEST_TROPHIES);
		}
		else if (totalData.trophiesRequiredForUnlock > 0)
		{
			// Only Trophy colours the count with the award markers; Star and Crown show it plain.
			// Any other unlockType leaves the text empty before ToUpper.
			if (unlockType == UNLOCK_TYPE.Trophy)
			{
				lockConditionText.text = TXT.Get(TXT.QUEST_COLLECT) + " " + Const.MARKER_AWARD_ORANGE + trophiesRequiredForUnlock + Const.MARKER_AWARD_YELLOW + " " + TXT.Get(TXT.QUEST_TROPHIES);
			}
			else if (unlockType == UNLOCK_TYPE.Star)
			{
				lockConditionText.text = TXT.Get(TXT.QUEST_COLLECT) + " " + trophiesRequiredForUnlock + " " + TXT.Get(TXT.QUEST_STARS);
			}
			else if (unlockType == UNLOCK_TYPE.Crown)
			{
				lockConditionText.text = TXT.Get(TXT.QUEST_COLLECT) + " " + trophiesRequiredForUnlock + " " + TXT.Get(TXT.QUEST_CROWNS);
			}
		}
		else
		{
			lockConditionText.text = TXT.Get(TXT.QUEST_DESTROY) + "\n" + Const.MARKER_AWARD_ORANGE + "\"" + TXT.Get(text).ToUpper() + "\"";
		}
		lockConditionText.text = lockConditionText.text.ToUpper();
		lockConditionText.adjustSizeToFrame = true;

		worldIndexText = FlxNew.CreateText<GameText>();

		string worldLabel = TXT.Get(TXT.QUEST_IN_WORLD).ToUpper();
		// In English the label is the fixed word WORLD instead of the localized QUEST_IN_WORLD
		// text. The choice compares the list references, not their contents.
		if (TXT.currentLanguageTextsList == TXT.englishLanguageTextsList)
		{
			worldLabel = "WORLD";
		}
		worldIndexText.Construct(20, 0, frame.width, worldLabel + " " + worldIndex, 24, "left", 16777215u, Data.FontBombard);
		worldIndexText.blend = null;
		worldIndexText.addFilter(4f, 90f, 0u, 1f, 0f, 0f, 1f, 0f);
		add(worldIndexText);

		worldNameText = FlxNew.CreateText<GameText>();
		worldNameText.Construct(20, 0, frame.width, worldName, 36, "left", 14723631u, Data.FontBombard);
		worldNameText.blend = null;
		worldNameText.addFilter(4f, 90f, 0u, 1f, 0f, 0f, 1f, 0f);
		add(worldNameText);

		totalTrophiesText = FlxNew.CreateText<GameText>();
		totalTrophiesText.Construct(20, 0, frame.width, string.Empty, 26, "left", 16777215u, Data.FontBombard);
		totalTrophiesText.blend = null;
		totalTrophiesText.addFilter(4f, 90f, 0u, 1f, 0f, 0f, 1f, 0f);
		add(totalTrophiesText);

		totalStarsText = FlxNew.CreateText<GameText>();
		totalStarsText.Construct(20, 0, frame.width, string.Empty, 26, "left", 16777215u, Data.FontBombard);
		totalStarsText.blend = null;
		totalStarsText.addFilter(4f, 90f, 0u, 1f, 0f, 0f, 1f, 0f);
		add(totalStarsText);

		totalCrownsText = FlxNew.CreateText<GameText>();
		totalCrownsText.Construct(20, 0, frame.width, string.Empty, 26, "left", 16777215u, Data.FontBombard);
		totalCrownsText.blend = null;
		totalCrownsText.addFilter(4f, 90f, 0u, 1f, 0f, 0f, 1f, 0f);
		add(totalCrownsText);

		totalAwardsText = FlxNew.CreateText<GameText>();
		totalAwardsText.Construct(20, 0, frame.width, string.Empty, 26, "left", 16777215u, Data.FontBombard);
		totalAwardsText.blend = null;
		totalAwardsText.addFilter(4f, 90f, 0u, 1f, 0f, 0f, 1f, 0f);
		add(totalAwardsText);

		// A locked or just-unlocked world shows the lock and the condition and hides the counters
		// and icons. A just-unlocked world still shows the lock, which checkAnimations hands to
		// the unlocking animation; onUnlockedWorld later swaps the two sets.
		if (!unlockChecker.isUnlocked || unlockChecker.isJustUnlocked)
		{
			totalAwardsText.exists = (totalCrownsText.exists = (totalStarsText.exists = (totalTrophiesText.exists = false)));
			icons.exists = false;
		}
		else
		{
			lockIcon.exists = (lockConditionText.exists = false);
		}
	}

	/// <summary>
	/// Adds only to the collected totals, so the counters tick up against unchanged possible
	/// totals; for example, 4/6 trophies plus 2 shows 6/6.
	/// </summary>
	public void addProgressDuringUnlockingPhase(int keys = 0, int trophies = 0, int stars = 0, int crowns = 0)
	{
		totalKeysCollected += keys;
		totalTrophiesCollected += trophies;
		totalStarsCollected += stars;
		totalCrownsCollected += crowns;
		updateTexts();
	}

	/// <summary>
	/// Rebuilds this world's totals from currentWorldMissions, which setLists must have set.
	/// Possible totals are also added into LevelSelectionScreen's static TOTAL_*_POSSIBLE fields,
	/// which this method only adds to. Example: a tutorial, two regular score-mode missions and a
	/// main boss give 6 trophies, 4 keys, 2 crowns and 2 × MAX_STARS_PER_LEVEL stars.
	/// </summary>
	public void updateTotalCollectedTexts()
	{
		totalKeys = 0;
		totalKeysCollected = 0;
		totalTrophies = 0;
		totalTrophiesCollected = 0;
		totalStars = 0;
		totalStarsCollected = 0;
		totalCrowns = 0;
		totalCrownsCollected = 0;
		int awardsTotal = totalAwards;
		int awardsCollected = totalAwardsCollected;
		foreach (LevelButtonGroupMission currentWorldMission in currentWorldMissions)
		{
			if (currentWorldMission.data.buttonType == BUTTON_TYPE.Mission)
			{
				// The boss flag is tested before the tutorial and side flags. A main boss is worth
				// 2 crowns and a key; a side boss is worth 3 crowns and no key.
				if (currentWorldMission.data.isBossLevel)
				{
					if (!currentWorldMission.data.isSideMission)
					{
						totalCrowns += 2;
						totalCrownsCollected += currentWorldMission.lastCrowns;
						LevelSelectionScreen.TOTAL_CROWNS_POSSIBLE += 2;
						totalKeys++;
						LevelSelectionScreen.TOTAL_KEYS_POSSIBLE++;
					}
					else
					{
						totalCrowns += 3;
						totalCrownsCollected += currentWorldMission.lastCrowns;
						LevelSelectionScreen.TOTAL_CROWNS_POSSIBLE += 3;
					}
				}
				else if (currentWorldMission.data.isTutorial)
				{
					totalTrophies += 2;
					totalKeys++;
					LevelSelectionScreen.TOTAL_TROPHIES_POSSIBLE += 2;
					LevelSelectionScreen.TOTAL_KEYS_POSSIBLE++;
				}
				else if (currentWorldMission.data.isSideMission)
				{
					totalTrophies += 3;
					LevelSelectionScreen.TOTAL_TROPHIES_POSSIBLE += 3;
					if (currentWorldMission.data.hasScoreMode)
					{
						totalStars += Const.MAX_STARS_PER_LEVEL;
						LevelSelectionScreen.TOTAL_STARS_POSSIBLE += Const.MAX_STARS_PER_LEVEL;
					}
				}
				else
				{
					totalTrophies += 2;
					totalKeys++;
					LevelSelectionScreen.TOTAL_TROPHIES_POSSIBLE += 2;
					if (currentWorldMission.data.hasScoreMode)
					{
						totalStars += Const.MAX_STARS_PER_LEVEL;
						LevelSelectionScreen.TOTAL_STARS_POSSIBLE += Const.MAX_STARS_PER_LEVEL;
					}
					LevelSelectionScreen.TOTAL_KEYS_POSSIBLE++;
				}
				// Trophies, stars and keys collected are added for every mission type, bosses
				// included.
				totalTrophiesCollected += currentWorldMission.lastTrophies;
				totalStarsCollected += currentWorldMission.lastStars;
				totalKeysCollected += currentWorldMission.lastKeys;
			}
			else if (currentWorldMission.data.buttonType == BUTTON_TYPE.Survival)
			{
				totalCrowns += Const.MAX_CROWNS_PER_LEVEL;
				totalCrownsCollected += currentWorldMission.lastCrowns;
				LevelSelectionScreen.TOTAL_CROWNS_POSSIBLE += Const.MAX_CROWNS_PER_LEVEL;
			}
		}
		updateTexts();
	}

	public void updateTexts()
	{
		// Awards are read live from AwardsData on each call. Re-assigning x and y below runs their
		// setters, which re-place the children after text sizes change.
		int awardsCollected = totalAwardsCollected;
		int awardsTotal = totalAwards;
		totalTrophiesText.text = totalTrophiesCollected + "/" + totalTrophies;
		totalStarsText.text = totalStarsCollected + "/" + totalStars;
		totalCrownsText.text = totalCrownsCollected + "/" + totalCrowns;
		totalAwardsText.text = awardsCollected + "/" + awardsTotal;
		x = x;
		y = y;
	}

	protected override void checkAnimations()
	{
		int worldNumber = int.Parse(worldIndex);
		// World 1 never gets the unlocking animation. For other worlds, worlds[worldNumber - 1]
		// must hold at least one button.
		if (unlockChecker.isJustUnlocked && worldNumber != 1)
		{
			// Distance from the first to the last button of the world list at index
			// worldNumber - 1, which the unlock animation uses.
			float distanceFromTotalPositionToThisWorldFirstMission = LevelSelectionScreen.instance.worlds[worldNumber - 1][LevelSelectionScreen.instance.worlds[worldNumber - 1].Count - 1].x - LevelSelectionScreen.instance.worlds[worldNumber - 1][0].x + 0f;
			LevelButtonAnimationUnlockingWorld animation = new LevelButtonAnimationUnlockingWorld(this, lockIcon, onUnlockedWorld, distanceFromTotalPositionToThisWorldFirstMission);
			LevelSelectionScreen.instance.addAnimation(animation);
		}
	}

	private void onUnlockedWorld()
	{
		unlockChecker.saveJustUnlocked();
		lockIcon.exists = false;
		lockConditionText.exists = false;
		icons.exists = (totalAwardsText.exists = (totalCrownsText.exists = (totalStarsText.exists = (totalTrophiesText.exists = true))));
		// Self-assignment runs the setters to re-lay the card now that the counters and icons
		// exist again.
		x = x;
		y = y;
		if (totalData.missionToUnlockWhenFinished != null)
		{
			totalData.missionToUnlockWhenFinished.unlockChecker.checkIsUnlocked();
		}
		Voices.forceNewWorldUnlockedVoice = true;
		// Selects the button right after this card in buttonsGroupsList. If the card is not in the
		// list, IndexOf gives -1 and index 0 is chosen.
		int firstMissionIndex = LevelSelectionScreen.instance.buttonsGroupsList.IndexOf(this) + 1;
		LevelSelectionScreen.instance.selectedMissionIndex = firstMissionIndex;
		LevelSelectionScreen.instance.setSelectedMission(true);
	}

	public override void playShineEffect()
	{
		awardShiningEffect = LevelSelectionScreen.instance.awardShiningEffect;
		awardShiningEffect.play(

			frame._x,
			frame._y,
			onShineEffectFinished
		);
		add(awardShiningEffect);

		// Scales the shine to cover the frame plus 0.6; for example, a 600-wide frame and a
		// 300-wide effect give 0.6 + 2 = 2.6.
		awardShiningEffect.scaleX = 0.6f + frame.width / awardShiningEffect.width;
		awardShiningEffect.scaleY = 0.6f + frame.height / awardShiningEffect.height;
	}

	private void onShineEffectFinished()
	{
		// The effect is LevelSelectionScreen's shared instance, so the card only removes it and
		// drops its own reference.
		remove(awardShiningEffect, false);
		awardShiningEffect = null;
	}

	public override float midX
	{
		get
		{
			// The middle uses the overridden width (half the frame plus half the name text), not
			// the frame alone.
			return frame.x + (width * 0.5f);
		}
	}
	public override float midY
	{
		get
		{
			return frame._y;
		}
	}

	/// <summary>
	/// A long world name widens the card; for example, a 400-wide frame and a 200-wide name give
	/// 300.
	/// </summary>
	public override float width { get { return frame.width * 0.5f + worldNameText.textWidth * 0.5f; } }
	public override float height { get { return frame.height; } }

	private AwardShiningEffect awardShiningEffect;

	public override float x
	{
		get
		{
			return _x;
		}
		set
		{
			// Children are placed from frame.x: the texts and icons sit 10 in, the lock 30 right
			// of the icons, and the counters 8 right of the icon strip.
			base.x = value;

			_x = value;
			frame.x = value;
			worldIndexText.x = frame.x + 10;
			worldNameText.x = worldIndexText.x;
			icons.x = worldIndexText.x;
			lockIcon.x = icons.x + 30;

			// Writes _x directly so the condition text lines up with the lock's left edge.
			lockConditionText._x = lockIcon._x;

			totalTrophiesText.x = icons.x + icons.width + 8;
			totalStarsText.x = totalTrophiesText.x;
			totalCrownsText.x = totalTrophiesText.x;
			totalAwardsText.x = totalTrophiesText.x;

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

			// Vertical stack: the index text sits 20 below the top, the name under it, and the
			// icons 40 under the name. The lock sits 20 into the icons, the condition text 32 up
			// from the scaled lock's bottom, and the counters 28, 105, 177 and 248 below the icon
			// top.
			_y = value;
			frame.y = value;
			worldIndexText.y = frame.y + 20;
			worldNameText.y = worldIndexText.y + worldIndexText.textHeight;
			icons.y = worldNameText.y + worldNameText.textHeight + 40.0f;
			lockIcon.y = icons.y + 20;

			lockConditionText.y = lockIcon.y + lockIcon.height * lockIcon.scaleY - 32;

			totalTrophiesText.y = icons.y + 28;
			totalStarsText.y = icons.y + 28 + 77;
			totalCrownsText.y = icons.y + 177;
			totalAwardsText.y = icons.y + 248;
		}
	}
}
