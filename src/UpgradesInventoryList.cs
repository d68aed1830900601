/*
 * Builds and runs an inventory screen that shows helicopter upgrades six at a time across five
 * tabs. It has arrows for paging, a name and description area for the focused item, a back button
 * and an optional step-by-step tutorial. Construct turns each HelicopterData child of the given
 * GameObject into one InventoryItem in `upgrades`, then opens the tab holding the first locked
 * one. Each update fades in the overlay, advances any award fly-in animation, updates the six
 * visible items, then runs mouse hover before keyboard navigation, so a hovered slot also becomes
 * the keyboard selection. draw spaces the visible items evenly between the arrows, and
 * onNewUpgradeAward pages to a just-unlocked item and flies a copy of the award sprite into its
 * slot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Flixel;

public class UpgradesInventoryList : FlxGroup
{
	/// <summary>
	/// Placed left of whichever text line is showing, tutorial text first, else bottom text; draw
	/// hides it when both are empty.
	/// </summary>
	private FlxSprite tipSprite;

	/// <summary>
	/// Static counts rebuilt from zero by every Construct call.
	/// </summary>
	public static int TOTAL_UPGRADES = 0;

	public static int TOTAL_UPGRADES_UNLOCKED = 0;

	private float shownTimer;

	/// <summary>
	/// Page k shows upgrades[6k] through upgrades[6k+5]; the scroll methods clamp it to
	/// 0..tabs.Count-1.
	/// </summary>
	private int currentTabIndex;

	/// <summary>
	/// Also the size of currentUpgrades. For example, upgrade index 14 lives on tab 14 / 6 = 2,
	/// slot 2.
	/// </summary>
	private static int UPGRADES_PER_ROW_COUNT = 6;

	private Button backButton;

	private Button nextButton;

	/// <summary>
	/// True from onNewUpgradeAward until the fly-in finishes in update.
	/// </summary>
	public bool isUpgradeAnimationPlaying;

	/// <summary>
	/// While true, Hide advances the tutorial instead of closing the screen.
	/// </summary>
	public bool isTutorialActive = true;

    /// <summary>
    /// Snapshot taken at the end of Construct. When false, checkIsOverlapped shows the last
    /// tutorial line as a tip while the back button is hovered.
    /// </summary>
    public bool wasTutorialActive = true;

	public GameText nameText;

	public GameText bottomText;

	public ResizableBackgroundWithText descText;

	public GameText tutorialText;

	private Button leftArrow;

	private Button rightArrow;

	private bool isOpened;


	private FlxSprite bkg;

	/// <summary>
	/// Items in helicopter child order. Because each child yields exactly one item, an index here
	/// equals the child index.
	/// </summary>
	public List<InventoryItem> upgrades;

	/// <summary>
	/// Fixed six-slot view of the current tab. update and draw iterate it every frame, so
	/// setCurrentlyVisibleUpgradesList must fill the initial nulls first, as Construct does.
	/// </summary>
	private List<InventoryItem> currentUpgrades;


	private FlxSprite upgradeBackground;

	private List<FlxSprite> tabs;

	private FlxGroup tabsGroup;

	private static string SELECTED = "selected";

	private static string NOT_SELECTED = "not_selected";

	/// <summary>
	/// The first locked item after Construct, or the just-unlocked item after onNewUpgradeAward;
	/// the fly-in targets its upgrade sprite.
	/// </summary>
	private InventoryItem nextUpgrade;

	private FlxSprite blackOverlay;

	protected FlxSprite awardSprite;

	/// <summary>
	/// Reloaded from save data on every Show.
	/// </summary>
	public static int currentChopperUnlockIndex = 0;

	private static ChanceStruct<bool> shownLockedUpgradesChances = new ChanceStruct<bool>(new List<bool>{ true, false, false, false, false }, true);

	private GameObject helicopterDataList;

	/// <summary>
	/// Keyboard-focused slot, 0..5.
	/// </summary>
	private int selectedUpgradeIndex;

	/// <summary>
	/// Set to -1 to force the next navigation frame to refresh the preview.
	/// </summary>
	private int lastSelectedUpgradeIndex = -1;

	/// <summary>
	/// Focus group used by updateKeysNavigation: 0 is the item row, 1 the paging arrows, 2 the back
	/// button.
	/// </summary>
	private int selectedGroupIndex;

	private int lastSelectedGroupIndex;

	/// <summary>
	/// Set by Show, so the first navigation frame after opening is skipped and input from that
	/// frame is not treated as navigation.
	/// </summary>
	private bool justOpenedFlag;

	private FlxGroup awardSpriteLayer;

	/// <summary>
	/// Index of the next tutorialTexts entry to show; once past the end, the next step ends the
	/// tutorial.
	/// </summary>
	private int currentTutorialIndex;

	private string currentTutorialText = string.Empty;

	/// <summary>
	/// Entry 0 is empty, so the first step shows no text; later entries get the tip prefix. The
	/// last entry is reused as the back-button tip.
	/// </summary>
	private List<string> tutorialTexts = new List<string>
	{
		string.Empty,
		TXT.Get(TXT.INVENTORY_TUTORIAL_2),
		TXT.Get(TXT.INVENTORY_TUTORIAL_3),
		TXT.Get(TXT.INVENTORY_TUTORIAL_4),
		TXT.Get(TXT.INVENTORY_TUTORIAL_5),
		TXT.Get(TXT.INVENTORY_TUTORIAL_6)
	};

	/// <summary>
	/// Ensures the tutorial button graphic is swapped only once.
	/// </summary>
	private bool changedTutorialButtonToNext;

	/// <summary>
	/// Supplied by onNewUpgradeAward; invoked and cleared by Hide.
	/// </summary>
	private Action onAnimationAwardFinished;

	/// <summary>
	/// Mirrors currentTabIndex; navigation uses it to decide whether an arrow can take focus.
	/// </summary>
	private int selectedTabIndex;

	/// <summary>
	/// Item whose highlight was last turned on by setTargetButtonPreview, kept so navigation can
	/// turn it off again.
	/// </summary>
	private InventoryItem lastTargetButton;

	/// <summary>
	/// Non-null only while the award fly-in is running.
	/// </summary>
	private FlxSprite newUpgradeUnlockingSprite;

	private Point newUpgradeUnlockingSpriteStartScale;

	private Point newUpgradeUnlockingSpriteTargetScale;

	private Point newUpgradeUnlockingSpriteStartPosition;

	/// <summary>
	/// Advances by 8 per second; the fly-in ends once it passes 2, about a quarter second.
	/// </summary>
	private float newUpgradeUnlockingTime;

	private int indexLeftMost;

	private int indexRightMost;

	/// <summary>
	/// Children are added in draw order: overlay, background, arrows, texts, tip icon, description,
	/// tabs, buttons, award background and award layer. Inventory items are not added to the group,
	/// so update and draw drive them by hand. Must run before update or draw, which read
	/// currentUpgrades.
	/// </summary>
	public void Construct(GameObject helicopterDataList)
	{
		base.Construct(0);
		this.helicopterDataList = helicopterDataList;
		this.isTutorialActive = this.saveData.read<int>(SaveData.TUTORIAL_INVENTORY) == 0;
		this.isTutorialActive = false;
		this.blackOverlay = FlxNew.Create<FlxSprite>();
		this.blackOverlay.Construct(0f, 0f);
		this.blackOverlay.loadGraphic(Data.instance.SpriteDotBlack);
		// Stretching a one-dot graphic to the upscaled camera width and screen height covers the
		// view; zero origins keep scaling anchored at the top-left.
		this.blackOverlay.scaleX = FlxG.camera.realCamera.upscaledWidth;
		this.blackOverlay.scaleY = FlxG.height;
		this.blackOverlay.originY = (this.blackOverlay.originX = 0f);
		this.add(this.blackOverlay);
		// Starts transparent; update raises alpha to 0.9.
		this.blackOverlay.alpha = 0f;
		this.blackOverlay.x = FlxG.camera.realCamera.upscaledX;
		this.blackOverlay.scrollFactorY = (this.blackOverlay.scrollFactorX = 0f);
		this.scrollFactorY = 0f;
		this.scrollFactorX = 0f;
		this.upgrades = new List<InventoryItem>();
		this.tabs = new List<FlxSprite>();
		this.bkg = FlxNew.Create<FlxSprite>();
		this.bkg.Construct(0f, 0f);
		this.bkg.loadGraphic(Data.instance.SpriteUpgradesInventoryBKG);
		this.add(this.bkg);
		this.bkg._x = FlxG.center;
		this.bkg.y = 84f;
		this.leftArrow = FlxNew.Create<Button>();
		this.leftArrow.Construct(0f, 0f, Data.instance.SpriteInventoryArrowLeft, new Action(this.scrollItemsLeft), string.Empty);
		this.add(this.leftArrow);
		this.rightArrow = FlxNew.Create<Button>();
		this.rightArrow.Construct(0f, 0f, Data.instance.SpriteInventoryArrowRight, new Action(this.scrollItemsRight), string.Empty);
		this.add(this.rightArrow);
		// The arrows sit 2 px inside the background edges; draw uses their inner edges as the row
		// bounds.
		this.leftArrow.x = this.bkg.x + 2f;
		this.rightArrow.x = this.bkg.x + this.bkg.width - this.rightArrow.width - 2f;
		this.leftArrow._y = this.bkg._y;
		this.rightArrow._y = this.bkg._y;
		this.nameText = FlxNew.CreateText<GameText>();
		this.nameText.Construct(404, 216, 192, "TESTING STUFF", 30, "center", 16762368U, Data.FontBombard, BlendModes.BlendMode.NORMAL);
		this.add(this.nameText);
		this.nameText.width = this.bkg.width;
		this.nameText.y = this.bkg.y + this.bkg.height + 6f;
		this.bottomText = FlxNew.CreateText<GameText>();
		this.bottomText.Construct(404, 216, 192, string.Empty, 26, "center", 16762368U, Data.FontBombard, BlendModes.BlendMode.NORMAL);
		this.add(this.bottomText);
		this.bottomText.width = this.bkg.width;
		this.bottomText.y = this.bkg.y + this.bkg.height + 6f;
		this.bottomText._x = this.bkg._x;
		this.tutorialText = FlxNew.CreateText<GameText>();
		this.tutorialText.Construct(0f, 50f, this.bkg.width * this.bkg.scaleX, string.Empty, 26, "center", 16762368U, Data.FontBombard, BlendModes.BlendMode.NORMAL);
		this.add(this.tutorialText);
		this.tipSprite = FlxNew.Create<FlxSprite>();
		this.tipSprite.Construct();
		this.tipSprite.loadGraphic(Data.instance.SpriteTipIcon);
		this.add(this.tipSprite);
		this.tipSprite.exists = false;
		this.tipSprite.shakesOpposite = false;
		this.tipSprite.scrollFactorY = (this.tipSprite.scrollFactorX = 0f);
		this.descText = FlxNew.Create<ResizableBackgroundWithText>();
		this.descText.Construct(0f, 0f, string.Empty, 24, 15461355U, Data.FontBombard, "center", 0f);
		this.add(this.descText);
		// Six placeholders, so setCurrentlyVisibleUpgradesList can assign by slot index.
		this.currentUpgrades = new List<InventoryItem>
		{
			null,
			null,
			null,
			null,
			null,
			null
		};
		TOTAL_UPGRADES = (TOTAL_UPGRADES_UNLOCKED = 0);
		int helicoperIndex = 0;
		int startIndex = 5;
		int finishIndex = 0;
		int helicopterWithIndex = 0;
		// Running total of the remaining cost (price minus paidAmount) of locked helicopters,
		// passed to init of each later child. Example: if the first two are locked with 100 and 50
		// left, the third gets init(150).
		float priceLocked = 0f;
		int indexToUnlock = 20;
		int indexInList = 0;
		bool lockedFound = false;
		for (int i = 0; i < helicopterDataList.transform.childCount; i++)
		{
			global::HelicopterData component = helicopterDataList.transform.GetChild(i).GetComponent<global::HelicopterData>();
			component.init(priceLocked);
			bool isLocked = false;
			if (!component.isUnlocked)
			{
				isLocked = (i % 2 == 1);
			}
            isLocked = true;
			// Every child goes through exactly one of the two branches below, as the conditions
			// are opposites. The first locked child becomes nextUpgrade and its child index is
			// kept in indexInList.
			if (component.isUnlocked)
			{
				InventoryItem inventoryItem = FlxNew.Create<InventoryItem>();
				// This x is only a start, since draw repositions each visible item every frame.
				inventoryItem.Construct(component, this.bkg.x + 10f + (float)helicopterWithIndex * 10f, this.bkg._y, isLocked, helicoperIndex);
				this.upgrades.Add(inventoryItem);
				TOTAL_UPGRADES++;
				if (component.isUnlocked)
				{
					this.increaseUnlockedUpgradesCount();
				}
				if (!component.isUnlocked)
				{
					priceLocked += component.price - component.paidAmount;
					if (!lockedFound)
					{
						lockedFound = true;
						indexInList = i;
						this.nextUpgrade = inventoryItem;
					}
				}
				helicoperIndex++;
				helicopterWithIndex++;
			}
			if (!component.isUnlocked)
			{
				InventoryItem lockedItem = FlxNew.Create<InventoryItem>();
				lockedItem.Construct(component, this.bkg.x + 10f + (float)helicopterWithIndex * 10f, this.bkg._y, isLocked, helicoperIndex);
				this.upgrades.Add(lockedItem);
				TOTAL_UPGRADES++;
				if (component.isUnlocked)
				{
					this.increaseUnlockedUpgradesCount();
				}
				if (!component.isUnlocked)
				{
					priceLocked += component.price - component.paidAmount;
					if (!lockedFound)
					{
						lockedFound = true;
						indexInList = i;
						this.nextUpgrade = lockedItem;
					}
				}
				helicoperIndex++;
				helicopterWithIndex++;
			}
		}
		this.tabsGroup = FlxNew.Create<FlxGroup>();
		this.tabsGroup.Construct(0);
		this.add(this.tabsGroup);
		this.tabsGroup.scrollFactorY = (this.tabsGroup.scrollFactorX = 0f);
		float tabScale = 0.6f;
		float totalSize = 0f;
		// The tab count is fixed at five whatever the number of upgrades.
		for (int j = 0; j < 5; j++)
		{
			FlxSprite flxSprite = FlxNew.Create<FlxSprite>();
			flxSprite.Construct(0f, 0f, null, false);
			flxSprite.loadGraphic(Data.instance.SpriteUpgradesInventoryTab, false, false, 0, 0);
			this.tabsGroup.add(flxSprite);
			flxSprite.animation.add(NOT_SELECTED, new List<int>
			{
				0
			}, 30, true);
			flxSprite.animation.add(SELECTED, new List<int>
			{
				1
			}, 30, true);
			this.tabs.Add(flxSprite);
			flxSprite.y = this.bkg.y - flxSprite.height - 2f * tabScale;
			flxSprite.scaleY = (flxSprite.scaleX = tabScale);
			// Each pass overwrites this, so it ends as one tab's scaled width.
			totalSize = flxSprite.width * flxSprite.scaleX;
		}
		// 2.5 tab widths on each side of the centre fits five tabs, plus 12 px scaled padding.
		// Example: a tab 100 px wide at 0.6 gives 60, so the range is centre ±157.2.
		float min = this.bkg._x - totalSize * 2.5f - 12f * tabScale;
		float max = this.bkg._x + totalSize * 2.5f + 12f * tabScale;
		UMath.distributeUnevenSpritesByX(this.tabs, min, max);
		foreach (FlxSprite tab in this.tabs)
		{
			tab.x -= 10f;
		}
		// Opens on the page of the first locked helicopter; indexInList 13 gives tab 2, and it
		// stays 0 if none is locked.
		this.currentTabIndex = indexInList / UpgradesInventoryList.UPGRADES_PER_ROW_COUNT;
		this.setCurrentlyVisibleUpgradesList();
		this.backButton = FlxNew.Create<Button>();
		this.backButton.Construct(0f, 0f, Data.instance.SpriteNewButtonsExit, new Action(this.Hide), string.Empty);
		this.add(this.backButton);
		this.backButton.scrollFactorY = (this.backButton.scrollFactorX = 0f);
		this.backButton._x = this.bkg._x;
		this.backButton.y = this.bkg.y + this.bkg.height + 100f;
		this.backButton.scaleY = (this.backButton.scaleX = 0.8f);
		this.backButton.x += 100f;
		this.backButton.y += 40f;
		HelicopterSelectionGroup helicopterSelectionGroup = FlxNew.Create<HelicopterSelectionGroup>();
		// Mirrors the back button's x around the screen centre: x = center - (back.x - center).
		helicopterSelectionGroup.Construct(FlxG.center - (this.backButton._x - FlxG.center), this.backButton._y);
		this.add(helicopterSelectionGroup);
		this.nextButton = FlxNew.Create<Button>();
		// Shares the back button's spot and is hidden unless the tutorial runs; each press calls
		// setNextTutorialText.
		this.nextButton.Construct(0f, 0f, Data.instance.SpriteButtonInventoryTutorial, new Action(this.setNextTutorialText), string.Empty);
		this.add(this.nextButton);
		this.nextButton.scrollFactorY = (this.nextButton.scrollFactorX = 0f);
		this.nextButton._x = this.bkg._x;
		this.nextButton.y = this.bkg.y + this.bkg.height + 100f;
		this.nextButton.exists = false;
		this.upgradeBackground = FlxNew.Create<FlxSprite>();
		this.upgradeBackground.Construct(0f, 0f);
		this.upgradeBackground.loadGraphic(Data.instance.SpriteUpgradeAwardBackground);
		this.upgradeBackground.scrollFactorY = (this.upgradeBackground.scrollFactorX = 0f);
		this.add(this.upgradeBackground);
		this.upgradeBackground.exists = false;
		// Zero vertical origin makes the scaling in update grow downward from the top.
		this.upgradeBackground.originY = 0f;
		this.awardSpriteLayer = FlxNew.Create<FlxGroup>();
		this.awardSpriteLayer.Construct(0);
		this.add(this.awardSpriteLayer);
		this.awardSprite = FlxNew.Create<FlxSprite>();
		this.awardSprite.Construct();
		this.awardSpriteLayer.add(this.awardSprite);
		this.wasTutorialActive = this.isTutorialActive;
		// Starting the tutorial shows its first, empty step and swaps the back button for the
		// tutorial button.
		if (this.isTutorialActive)
		{
			this.nextButton.exists = true;
			this.backButton.exists = false;
			this.setNextTutorialText();
		}
	}

	/// <summary>
	/// Sends the achievement only when the count equals exactly 15. Since Construct resets the
	/// count, a rebuild that passes 15 again sends it again.
	/// </summary>
	public void increaseUnlockedUpgradesCount()
	{
		UpgradesInventoryList.TOTAL_UPGRADES_UNLOCKED++;
		if (UpgradesInventoryList.TOTAL_UPGRADES_UNLOCKED == 15)
		{
			Achievements.SendAchievement(Achievements.ACHIEVEMENT_UPGRADES_15);
		}
	}

	/// <summary>
	/// Keyboard menu navigation across the three focus groups. It runs after checkIsOverlapped each
	/// update, so a mouse hover has already set the slot and group.
	/// </summary>
	private void updateKeysNavigation()
	{
		if (this.justOpenedFlag)
		{
			this.justOpenedFlag = false;
			return;
		}
		// With the cursor visible, the group follows whichever button the mouse has selected.
		if (PlayerCursor.instance.shown)
		{
			if (this.backButton.isSelected)
			{
				this.selectedGroupIndex = 2;
			}
			if (this.leftArrow.isSelected || this.rightArrow.isSelected)
			{
				this.selectedGroupIndex = 1;
			}
		}
		if (this.selectedGroupIndex == 0 && !PlayerCursor.instance.shown)
		{
			// From the last slot with a further tab to the right, right moves focus to the right
			// arrow. The later clamp holds the slot at 5: the increment makes it 6, then it is
			// clamped back. The arrow branch below is not reached until the next frame.
			if (this.selectedUpgradeIndex == UpgradesInventoryList.UPGRADES_PER_ROW_COUNT - 1 && this.selectedTabIndex < this.tabs.Count - 1 && Controls.MENU_MOVE_RIGHT)
			{
				this.selectedGroupIndex = 1;
				this.rightArrow.isChecked = true;
				this.leftArrow.isChecked = false;
			}
			if (this.selectedUpgradeIndex == 0 && this.selectedTabIndex > 0 && Controls.MENU_MOVE_LEFT)
			{
				this.selectedGroupIndex = 1;
				this.leftArrow.isChecked = true;
				this.rightArrow.isChecked = false;
			}
			if (Controls.MENU_MOVE_LEFT)
			{
				this.selectedUpgradeIndex--;
			}
			if (Controls.MENU_MOVE_RIGHT)
			{
				this.selectedUpgradeIndex++;
			}
			if (this.selectedUpgradeIndex < 0)
			{
				this.selectedUpgradeIndex = 0;
			}
			if (this.selectedUpgradeIndex > this.currentUpgrades.Count - 1)
			{
				this.selectedUpgradeIndex = this.currentUpgrades.Count - 1;
			}
			// The preview is refreshed only when the slot changes, or when the last index was
			// reset to -1.
			if (this.lastSelectedUpgradeIndex != this.selectedUpgradeIndex)
			{
				if (this.lastTargetButton != null)
				{
					this.lastTargetButton.isOverlapped = false;
				}
				this.setTargetButtonPreview(this.currentUpgrades[this.selectedUpgradeIndex]);
			}
			this.lastSelectedUpgradeIndex = this.selectedUpgradeIndex;
		}
		else if (this.selectedGroupIndex == 1 && !PlayerCursor.instance.shown)
		{
			if (this.lastTargetButton != null)
			{
				this.lastTargetButton.isOverlapped = false;
			}
			// The slot tells which arrow has focus: slot 5 means the right arrow, slot 0 the left.
			if (this.selectedUpgradeIndex == UpgradesInventoryList.UPGRADES_PER_ROW_COUNT - 1)
			{
				if (Controls.MENU_ENTER || Controls.MENU_MOVE_RIGHT)
				{
					// The arrow is inactive on the last tab. Activating it pages right and puts
					// focus on slot 0 of the new page.
					if (this.rightArrow.active)
					{
						this.rightArrow.activate();
						this.rightArrow.isChecked = false;
						this.selectedGroupIndex = 0;
						this.selectedUpgradeIndex = 0;
						this.lastSelectedUpgradeIndex = -1;
						this.setTargetButtonPreview(this.currentUpgrades[this.selectedUpgradeIndex]);
					}
				}
				// Moving back toward the row returns focus without paging.
				if (Controls.MENU_MOVE_LEFT)
				{
					this.rightArrow.isChecked = false;
					this.selectedGroupIndex = 0;
					this.setTargetButtonPreview(this.currentUpgrades[this.selectedUpgradeIndex]);
				}
			}
			else if (this.selectedUpgradeIndex == 0)
			{
				if (Controls.MENU_ENTER || Controls.MENU_MOVE_LEFT)
				{
					if (this.leftArrow.active)
					{
						this.leftArrow.activate();
						this.leftArrow.isChecked = false;
						this.selectedGroupIndex = 0;
						// After paging left, focus lands on the last slot of the new page.
						this.selectedUpgradeIndex = UpgradesInventoryList.UPGRADES_PER_ROW_COUNT - 1;
						this.lastSelectedUpgradeIndex = -1;
						this.setTargetButtonPreview(this.currentUpgrades[this.selectedUpgradeIndex]);
					}
				}
				if (Controls.MENU_MOVE_RIGHT)
				{
					this.leftArrow.isChecked = false;
					this.selectedGroupIndex = 0;
					this.setTargetButtonPreview(this.currentUpgrades[this.selectedUpgradeIndex]);
				}
			}
			if (PlayerCursor.instance.shown)
			{
				this.leftArrow.isChecked = (this.rightArrow.isChecked = false);
			}
		}
		// Up or down from the row or the arrows moves focus to the back button.
		if (this.selectedGroupIndex != 2 && (Controls.MENU_MOVE_DOWN || Controls.MENU_MOVE_UP))
		{
			this.selectedGroupIndex = 2;
		}
		// Acting needs group 2 on both this frame and the last, so the frame that enters group 2
		// does not also handle Enter or up/down. Example: pressing down in the row sets group 2
		// while the last group is still 0, so this branch waits for the next frame.
		if (this.selectedGroupIndex == 2 && this.lastSelectedGroupIndex == 2)
		{
			this.backButton.isChecked = true;
			if (Controls.MENU_ENTER)
			{
				this.backButton.activate();
				this.backButton.isChecked = false;
			}
			if (Controls.MENU_MOVE_UP || Controls.MENU_MOVE_DOWN)
			{
				// Resetting to -1 makes the row refresh its preview when focus returns.
				this.lastSelectedUpgradeIndex = -1;
				this.selectedGroupIndex = 0;
				this.backButton.isChecked = false;
			}
		}
		else
		{
			this.backButton.isChecked = false;
		}
		this.lastSelectedGroupIndex = this.selectedGroupIndex;
	}

	public void Show()
	{
		// Registers in the state's active exclusivity list; Hide removes it.
		FlxG.state.addToActiveExclusivityList(this);
		this.exists = true;
		FlxG.mouse.reset();
		this.shownTimer = 0f;
		this.isOpened = true;
		this.justOpenedFlag = true;
		// Focus starts on the back button.
		this.selectedGroupIndex = 2;
		UpgradesInventoryList.currentChopperUnlockIndex = this.saveData.read<int>(SaveData.CHOPPER_SKIN_UNLOCK_INDEX);
	}

	/// <summary>
	/// Advances the tutorial one step per call. Calls one to six show entries 0 to 5, and the
	/// seventh ends the tutorial and saves the completion flag. The tutorial button calls it, and
	/// so does Hide while the tutorial is active.
	/// </summary>
	private void setNextTutorialText()
	{
		// The first step plays no sound.
		if (this.currentTutorialIndex > 0)
		{
			SFX.DialogNext();
		}
		if (this.currentTutorialIndex < this.tutorialTexts.Count)
		{
			this.currentTutorialText = this.tutorialTexts[this.currentTutorialIndex];
			if (this.currentTutorialIndex > 0)
			{
				this.currentTutorialText = Const.TEXT_SPRITE_TIP + this.currentTutorialText;
				this.tipSprite.exists = true;
			}
			this.currentTutorialIndex++;
			this.tutorialText.text = this.currentTutorialText;
			this.tutorialText._x = this.bkg._x;
			this.backButton.exists = false;
			this.nextButton.exists = true;
			// After the second step, the tutorial button switches to the next-button graphic and
			// is re-centred.
			if (!this.changedTutorialButtonToNext && this.currentTutorialIndex == 2)
			{
				this.changedTutorialButtonToNext = true;
				this.nextButton.loadGraphic(Data.instance.SpriteButtonInventoryNext);
				this.nextButton._x = this.bkg._x;
				this.nextButton.y = this.bkg.y + this.bkg.height + 100f;
			}
		}
		else
		{
			this.currentTutorialText = string.Empty;
			this.isTutorialActive = false;
			this.tutorialText.text = string.Empty;
			this.backButton.exists = true;
			this.nextButton.exists = false;
			this.tipSprite.exists = false;
			this.saveData.save<int>(SaveData.TUTORIAL_INVENTORY, 1);
		}
	}

	/// <summary>
	/// While the tutorial runs, back acts as next. Otherwise the award callback runs and is cleared
	/// before the screen leaves the exclusivity list.
	/// </summary>
	public void Hide()
	{
		if (this.isTutorialActive)
		{
			this.setNextTutorialText();
			return;
		}
		if (this.onAnimationAwardFinished != null)
		{
			this.onAnimationAwardFinished();
		}
		this.onAnimationAwardFinished = null;
		FlxG.state.removeFromActiveExclusivityList(this);
		this.exists = false;
		this.lastTargetButton = null;
		this.awardSprite.exists = false;
		this.isOpened = false;
		FlxG.mouse.reset();
	}

	/// <summary>
	/// Bound to the left arrow; clamps at the first tab.
	/// </summary>
	private void scrollItemsLeft()
	{
		this.currentTabIndex--;
		if (this.currentTabIndex < 0)
		{
			this.currentTabIndex = 0;
		}
		this.setCurrentlyVisibleUpgradesList();
	}

	/// <summary>
	/// Bound to the right arrow; clamps at the last tab.
	/// </summary>
	private void scrollItemsRight()
	{
		this.currentTabIndex++;
		if (this.currentTabIndex > this.tabs.Count - 1)
		{
			this.currentTabIndex = this.tabs.Count - 1;
		}
		this.setCurrentlyVisibleUpgradesList();
	}

	/// <summary>
	/// Refreshes the arrows, the tab frames and the six visible slots for currentTabIndex. Both
	/// arrows are re-enabled first, then the one at a boundary is disabled and its colours set to
	/// 0. The copy needs upgrades to hold at least (currentTabIndex + 1) * 6 items.
	/// </summary>
	private void setCurrentlyVisibleUpgradesList()
	{
		this.leftArrow.active = (this.rightArrow.active = true);
		this.leftArrow.color = (this.rightArrow.color = 16777215);
		this.leftArrow.highlightSprite.color = 16776960;
		this.rightArrow.highlightSprite.color = 16776960;
		if (this.currentTabIndex == 0)
		{
			this.leftArrow.active = false;
			this.leftArrow.color = 0;
			this.leftArrow.highlightSprite.color = 0;
		}
		if (this.currentTabIndex == this.tabs.Count - 1)
		{
			this.rightArrow.active = false;
			this.rightArrow.color = 0;
			this.rightArrow.highlightSprite.color = 0;
		}
		for (int i = 0; i < this.tabs.Count; i++)
		{
			FlxSprite flxSprite = this.tabs[i];
			if (this.currentTabIndex == i)
			{
				flxSprite.animation.play(SELECTED, false, 0);
				this.selectedTabIndex = i;
			}
			else
			{
				flxSprite.animation.play(NOT_SELECTED, false, 0);
			}
		}
		for (int j = 0; j < UpgradesInventoryList.UPGRADES_PER_ROW_COUNT; j++)
		{
			// Example: tab 2, slot 3 reads upgrades[15].
			InventoryItem visibleUpgrade = this.upgrades[this.currentTabIndex * UpgradesInventoryList.UPGRADES_PER_ROW_COUNT + j];
			this.currentUpgrades[j] = visibleUpgrade;
		}
	}

	/// <summary>
	/// Highlights the item, shows its upper-case name under the background and puts the summary
	/// just below the name's rendered height.
	/// </summary>
	private void setTargetButtonPreview(InventoryItem targetButton)
	{
		this.lastTargetButton = targetButton;
		targetButton.isOverlapped = true;
		this.nameText.text = targetButton.upgradeName.ToUpper();
		this.descText.descriptionText.width = this.bkg.width;
		this.descText.setText(targetButton.summary);
		this.nameText._x = this.bkg._x;
		this.descText._x = this.bkg._x;
		this.nameText.y = this.bkg.y + this.bkg.height + 6f;
		this.descText.groupY = this.nameText.y + this.nameText.textHeight;
	}

	/// <summary>
	/// Runs only while the cursor is shown. Among the visible items whose background holds the
	/// mouse, it picks the nearest and makes its slot the keyboard selection too. With no hit, it
	/// clears the name and description and, if allowed, shows a back-button tip.
	/// </summary>
	protected void checkIsOverlapped()
	{
		if (!PlayerCursor.instance.shown)
		{
			return;
		}
		// The large start value lets the first overlapping item always win.
		float closestDistance = 1E+08f;
		float num2 = 10000f;
		InventoryItem inventoryItem = null;
		for (int i = 0; i < this.currentUpgrades.Count; i++)
		{
			InventoryItem slotItem = this.currentUpgrades[i];
			slotItem.isOverlapped = false;
			float cursorDistance = slotItem.bkg.distanceTo(FlxG.mouse.screenX, FlxG.mouse.screenY);
			if (cursorDistance < closestDistance && slotItem.bkg.overlapsPoint(FlxG.mouse.getScreenPosition(null, null), false, null, true))
			{
				closestDistance = cursorDistance;
				inventoryItem = slotItem;
				// Syncing both indexes keeps updateKeysNavigation from refreshing the preview
				// again.
				this.lastSelectedUpgradeIndex = (this.selectedUpgradeIndex = i);
				this.selectedGroupIndex = 0;
			}
			else
			{
				slotItem.isOverlapped = false;
			}
		}
		if (inventoryItem != null)
		{
			this.setTargetButtonPreview(inventoryItem);
			this.bottomText.text = string.Empty;
		}
		else
		{
			this.nameText.text = string.Empty;
			this.nameText.size = 30f;
			this.bottomText.text = string.Empty;
			if (this.isTutorialActive)
			{
				this.nameText.text = string.Empty;
			}
			else if (!this.wasTutorialActive)
			{
				if (this.backButton.isSelected)
				{
					// Hovering the back button shows the last tutorial line with the tip prefix in
					// the bottom text.
					this.bottomText.text = Const.TEXT_SPRITE_TIP + this.tutorialTexts[this.tutorialTexts.Count - 1];
					this.tipSprite.exists = true;
					this.nameText.text = string.Empty;
					this.descText.setText(string.Empty);
				}
				else
				{
					this.tipSprite.exists = false;
				}
			}
			else
			{
				this.nameText.text = string.Empty;
				this.bottomText.text = string.Empty;
			}
			this.descText.descriptionText.width = this.bkg.width;
			if (this.isTutorialActive)
			{
				this.descText.setText(string.Empty);
			}
			else
			{
				this.descText.setText(string.Empty);
			}
			this.descText.groupY = this.bkg.y + this.bkg.height + 6f;
			this.tabsGroup.exists = true;
			this.awardSprite.exists = false;
		}
	}

	/// <summary>
	/// Hides the controls, stores the callback and counts one unlock, then finds the first item
	/// flagged isJustUnlocked and clears its flag. It pages to that item's tab, unlocks it, calls
	/// Show and creates a fly-in sprite copying the given sprite's frame, scale and position.
	/// update then animates it into the slot.
	/// </summary>
	public void onNewUpgradeAward(FlxSprite unlockedUpgradeSprite, AWARD_TYPE awardType, Action onAnimationAwardFinished)
	{
		this.tutorialText.exists = false;
		this.isUpgradeAnimationPlaying = true;
		this.backButton.exists = false;
		this.nextButton.exists = false;
		this.onAnimationAwardFinished = onAnimationAwardFinished;
		this.newUpgradeUnlockingTime = 0f;
		this.increaseUnlockedUpgradesCount();
		// If no item is flagged as just unlocked, unlockedIndex ends at the last index and that
		// item is animated.
		int unlockedIndex = 0;
		for (int i = 0; i < this.upgrades.Count; i++)
		{
			InventoryItem inventoryItem = this.upgrades[i];
			unlockedIndex = i;
			if (inventoryItem.data.isJustUnlocked)
			{
				this.nextUpgrade = inventoryItem;
				unlockedIndex = i;
				inventoryItem.data.isJustUnlocked = false;
				break;
			}
		}
		// Example: unlocked index 8 pages to tab 1.
		this.currentTabIndex = unlockedIndex / UpgradesInventoryList.UPGRADES_PER_ROW_COUNT;
		this.setCurrentlyVisibleUpgradesList();
		this.nextUpgrade.unlock();
		this.nextUpgrade.blackenWhileUnlocking();
		this.Show();
		this.lastTargetButton = null;
		this.newUpgradeUnlockingSprite = FlxNew.Create<FlxSprite>();
		this.newUpgradeUnlockingSprite.Construct();
		this.newUpgradeUnlockingSprite.loadGraphic(unlockedUpgradeSprite.frame);
		this.newUpgradeUnlockingSprite.scrollFactorY = (this.newUpgradeUnlockingSprite.scrollFactorX = 0f);
		this.newUpgradeUnlockingSprite.scaleX = unlockedUpgradeSprite.scaleX;
		this.newUpgradeUnlockingSprite.scaleY = unlockedUpgradeSprite.scaleY;
		this.add(this.newUpgradeUnlockingSprite);
		this.newUpgradeUnlockingSpriteStartScale = new Point(this.newUpgradeUnlockingSprite.scaleX, this.newUpgradeUnlockingSprite.scaleY, 0f, 0);
		// The slot's sprite is forced to 0.42 scale, which then serves as the fly-in's target
		// scale.
		this.nextUpgrade.upgrade.scaleX = 0.42f;
		this.nextUpgrade.upgrade.scaleY = 0.42f;
		this.newUpgradeUnlockingSpriteTargetScale = new Point(this.nextUpgrade.upgrade.scaleX, this.nextUpgrade.upgrade.scaleY, 0f, 0);
		this.newUpgradeUnlockingSprite._x = unlockedUpgradeSprite._x;
		this.newUpgradeUnlockingSprite._y = unlockedUpgradeSprite._y;
		this.newUpgradeUnlockingSpriteStartPosition = new Point(this.newUpgradeUnlockingSprite._x, this.newUpgradeUnlockingSprite._y, 0f, 0);
	}

	protected void Close()
	{
	}

	public override void update()
	{
		base.update();
		// Frames the award sprite 9 px (scaled) larger on each side. Example: award 100 px wide at
		// scale 1 over a 59 px background gives scaleX = 118 / 59 = 2.
		if (this.awardSprite != null && this.awardSprite.exists)
		{
			this.upgradeBackground.exists = true;
			this.upgradeBackground._x = this.awardSprite._x;
			this.upgradeBackground._y = this.awardSprite._y - 9f * this.awardSprite.scaleY;
			this.upgradeBackground.scaleX = this.awardSprite.scaleX * (this.awardSprite.width + 18f) / this.upgradeBackground.width;
			this.upgradeBackground.scaleY = this.awardSprite.scaleY * (this.awardSprite.height + 18f) / this.upgradeBackground.height;
		}
		else
		{
			this.upgradeBackground.exists = false;
		}
		// Alpha rises by 4 per second to a 0.9 cap, reaching it in about 0.225 s from zero.
		if (this.blackOverlay.alpha < 0.9f)
		{
			this.blackOverlay.alpha += 4f * this.timeElapsed;
			if (this.blackOverlay.alpha >= 0.9f)
			{
				this.blackOverlay.alpha = 0.9f;
			}
		}
		if (this.newUpgradeUnlockingSprite != null)
		{
			// Position and scale are run through scaleclamp over 0..hideTime. The target position
			// is read from the slot every frame, so the sprite follows draw's layout.
			this.newUpgradeUnlockingTime += 8f * this.timeElapsed;
			float hideTime = 2f;
			this.newUpgradeUnlockingSprite._x = scaleclamp(this.newUpgradeUnlockingTime, 0f, hideTime, this.newUpgradeUnlockingSpriteStartPosition.x, this.nextUpgrade.upgrade._x);
			this.newUpgradeUnlockingSprite._y = scaleclamp(this.newUpgradeUnlockingTime, 0f, hideTime, this.newUpgradeUnlockingSpriteStartPosition.y, this.nextUpgrade.upgrade._y);
			this.newUpgradeUnlockingSprite.scaleX = scaleclamp(this.newUpgradeUnlockingTime, 0f, hideTime, this.newUpgradeUnlockingSpriteStartScale.x, this.newUpgradeUnlockingSpriteTargetScale.x);
			this.newUpgradeUnlockingSprite.scaleY = scaleclamp(this.newUpgradeUnlockingTime, 0f, hideTime, this.newUpgradeUnlockingSpriteStartScale.y, this.newUpgradeUnlockingSpriteTargetScale.y);
			// On finishing, the sprite is released, the item's callbacks run, and the back or
			// tutorial button returns depending on whether the tutorial is active.
			if (this.newUpgradeUnlockingTime > hideTime)
			{
				this.newUpgradeUnlockingSprite.exists = false;
				this.newUpgradeUnlockingSprite = null;
				SFX.NewUpgradeUnlockedTransitionToInventoryFinished();
				this.nextUpgrade.onUnlockingAnimationFinished();
				this.nextUpgrade.data.onCollected();
				this.isUpgradeAnimationPlaying = false;
				this.tutorialText.exists = true;
				if (!this.isTutorialActive)
				{
					this.backButton.exists = true;
				}
				else
				{
					this.nextButton.exists = true;
				}
			}
		}
		// The items are not in the group, so they are updated here.
		foreach (InventoryItem inventoryItem in this.currentUpgrades)
		{
			inventoryItem.update();
		}
		// Hover runs before keys, so a mouse selection is in place before navigation reads it.
		this.checkIsOverlapped();
		this.updateKeysNavigation();
		if (this.isOpened)
		{
			this.shownTimer += this.timeElapsed;
		}
	}

	/// <summary>
	/// Lays the six visible items evenly between the arrows using a whole-pixel gap, centring the
	/// leftover. Example: a 700 px row with six 100 px items gives 100/7 ≈ 14.29, floored to 14;
	/// leftover 700 - 600 - 98 = 2, so the first x is rowLeft + 1 + 14.
	/// </summary>
	public override void draw()
	{
		base.draw();
		int slotCount = UpgradesInventoryList.UPGRADES_PER_ROW_COUNT;
		float rowLeft = this.leftArrow.x + this.leftArrow.width;
		float rowWidth = this.rightArrow.x - rowLeft;
		float itemsWidth = 0f;
		foreach (InventoryItem inventoryItem in this.currentUpgrades)
		{
			itemsWidth += inventoryItem.bkg.width;
		}
		float exactGap = (rowWidth - itemsWidth) / (float)(slotCount + 1);
		float gap = UMath.floor(exactGap);
		float leftover = rowWidth - itemsWidth - gap * (float)(slotCount + 1);
		float itemX = rowLeft + leftover * 0.5f + gap;
		foreach (InventoryItem rowItem in this.currentUpgrades)
		{
			rowItem.x = itemX;
			itemX += rowItem.bkg.width + gap;
			rowItem.y = this.bkg._y;
			rowItem.draw();
		}
		// Drawn after the row so the fly-in appears over the items.
		if (this.newUpgradeUnlockingSprite != null && this.newUpgradeUnlockingSprite.exists)
		{
			this.newUpgradeUnlockingSprite.draw();
		}
		if (this.tutorialText != null && this.tutorialText.text != string.Empty)
		{
			// Sits 8 px left of the tutorial text when there is any, otherwise left of the bottom
			// text.
			this.tipSprite.x = this.tutorialText.renderedLeftX - this.tipSprite.width - 8f;
			this.tipSprite._y = this.tutorialText._y - 1f;
		}
		else
		{
			this.tipSprite.x = this.bottomText.renderedLeftX - this.tipSprite.width - 8f;
			this.tipSprite._y = this.bottomText._y;
		}
		if (this.bottomText.text == string.Empty && this.tutorialText.text == string.Empty)
		{
			this.tipSprite.exists = false;
		}
	}
}
