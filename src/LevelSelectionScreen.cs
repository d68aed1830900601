/*
 * Builds and runs the level-selection map: a horizontally scrolling row of world gate cards and
 * mission cards, laid out from an inspector-supplied list of button data, over four parallax
 * background strips, with per-world award progress panels, mission start buttons and overlays for
 * inventory, settings and narrative. create() loads collected totals from save data, builds the
 * cards left to right, grouping them per world, and restores the saved camera scroll, selection
 * and scrollbar fill. Each frame update() then drives award-unlock animations one at a time,
 * keyboard or gamepad navigation across three rows, drag and keyboard scrolling through
 * targetScrollX, and background placement and world tracking. Shared state runs through the static
 * instance and static totals, and awardUnlockingInProgress and the open overlays gate all input.
 * update() indexes lists that create() fills, so create() must run first.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Flixel;
using AdvancedInspector;
using Rewired;
using FButton = Flixel.Button;

public class LevelSelectionScreen : FlxState
{
    /// <summary>
    /// Source entries in map order; create() turns each enabled entry into a gate or mission card,
    /// then disables the entry and deactivates its GameObject.
    /// </summary>
    [Inspect(-20)]
    public List<LevelButtonData> buttonsList;

    /// <summary>
    /// Its children are HelicopterData components, read in child order by getNextUpgradeToUnlock
    /// and unlockAllUpgrades and passed to the inventory.
    /// </summary>
    [Inspect(-20)]
    public GameObject helicopterDataList;

    /// <summary>
    /// Every card built in create() in left-to-right order, gates included; keyboard navigation
    /// indexes this list with selectedMissionIndex.
    /// </summary>
    public List<LevelButtonGroup> buttonsGroupsList;

    /// <summary>
    /// Mission cards only, without gates, in map order; used for story icons, award-unlocked
    /// missions and getNextMissionToUnlock.
    /// </summary>
    List<LevelButtonGroupMission> missionsList;

    public LevelSelectionAnimationHandler animationsHandler;

    /// <summary>
    /// The possible totals are zeroed right before each world's updateTotalCollectedTexts call,
    /// both in create() and in update() whenever updateStatsText is set.
    /// </summary>
    public static int TOTAL_CROWNS_POSSIBLE;
    public static int TOTAL_TROPHIES_POSSIBLE;
    public static int TOTAL_STARS_POSSIBLE;
    public static int TOTAL_KEYS_POSSIBLE;

    /// <summary>
    /// Loaded from save data in create() after all eight totals have been zeroed.
    /// </summary>
    public static int TOTAL_CROWNS_COLLECTED;
    public static int TOTAL_TROPHIES_COLLECTED;
    public static int TOTAL_STARS_COLLECTED;
    public static int TOTAL_KEYS_COLLECTED;

    public int keysCollectedInLastPlay;
    public int trophiesCollectedInLastPlay;
    public int starsCollectedInLastPlay;
    public int crownsCollectedInLastPlay;

    public ScrollMapByDragging scrollComponent;

    /// <summary>
    /// Assigned at the start of create(); later steps of create() itself already reach the screen
    /// through it.
    /// </summary>
    public static LevelSelectionScreen instance;

    public FlxGroup keyLayer;

    /// <summary>
    /// Read once by create() to decide whether a random quote opens, then cleared, so it only
    /// affects the first map creation after it is set.
    /// </summary>
    public static bool startedMission;

    /// <summary>
    /// When set, create() opens the last MissionBriefing story and clears the flag.
    /// </summary>
    public static bool showEndingStory;

    public bool endingAnimationShowing = false;

    public List<LevelButtonGroupWorld> allWorlds;

    /// <summary>
    /// The money cheat in update() adds the same amount here that it adds to the saved money.
    /// </summary>
    public static int newMoney;

    private FlxGroup topInfoGroup;
    private BlockyText scoreText;
    public UpgradesInventoryList inventory;
    private BlockyText versionText;
    private FlxSprite mapBackground;
    public PlayerCursor playerCursor;
    private FlxSprite blurOverlay;
    private FButton upgradesButton;
    public NarrativeUI narrativeGroup;
    FlxSprite logo;
    /// <summary>
    /// Camera scroll of the previous frame, used to tilt the scrollbar handle; the local of the
    /// same name in create() shadows it, so it keeps -1 until the first update.
    /// </summary>
    float lastScrollX = -1;
    public bool isScrolling;
    /// <summary>
    /// Each count and its Last partner are read from separate save keys in create();
    /// increaseTotalStars increments only the Last partner of one type.
    /// </summary>
    public int totalTrophies;
    public int totalTrophiesLast;
    public int totalStarsCollected;
    public int totalStarsCollectedLast;
    public int totalCrownsCollected;
    public int totalCrownsCollectedLast;
    public int totalKeysCollected;
    public int totalKeysCollectedLast;
    private FlxGroup mapGroup;
    public AwardsProgressionsGroup awardsProgressionsGroup1;
    public AwardsProgressionsGroup awardsProgressionsGroup2;
    public AwardsProgressionsGroup awardsProgressionsGroup3;
    public AwardsProgressionsGroup awardsProgressionsGroup4;

    /// <summary>
    /// One panel per world, indexed by currentWorldIndex; update() lets only the panel of the
    /// current world exist.
    /// </summary>
    public List<AwardsProgressionsGroup> awardsProgressionsGroups;

    public FlxSprite leftCornerBKG;
    FButton mainMenuButton;

    public SettingsGroup settingsGroup;

    public UISlideBar scrollBar;

    FButton leftArrowScrollButton;
    FButton rightArrowScrollButton;

    public FlxSprite blackBKG;
    public FButton normalMissionModeButton;
    public FButton scoreMissionModeButton;
    public FButton scoreMissionModeButtonLocked;
    public FButton normalMissionModeButtonCenter;

    public FlxGroup backgrounds3DLayer;

    /// <summary>
    /// The four parallax strips in order; scrollBackgroundWithCardsInCurrentWorld repositions them
    /// every frame.
    /// </summary>
    List<FlxSprite> worldBackgrounds;

    /// <summary>
    /// One list per gate in map order, holding the gate card first and then its missions; cards
    /// that come before the first enabled gate go into a list that is never added here.
    /// </summary>
    public List<List<LevelButtonGroup>> worlds;

    /// <summary>
    /// Builds the whole map in a fixed order: totals, backgrounds, cards, start buttons, overlays,
    /// camera bounds, award panels, UI, then selection, scrollbar fill, pending awards and stories;
    /// the award panels need at least four gates in buttonsList.
    /// </summary>
    public override void create()
    {
        base.create();

        // Static flag, so resetting it here lets the new-world voice play once per creation of the
        // map.
        disableNewWorldVoice = false;

        Achievements.checkUnlocks();

        LevelButtonGroup.lastTargetButton = null;

		// All eight static totals start from zero before the collected ones are reloaded from save
		// data just below.
		TOTAL_CROWNS_COLLECTED          = TOTAL_STARS_COLLECTED
		  							    = TOTAL_TROPHIES_COLLECTED 
										= TOTAL_CROWNS_POSSIBLE 
										= TOTAL_STARS_POSSIBLE 
										= TOTAL_TROPHIES_POSSIBLE 
										= TOTAL_KEYS_COLLECTED 
										= TOTAL_KEYS_POSSIBLE 
										= 0;

        instance = this;
        // The handler lives as a component on a new GameObject; update() still calls its update()
        // by hand each frame.
        animationsHandler = new GameObject().AddComponent<LevelSelectionAnimationHandler>();

        totalKeysCollected = saveData.read<int>(SaveData.TOTAL_KEYS);
		TOTAL_KEYS_COLLECTED = saveData.read<int>(SaveData.TOTAL_KEYS);
        totalKeysCollectedLast = saveData.read<int>(SaveData.TOTAL_KEYS_LAST);

        totalTrophies = saveData.read<int>(SaveData.TOTAL_TROPHIES);
		TOTAL_TROPHIES_COLLECTED = saveData.read<int>(SaveData.TOTAL_TROPHIES);
        totalTrophiesLast = saveData.read<int>(SaveData.TOTAL_TROPHIES_LAST);

        totalCrownsCollected = saveData.read<int>(SaveData.TOTAL_CROWNS);
		TOTAL_CROWNS_COLLECTED = saveData.read<int>(SaveData.TOTAL_CROWNS);
        totalCrownsCollectedLast = saveData.read<int>(SaveData.TOTAL_CROWNS_LAST);

        totalStarsCollected = saveData.read<int>(SaveData.TOTAL_STARS);
		TOTAL_STARS_COLLECTED = saveData.read<int>(SaveData.TOTAL_STARS);
        totalStarsCollectedLast = saveData.read<int>(SaveData.TOTAL_STARS_LAST);

        worldBackgrounds = new List<FlxSprite>();
        // Four strips are laid side by side: horizontal scale 2, and tempX grows by each scaled
        // width, so with 1000-pixel-wide sprites they start at upscaledX-600, +1400, +3400 and
        // +5400.
        var sprites = new List<Sprite>() { Data.instance.SpriteWorldsBackgroundPart1, Data.instance.SpriteWorldsBackgroundPart2, Data.instance.SpriteWorldsBackgroundPart3, Data.instance.SpriteWorldsBackgroundPart4 };
        float tempX = 0;
        for (int a = 0; a < sprites.Count; a++)
        {
            FlxSprite background = FlxNew.Create<FlxSprite>().Construct(0, 0).loadGraphic(sprites[a]);
            background.originX = background.originY = 0;
            background.scaleX = background.scaleY = 2;
            background.x = FlxG.camera.realCamera.upscaledX - 600 + tempX;
            // This scroll factor is replaced with 0 every frame by
            // scrollBackgroundWithCardsInCurrentWorld, which sets the strips' x directly.
            background.scrollFactorX = background.scrollFactorY = 0.402f;
            // Replaces the vertical scale of 2 set above with the screen height divided by the
            // sprite height, so every strip fills the screen vertically.
            background.scaleY = FlxG.height / background.height;

            add(background);
            worldBackgrounds.Add(background);
            tempX += background.width * background.scaleX;
        }

        var linesSprite = FlxNew.Create<FlxSprite>().Construct(0, 0).loadGraphic(Data.instance.SpriteWorldsBackgroundLines);
        add(linesSprite);
        linesSprite._x = FlxG.center;
        linesSprite.scrollFactorX = linesSprite.scrollFactorY = 0;

        // Full-screen black veil at 0.8 alpha; update() subtracts timeElapsed from its alpha each
        // frame, so it reaches zero after about 0.8 seconds.
        blackBKG = FlxNew.Create<FlxSprite>().Construct(0, 0).loadGraphic(Data.instance.SpriteDotBlack);
        blackBKG.alpha = 0.8f;
        blackBKG.scaleX = FlxG.camera.realCamera.upscaledWidth;
        blackBKG.scaleY = FlxG.height;
        blackBKG.originX = blackBKG.originY = 0;
        blackBKG.x = FlxG.camera.realCamera.upscaledX;
        blackBKG.scrollFactorX = blackBKG.scrollFactorY = 0;

        FlxGroup backgroundGroup = FlxNew.Create<FlxGroup>();
        backgroundGroup.Construct();

        playIcon = FlxNew.Create<MissionPlayIcon>();
        playIcon.Construct();
        add(playIcon);
        playIcon.exists = false;

        backgrounds3DLayer = FlxNew.Create<FlxGroup>();
        backgrounds3DLayer.Construct();
        add(backgrounds3DLayer);

        buttonsGroupsList = new List<LevelButtonGroup>();
        // X of the first card and the left camera bound set later in create().
        float spaceBetweenButtons = FlxG.camera.realCamera.upscaledX + 51;
        float tempOffsetX = spaceBetweenButtons;

        List<LevelButtonGroupMission> buttonsListOfOneWorld = new List<LevelButtonGroupMission>();

        int tempIndexWorld = 1;
        allWorlds = new List<LevelButtonGroupWorld>();
        // Despite the name this local holds tempCount + 1, an entry position, not a world index;
        // it becomes targetLastMissionUnlockedIndex for the scrollbar fill. It shadows the field
        // of the same name.
        var lastUnlockedWorldIndex = 0; // start with 0 here

        FlxGroup overlapGroup = FlxNew.Create<FlxGroup>();
        overlapGroup.Construct();
        add(overlapGroup);

        LevelButtonGroupWorld lastGateGroup = null;

        List<LevelButtonGroup> buttonsOFOneWorld = new List<LevelButtonGroup>();

        int missionIndex = 0;

        worlds = new List<List<LevelButtonGroup>>();

        missionsList = new List<LevelButtonGroupMission>();

        // Incremented before the enabled check, so disabled entries still count toward the
        // positions stored in lastUnlockedWorldIndex.
        int tempCount = 0;
        foreach (var button in buttonsList)
        {
            tempCount++;
            
            if (!button.enabled) continue;

            // A gate closes the previous world by handing its missions to setLists, then starts
            // new lists; the new world list is added to worlds at once, so worlds[i] matches
            // allWorlds[i].
            if (button.levelData.buttonType == BUTTON_TYPE.Gate)
            {
                if (lastGateGroup != null)
                {
                    lastGateGroup.setLists(buttonsListOfOneWorld);
                    lastGateGroup = null;
                }

                buttonsOFOneWorld = new List<LevelButtonGroup>();
                worlds.Add(buttonsOFOneWorld);

                buttonsListOfOneWorld = new List<LevelButtonGroupMission>();

                LevelButtonGroupWorld newButton = FlxNew.Create<LevelButtonGroupWorld>();
                // Gates are labelled from "1"; the counter moves on right after, which
                // currentWorldIndex later undoes with worldIndexInt - 1.
                newButton.Construct(tempOffsetX, button, tempIndexWorld.ToString(), TXT.Get(button.levelData.levelNameKey));
                allWorlds.Add(newButton);

                tempIndexWorld++;
                lastGateGroup = newButton;
                button.visualGroup = newButton;
                newButton.parentWorld = newButton;

                overlapGroup.add(newButton);

                buttonsGroupsList.Add(newButton);
                // Each card starts 44 pixels after the previous card's right edge; a 200-wide gate
                // at x 51 moves the next card to 295.
                tempOffsetX += newButton.width + 44;
                button.enabled = false;
                button.gameObject.SetActive(false);

                buttonsOFOneWorld.Add(newButton);

                // An unlocked gate marks the position just past itself as reached, so the
                // scrollbar fill can reach the new world.
                if (button.unlockChecker.isUnlocked)
                {
                    lastUnlockedWorldIndex = tempCount + 1;
                }
            }
            else
            {
                var newMission = FlxNew.Create<LevelButtonGroupMission>();
                newMission.Construct(tempOffsetX, button);
                overlapGroup.add(newMission);

                buttonsGroupsList.Add(newMission);
                buttonsListOfOneWorld.Add(newMission);
                
                buttonsOFOneWorld.Add(newMission);

                // Null for missions that come before any gate.
                newMission.parentWorld = lastGateGroup;

                if (newMission.data.hasStory)
                {
                    // missionIndex counts story entries only, so it is also the
                    // MissionBriefing.group index and the suffix of the STORY_READ save key.
                    newMission.storyIndex = missionIndex;
                }

                tempOffsetX += newMission.screenshot.width + 44;
                // The counter already points past the last gate, so the value 2 or 3 means the
                // missions of the worlds labelled "1" and "2".
                if (tempIndexWorld == 2 || tempIndexWorld == 3)
                {
                    newMission.screenshotOffset = 10;
                    newMission.y = newMission.y;
                }
                button.enabled = false;
                button.gameObject.SetActive(false);

                button.visualGroup = newMission;
                missionsList.Add(newMission);
             
            }

            if (button.levelData.hasStory)
            {
                // Needs an unlocked, unfinished story mission inside an unlocked world whose
                // STORY_READ entry is still 0; later matches overwrite storyIndex, so the last one
                // in the list wins.
                if (button.unlockChecker.isUnlocked && !button.unlockChecker.isFinished && lastGateGroup.unlockChecker.isUnlocked)
                {
                    if (saveData.read<int>(SaveData.STORY_READ + missionIndex) == 0)
                    {
                        // only do this in the last unlocked world
                        startStory = true;
                        storyIndex = missionIndex;
                    }
                }

                // Advances for every story entry, read or not, so story indices stay aligned with
                // the save keys.
                missionIndex++;
            }
            
            // Any finished and unlocked entry pushes the reached position past itself; since the
            // loop runs in order, the last such entry or unlocked gate sets the final value.
            if (button.unlockChecker.isFinished && button.unlockChecker.isUnlocked)
            {
                lastUnlockedWorldIndex = tempCount + 1;
            }
        }

        // Story icons are added after all cards, so the overlap group draws them above every card.
        foreach (var buttonGroup in missionsList)
        {
            if (buttonGroup.storyIcon != null)
            {
                overlapGroup.add(buttonGroup.storyIcon);
            }
        }

        // The last world has no following gate to close it, so its mission list is handed over
        // here.
        if (lastGateGroup != null)
        {
            lastGateGroup.setLists(buttonsListOfOneWorld);
        }

        foreach (var item in buttonsGroupsList)
        {
            item.startAnimations();
        }

        keyLayer = FlxNew.Create<FlxGroup>();
        keyLayer.Construct();
        add(keyLayer);

        int freePlayButtonEmbossFilter = -10;

        normalMissionModeButton = FlxNew.Create<FButton>();
        normalMissionModeButton.Construct(0, 0, Data.instance.SpriteButtonLeft);
        add(normalMissionModeButton);
        normalMissionModeButton.exists = false;
        // English gets a fixed two-line label; other languages read the label from TXT.
        if (TXT.currentLanguageTextsList == TXT.englishLanguageTextsList)
        {
            normalMissionModeButton.addDescriptionText("MISSION\nMODE", 32, 0x010101, Data.FontBombard, freePlayButtonEmbossFilter);
        }
        else
        {
            normalMissionModeButton.addDescriptionText(TXT.Get(TXT.BUTTON_NAME_MAIN_MISSION), 32, 0x010101, Data.FontBombard, freePlayButtonEmbossFilter);
        }
        normalMissionModeButton.descriptionText.adjustSizeToFrame = true;
        normalMissionModeButton.overlapZoneAddY = 220;
        normalMissionModeButton.overlapZoneOffsetY = -110;

        normalMissionModeButtonCenter = FlxNew.Create<FButton>();
        normalMissionModeButtonCenter.Construct(0, 0, Data.instance.SpriteButtonMiddle);
        add(normalMissionModeButtonCenter);
        normalMissionModeButtonCenter.exists = false;
        if (TXT.currentLanguageTextsList == TXT.englishLanguageTextsList)
        {
            normalMissionModeButtonCenter.addDescriptionText("MISSION\nMODE", 32, 0x010101, Data.FontBombard, freePlayButtonEmbossFilter);
        }
        else
        {
            normalMissionModeButtonCenter.addDescriptionText(TXT.Get(TXT.BUTTON_NAME_MAIN_MISSION), 32, 0x010101, Data.FontBombard, freePlayButtonEmbossFilter);
        }
        normalMissionModeButtonCenter.descriptionText.adjustSizeToFrame = true;
        normalMissionModeButtonCenter.overlapZoneAddY = 220;
        normalMissionModeButtonCenter.overlapZoneOffsetY = -110;

        scoreMissionModeButton = FlxNew.Create<FButton>();
        scoreMissionModeButton.Construct(0, 0, Data.instance.SpriteButtonRight);
        add(scoreMissionModeButton);
        scoreMissionModeButton.exists = false;
        if (TXT.currentLanguageTextsList == TXT.englishLanguageTextsList)
        {
            scoreMissionModeButton.addDescriptionText("SCORE\nMODE", 32, 0x010101, Data.FontBombard, freePlayButtonEmbossFilter);
        }
        else
        {
            scoreMissionModeButton.addDescriptionText(TXT.Get(TXT.BUTTON_NAME_SCORE_MODE), 32, 0x010101, Data.FontBombard, freePlayButtonEmbossFilter);
        }
        scoreMissionModeButton.descriptionText.adjustSizeToFrame = true;
        scoreMissionModeButton.overlapZoneAddY = 220;
        scoreMissionModeButton.overlapZoneOffsetY = -110;

        // Non-English labels are reduced by 4 on the left mission button and by 6 on the score
        // button; the centre button keeps its size.
        if (TXT.currentLanguageTextsList != TXT.englishLanguageTextsList)
        {
            normalMissionModeButton.descriptionText.fontSizeAdd = -4;
            normalMissionModeButton.descriptionText.size = normalMissionModeButton.descriptionText.size;

            scoreMissionModeButton.descriptionText.fontSizeAdd = -6;
            scoreMissionModeButton.descriptionText.size = scoreMissionModeButton.descriptionText.size;
        }

        // The locked variant has no label and stays inactive when shown, see
        // showMissionStartButtons.
        scoreMissionModeButtonLocked = FlxNew.Create<FButton>();
        scoreMissionModeButtonLocked.Construct(0, 0, Data.instance.SpriteButtonRightLocked);
        add(scoreMissionModeButtonLocked);
        scoreMissionModeButtonLocked.exists = false;
        scoreMissionModeButtonLocked.overlapZoneAddY = 220;
        scoreMissionModeButtonLocked.overlapZoneOffsetY = -110;

        // Clears Level's static background sprites.
        Level.backgroundGroundSprite = null;
        Level.backgroundWaterSprite = null;
        Level.backgroundWavesSprite = null;
        setMenuMusic();

        blurOverlay = FlxNew.Create<FlxSprite>().Construct(0, 0).loadGraphic(Data.instance.SpriteDotBlack);
        blurOverlay.alpha = 0;
        blurOverlay.originX = blurOverlay.originY = 0;
        blurOverlay.scaleX = FlxG.camera.realCamera.upscaledWidth;
        blurOverlay.scaleY = FlxG.height;
        blurOverlay.x = FlxG.camera.realCamera.upscaledX;
        blurOverlay.scrollFactorX = blurOverlay.scrollFactorY = 0;
        add(blurOverlay);

        mapBackground = FlxNew.Create<FlxSprite>().Construct(0, 0).loadGraphic(Data.instance.SpriteNewMapFrame);
        add(mapBackground);
        mapBackground.scrollFactorX = mapBackground.scrollFactorY = 0;
        add(backgroundGroup);

        mainMenuButton = FlxNew.Create<FButton>();
        mainMenuButton.Construct(0, 0, Data.instance.SpriteMapUIOptionsButton, new System.Action(openMainMenu));
        add(mainMenuButton);
       
		upgradesButton = FlxNew.Create<FButton>();
		upgradesButton.Construct(0, 0, Data.instance.SpriteMapUIUpgradesButton, new System.Action(showInventory));
        add(upgradesButton);

        float startTransitionTime = 1;
        float startOpacity = 0;
        if (Const.DISABLE_ALL_WORLDS_EXCEPT_FIRST)
        {
            startTransitionTime = 0.25f;
        }
        else if (Const.DISABLE_ALL_WORLDS_EXPCET_LAST)
        {
            startOpacity = 0.55f;
        }

        // First bounds: from the first card's x over the laid-out width minus one screen and 80;
        // with start 51, end 5051 and width 1280 the span is 3640.
        // scrollBackgroundWithCardsInCurrentWorld replaces them every frame.
        FlxG.camera.setBounds(spaceBetweenButtons, 0, tempOffsetX - spaceBetweenButtons - FlxG.width - 80, FlxG.height);

        // Restores the saved scroll; targetScrollX clamps it to the bounds just set, while the
        // camera gets the raw value until update copies the target over.
        var lastScrollX = saveData.read<float>(SaveData.CAMERA_SCROLL_MAP);
        FlxG.camera.scrollX = lastScrollX;
        targetScrollX = lastScrollX;

        mapBackground._y = FlxG.center;
        mapBackground._x = FlxG.center;

        // The drag component sits on the frame sprite's GameObject; update() reads its state and
        // lastVelocity to move targetScrollX.
        scrollComponent = mapBackground.gameObject.AddComponent<ScrollMapByDragging>();
        scrollComponent._target = mapBackground;

        mapGroup = FlxNew.Create<FlxGroup>();
        mapGroup.Construct();
        add(mapGroup);

        topInfoGroup = FlxNew.Create<FlxGroup>();
        topInfoGroup.Construct();
        mapGroup.add(topInfoGroup);
        
        scoreText = FlxNew.CreateText<BlockyText>();
        scoreText.Construct(0.75f * (FlxG.width - FlxG.realWidth), 4, FlxG.realWidth, "", 40, "right", 0xffbb00, Data.FontBombard);
        scoreText.scrollFactorX = scoreText.scrollFactorY = 0;
        scoreText.addFilter(0, 90, 0x000000, 1, 0, 0, 1, 0.149f);
        scoreText.setBorderStyle(FlxText.OUTLINE, 0x000000, 1.3f, 1);

        versionText = FlxNew.CreateText<BlockyText>();
        versionText.Construct(0, FlxG.height - 24, FlxG.width, "", 20, "center", 0xffbb00, Data.FontBombard);
        versionText.scrollFactorX = scoreText.scrollFactorY = 0;
        versionText.addFilter(0, 90, 0x000000, 1, 0, 0, 1, 0.149f);
        versionText.setBorderStyle(FlxText.OUTLINE, 0x000000, 1.3f, 1);
        versionText.text = "VERSION 0.815 SENT TO JANE DOE :)";
        
        // A 1-pixel-wide strip with origin 0 grows rightward from the left screen edge as scaleX
        // rises.
        leftCornerBKG = FlxNew.Create<FlxSprite>().Construct(0, 0).makeGraphic(1, 34, 0xff261304);
        leftCornerBKG.originX = 0;
        leftCornerBKG.x = FlxG.camera.realCamera.upscaledX;
        leftCornerBKG.scrollFactorX = leftCornerBKG.scrollFactorY = 0;

        // Origin 1 on a 1-pixel strip makes it grow leftward from the right edge; its scaleX is
        // set below to cover both corner buttons plus 5.
        var rightCornerBKG = FlxNew.Create<FlxSprite>().Construct(0, 0).makeGraphic(1, 29, 0xff261304);
        rightCornerBKG.originX = 1;
        rightCornerBKG.x = FlxG.camera.realCamera.upscaledX + FlxG.camera.realCamera.upscaledWidth - rightCornerBKG.width;
        rightCornerBKG.scrollFactorX = rightCornerBKG.scrollFactorY = 0;

        lockExplosionEffect = FlxNew.Create<LockExplosionEffect>();
        lockExplosionEffect.Construct();
        awardShiningEffect = FlxNew.Create<AwardShiningEffect>();
        awardShiningEffect.Construct();
		keySpawnedEffect = FlxNew.Create<KeySpawnedEffect>();
		keySpawnedEffect.Construct();

        // Zeroed again so each world's updateTotalCollectedTexts starts from zero; updateStatsText
        // at the end of create() repeats this on the first update.
        TOTAL_TROPHIES_POSSIBLE = TOTAL_KEYS_POSSIBLE
								= TOTAL_CROWNS_POSSIBLE
								= TOTAL_STARS_POSSIBLE 
								= 0;

        for (int a = 0; a < allWorlds.Count; a++)
        {
            allWorlds[a].updateTotalCollectedTexts();
        }

        // One award panel per world, built from allWorlds[0] to allWorlds[3]; fewer than four
        // gates makes these lookups throw.
        awardsProgressionsGroup1 = FlxNew.Create<AwardsProgressionsGroup>();
        awardsProgressionsGroup1.Construct(allWorlds[0], 0);
        add(awardsProgressionsGroup1);

        awardsProgressionsGroup2 = FlxNew.Create<AwardsProgressionsGroup>();
        awardsProgressionsGroup2.Construct(allWorlds[1], 1);
        add(awardsProgressionsGroup2);

        awardsProgressionsGroup3 = FlxNew.Create<AwardsProgressionsGroup>();
        awardsProgressionsGroup3.Construct(allWorlds[2], 2);
        add(awardsProgressionsGroup3);

        awardsProgressionsGroup4 = FlxNew.Create<AwardsProgressionsGroup>();
        awardsProgressionsGroup4.Construct(allWorlds[3], 3);
        add(awardsProgressionsGroup4);

        awardsProgressionsGroups = new List<AwardsProgressionsGroup>() { awardsProgressionsGroup1 , awardsProgressionsGroup2, awardsProgressionsGroup3, awardsProgressionsGroup4};

        mainMenuButton.scrollFactorX = mainMenuButton.scrollFactorY = 0;

        // Placed in the bottom-right corner, one button width in from the right screen edge.
        mainMenuButton.x = FlxG.camera.realCamera.upscaledX + FlxG.camera.realCamera.upscaledWidth - upgradesButton.width;
        mainMenuButton.y = FlxG.height - mainMenuButton.height;

        upgradesButton.scrollFactorX = mainMenuButton.scrollFactorY = 0;
        upgradesButton.x = FlxG.camera.realCamera.upscaledX;
        upgradesButton.y = mainMenuButton.y;

        upgradesButton.overlapZoneAddY = 40;
        mainMenuButton.overlapZoneAddY = 40;

        rightCornerBKG.scaleX = mainMenuButton.width + upgradesButton.width + 5;

        scrollBar = FlxNew.Create<UISlideBar>();
        // Dragging the helicopter handle calls scrollmapByTopScrollbar with the bar's percentage.
        scrollBar.Construct(0, 0, Data.instance.SpriteScrollbar, Data.instance.SpriteScrollbar, Data.instance.SpriteScrollbarHelicopterHandle, 0, true, "", new Action<float>(scrollmapByTopScrollbar), 0, Data.instance.SpriteFilledScrollBar, Data.instance.SpriteFillingScrollBar);
        topInfoGroup.add(scrollBar);
        scrollBar.x = FlxG.center - scrollBar.width * 0.5f;
        // Sits 19 pixels above the bottom of the screen, centred horizontally.
        scrollBar.y = FlxG.height - scrollBar.height - 16 - 3;
        scrollBar.hideBar();
        scrollBar.hideInfo();
        scrollBar.overlapZoneAddY = scrollBar.overlapZoneAddX = 20;

        scrollBar.handleOffsetX = 10;

        awardUnlockingLayer = FlxNew.Create<FlxGroup>();
        awardUnlockingLayer.Construct();
        add(awardUnlockingLayer);

        inventory = FlxNew.Create<UpgradesInventoryList>();
        // The inventory is not added to the state, so draw() draws it by hand while it exists.
        inventory.Construct(helicopterDataList);

        inventory.exists = false;

        settingsGroup = FlxNew.Create<SettingsGroup>();
        settingsGroup.Construct(false);
        add(settingsGroup);
        settingsGroup.exists = false;

        playerCursor = FlxNew.Create<PlayerCursor>();
        playerCursor.Construct(false);
        playerCursor.isMap = true;

        add(playerCursor);

        TrophyFlyingEffect.CreateGroup();
        add(TrophyFlyingEffect.group);

        StarFlyingEffect.CreateGroup();
        add(StarFlyingEffect.group);

        CrownFlyingEffect.CreateGroup();
        add(CrownFlyingEffect.group);

        // Resynchronised with the camera so the first update starts from where the camera is.
        targetScrollX = FlxG.camera.scrollX;

        updateScrollBarWhenScrollChanged();

        // After a reset the logo is shown in the bottom-right corner scaled to 340 pixels wide;
        // update() hides it on the first key or mouse move after 0.1 seconds.
        if (wasGameReseted)
        {
            string text = "PRESS ANY BUTTON TO PLAY";

            logo = FlxNew.Create<FlxSprite>().Construct(0, 0).loadGraphic(Data.instance.SpriteLogo);
            add(logo);
            logo.originX = logo.width;
            logo.originY = logo.height;
            logo.scaleX = 340 / logo.width;
            logo.scaleY = logo.scaleX;
            logo.scrollFactorX = logo.scrollFactorY = 0;
            logo.x = FlxG.camera.realCamera.upscaledX + FlxG.camera.realCamera.upscaledWidth - logo.width - 20;
            logo.y = FlxG.height - logo.height - 20;
        }
        scrollComponent.lastVelocity = 0;

        narrativeGroup = FlxNew.Create<NarrativeUI>();
        narrativeGroup.Construct();
        add(narrativeGroup);
        narrativeGroup.exists = false;
        // With the constant set, startQuote is only flagged. Otherwise a random quote opens only
        // when no map animation is queued and a mission was just started, which then clears the
        // flag.
        if (Const.START_QUOTE_STORY_AT_START_OF_MISSION)
        {
            startQuote = true;
        }
        else
        {
            if (LevelSelectionScreen.instance.animationsHandler.animationsCount() == 0)
            {
                startQuote = true;
            }

            if (startQuote && startedMission)
            {
                openQuote(EndScreen.quotesAndHints.getRndElement(true), null);
                startQuote = false;
            }
        }
        startedMission = false;

        // Missions unlocked by an award are stored under their dataName and replayed here for
        // cards that are otherwise still locked.
        for (int a = 0; a < missionsList.Count; a++)
        {
            if (!missionsList[a].isUnlocked && saveData.read<int>(SaveData.UNLOCKED_MISSION_BY_AWARD + missionsList[a].data.dataName) == 1)
            {
                missionsList[a].unlockMissionByAward();
            }
        }

        // Restores the saved selection and highlights it without moving the camera.
        selectedMissionIndex = lastSelectedMissionIndex = saveData.read<int>(SaveData.LAST_SELECTED_MISSION_INDEX);
        setSelectedMission(false);

        // The static value survives between map visits; a stored position past the current one, as
        // after a reset, is dropped so the fill does not start past its target.
        if (previousLastMissionUnlockedIndex > lastUnlockedWorldIndex)
        {
            previousLastMissionUnlockedIndex = -1;
        }

        // The fill starts at the previous visit's position and update() moves it toward the target
        // at 1 per second; from 6 to 8 it takes about two seconds. The static is then set to the
        // target for the next visit.
        targetLastMissionUnlockedIndex = lastUnlockedWorldIndex;
        if (previousLastMissionUnlockedIndex != -1)
        {
            currentlastMissionUnlockedIndex = previousLastMissionUnlockedIndex;
        }
        else
        {
            currentlastMissionUnlockedIndex = targetLastMissionUnlockedIndex;
        }
        fillScrollbar(currentlastMissionUnlockedIndex);

        previousLastMissionUnlockedIndex = targetLastMissionUnlockedIndex;
        // Awards queued while away from the map start their unlock animation at once.
        if (AwardsData.awardsUnlockedQueue.Count > 0)
        {
            LevelSelectionScreen.instance.checkIsThereNewAward();
        }

        if (showEndingStory)
        {
            openStory(MissionBriefing.group.Count - 1, onEndingStoryFinished, false);
            showEndingStory = false;
        }

        updateStatsText = true;
    }

    void onEndingStoryFinished()
    {

    }

    /// <summary>
    /// Maps an entry position onto the bar, one quarter per world: it finds the last unlocked
    /// world, subtracts the card counts of earlier worlds and adds that world's share. With world
    /// counts 10 and 12, world index 1 unlocked and index 15: 14-10=4, fill 0.25-0.016+0.25*4/12,
    /// about 0.317.
    /// </summary>
    void fillScrollbar(float index)
    {
        index--;
        var lastWorld = allWorlds[0];
        for (int i = 0; i < allWorlds.Count; i++)
        {
            var world = allWorlds[i];
            // Also writes the field lastUnlockedWorldIndex, which the scrollbar percentage
            // mappings rely on.
            if (world.unlockChecker.isUnlocked)
            {
                lastWorld = world;
                lastUnlockedWorldIndex = i;
            }
        }

        float mp = worlds[lastUnlockedWorldIndex].Count;

        int so = 0;
        for (int a = 0; a < lastUnlockedWorldIndex; a++)
        {
            so += worlds[a].Count;
        }
        index -= so;

        float fill = lastUnlockedWorldIndex * 0.25f;
        if (lastUnlockedWorldIndex > 0) fill -= 0.016f;
        scrollBar.setFillAmount((fill + (0.25f * (index / (mp)))));
    }

    /// <summary>
    /// Starts at most one unlock: it returns false while one is running, otherwise it starts the
    /// first queued award whose isUnlocked is false and returns true; entries already unlocked are
    /// passed over, not removed.
    /// </summary>
    public bool checkIsThereNewAward()
    {
        if (awardUnlockingInProgress)
        {
            return false;
        }

        for (int a = 0; a < AwardsData.awardsUnlockedQueue.Count; a++)
        {
            var award = AwardsData.awardsUnlockedQueue[a];
            if (!award.isUnlocked)
            {
                log("unlooocking", award.saveName);
                startAwardUnlockingProcess(award);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The flying award starts from the matching progress bar of the current world's panel; any
    /// other progress type starts at (0,0). Setting the flag blocks input until the finish callback
    /// runs.
    /// </summary>
    void startAwardUnlockingProcess(Award award)
    {
        awardUnlockingInProgress = true;
        float xx = 0;
        float yy = 0;
        if (award.progressType == PROGRESS_TYPE.KEY)
        {
            xx = GetAwardsProgressionGroup().keyBar.background._x;
            yy = GetAwardsProgressionGroup().keyBar.background._y;
        }
        else if (award.progressType == PROGRESS_TYPE.TROPHY)
        {
            xx = GetAwardsProgressionGroup().trophyBar.background._x;
            yy = GetAwardsProgressionGroup().trophyBar.background._y;
        }
        else if (award.progressType == PROGRESS_TYPE.STAR)
        {
            xx = GetAwardsProgressionGroup().starBar.background._x;
            yy = GetAwardsProgressionGroup().starBar.background._y;
        }
        else if (award.progressType == PROGRESS_TYPE.CROWN)
        {
            xx = GetAwardsProgressionGroup().crownBar.background._x;
            yy = GetAwardsProgressionGroup().crownBar.background._y;
        }
        var task = new LevelButtonAnimationGotAward(award, onAwardUnlockingProcessFinished, awardUnlockingLayer, xx, yy);
        LevelSelectionScreen.instance.addAnimation(task);
    }

    /// <summary>
    /// Clears the flag and the award layer, refreshes the current panel, then chains to the next
    /// queued award, so the queue is worked through one award at a time.
    /// </summary>
    void onAwardUnlockingProcessFinished()
    {
        awardUnlockingInProgress = false;

        awardUnlockingLayer.killAllMembers();
        awardUnlockingLayer.clear();

        GetAwardsProgressionGroup().setCurrentWorld(false);
        checkIsThereNewAward();
    }

    /// <summary>
    /// Walks the upgrade children in order, stopping at the first inactive one, and unlocks the
    /// first locked upgrade whose awardType matches; power-up names go to POWERUP_NEW as a
    /// pipe-separated list.
    /// </summary>
    public HelicopterData getNextUpgradeToUnlock(AWARD_TYPE awardType)
    {
        HelicopterData wantedUpgrade = null;
        for (int a = 0; a < helicopterDataList.transform.childCount; a++)
        {
            var helicopterData = helicopterDataList.transform.GetChild(a).GetComponent<HelicopterData>();
            if (!helicopterData.gameObject.activeSelf) break;

            helicopterData.init(0);
            if (!helicopterData.isUnlocked && awardType == helicopterData.awardType)
            {
                wantedUpgrade = helicopterData;
                wantedUpgrade.unlock();
                wantedUpgrade.setJustUnlocked();
                break;
            }
        }

        if (wantedUpgrade != null)
        {
            if (wantedUpgrade.name == "upgrade_powerup_base_pack")
            {
                // For this pack every child's name is appended: "a|" with children x and y becomes
                // "a|x|y|"; the string is saved after each append.
                var total = saveData.read<string>(SaveData.POWERUP_NEW);

                for (int a = 0; a < wantedUpgrade.transform.childCount; a++)
                {
                    var hd = wantedUpgrade.transform.GetChild(a).GetComponent<HelicopterData>();
                    total += hd.name + "|";
                    saveData.save<string>(SaveData.POWERUP_NEW, total);
                }
            }
            else
            {
                if (wantedUpgrade.isPowerUp)
                {
                    var total = saveData.read<string>(SaveData.POWERUP_NEW);
                    total += wantedUpgrade.name + "|";
                    saveData.save<string>(SaveData.POWERUP_NEW, total);
                }
            }
        }

        return wantedUpgrade;
    }

    /// <summary>
    /// Returns the first mission card whose dataName equals the award's saveName, or null when none
    /// matches.
    /// </summary>
    public LevelButtonGroupMission getNextMissionToUnlock(Award award)
    {
        LevelButtonGroupMission wantedMission = null;
        for (int a = 0; a < missionsList.Count; a++)
        {
            var buttonGroup = missionsList[a];
            if (buttonGroup.data.dataName == award.saveName)
            {
                return buttonGroup;
            }
        }

        return null;
    }

    /// <summary>
    /// The story cheat sets forceStory for good; from then on, whenever the narrative is closed,
    /// the next story opens until storyIndex reaches the end of MissionBriefing.group.
    /// </summary>
    void updateNarrative()
    {
        if (Controls.CHEAT_NEXT_STORY || forceStory)
        {
            if (Controls.CHEAT_NEXT_STORY) forceStory = true;

            if (!narrativeGroup.exists)
            {
                if (storyIndex < MissionBriefing.group.Count)
                {
                    openStory(storyIndex, null, false);
                    storyIndex++;
                }
            }
        }
    }
    /// <summary>
    /// While set, openStory passes -1 instead of the real story index to loadStory.
    /// </summary>
    bool forceStory = false;

    /// <summary>
    /// Set in create() to the story to show, then advanced by updateNarrative.
    /// </summary>
    public int storyIndex = 0;

    /// <summary>
    /// While an animation on a card runs, the index follows that card's world (labels start at 1,
    /// hence the -1) and is stored, so it holds after the animation ends.
    /// </summary>
    public int currentWorldIndex
    {
        get
        {
            if (animationsHandler != null 
                && LevelSelectionAnimationHandler.isAnimating 
                && animationsHandler.currentAnimation != null 
                && animationsHandler.currentAnimation.button != null)
            {
                _currentWorldIndex = animationsHandler.currentAnimation.button.parentWorld.worldIndexInt - 1;
                return _currentWorldIndex;
            }
            return _currentWorldIndex;
        }
        set
        {
            _currentWorldIndex = value;
        }
    }
    int _currentWorldIndex = 0;
    /// <summary>
    /// Written by fillScrollbar and scrollBackgroundWithCardsInCurrentWorld; the scrollbar mappings
    /// use (index + 1) * 0.25 as their full range.
    /// </summary>
    int lastUnlockedWorldIndex = 0;

    public LevelButtonGroupMission lastSelectedMissionGroup;

    /// <summary>
    /// Runs every frame: limits the camera to the unlocked worlds plus a look at the next gate,
    /// slides the four background strips with the scroll, and updates currentWorldIndex. It needs
    /// four worlds and at least two cards in the last.
    /// </summary>
    void scrollBackgroundWithCardsInCurrentWorld()
    {
        LevelButtonGroupWorld lastWorld = null;
        for (int i = 0; i < allWorlds.Count; i++)
        {
            var world = allWorlds[i];
            if (world.unlockChecker.isUnlocked)
            {
                lastWorld = world;
                lastUnlockedWorldIndex = i;
            }
        }

        // World widths are the x distances between consecutive gate cards; the last world's width
        // reaches from its gate to its last card.
        float worldWidth1 = worlds[1][0].x - worlds[0][0].x;
        float worldWidth2 = worlds[2][0].x - worlds[1][0].x;
        float worldWidth3 = worlds[3][0].x - worlds[2][0].x;
        float worldWidth4 = worlds[3][worlds[3].Count - 1].x - worlds[3][0].x;

        // With only the first world unlocked, gate 1 at 51, gate 2 at 2051, a 1280 screen and a
        // 200-wide gate 2, the camera may scroll from 0 to 2000-1280+200+100 = 1020.
        if (lastUnlockedWorldIndex == 0)
        {
            FlxG.camera.setBounds(0, 0, worldWidth1 - FlxG.camera.realCamera.upscaledWidth + worlds[1][0].width + 100, FlxG.height);
        }
        if (lastUnlockedWorldIndex == 1)
        {
            FlxG.camera.setBounds(0, 0, worldWidth1 + worldWidth2 - FlxG.camera.realCamera.upscaledWidth + worlds[2][0].width + 100, FlxG.height);
        }
        if (lastUnlockedWorldIndex == 2)
        {
            FlxG.camera.setBounds(0, 0, worldWidth1 + worldWidth2 + worldWidth3 - FlxG.camera.realCamera.upscaledWidth + worlds[3][0].width + 100, FlxG.height);
        }
        if (lastUnlockedWorldIndex == 3)
        {
            FlxG.camera.setBounds(0, 0, worldWidth1 + worldWidth2 + worldWidth3 + worldWidth4 - FlxG.camera.realCamera.upscaledWidth + 100 + worlds[3][1].width, FlxG.height);
        }

        // Zero scroll factor makes the x values set below pure screen positions.
        foreach (var w in worldBackgrounds)
        {
            w.scrollFactorX = 0;
        }

        float changeStart1 = 0;
        float changeEnd1;
        float width1 = 0;
        foreach (var button in worlds[0])
        {
            if (button.exists) width1 += button.width;   
        }

        float changeStart2;
        float changeEnd2;
        float width2 = 0;
        foreach (var button in worlds[1])
        {
            if (button.exists) width2 += button.width; 
        }

        float changeStart3;
        float changeEnd3;
        float width3 = 0;
        foreach (var button in worlds[2])
        {
            if (button.exists) width3 += button.width; 
        }

        float changeStart4;
        float changeEnd4;
        float width4 = 0;
        foreach (var button in worlds[3])
        {
            if (button.exists) width4 += button.width; 
        }

        var background1 = worldBackgrounds[0];
        var background2 = worldBackgrounds[1];
        var background3 = worldBackgrounds[2];
        var background4 = worldBackgrounds[3];

        // Across the first world the first strip slides from the left screen edge until only its
        // last 400 pixels remain, its right edge at upscaledX+400, which is where the second strip
        // starts in the next segment. With a 2000-wide scaled strip and scroll halfway, x is
        // upscaledX-800.
        background1.x = scaleclamp(FlxG.camera.scrollX, 0, 0 + worldWidth1, FlxG.camera.realCamera.upscaledX, FlxG.camera.realCamera.upscaledX - background1.width * background1.scaleX + 400);
        background2.x = background1.x + background1.scaleX * background1.width;
        background3.x = background2.x + background2.scaleX * background2.width;
        background4.x = background3.x + background3.scaleX * background3.width;

        // Each later segment takes over once the scroll passes its world boundary and places the
        // other strips edge to edge around the one it moves.
        if (FlxG.camera.scrollX > (0 + worldWidth1) - 1)
        {
            background2.x = scaleclamp(FlxG.camera.scrollX, 0 + worldWidth1, 0 + worldWidth1 + worldWidth2, FlxG.camera.realCamera.upscaledX + 400, FlxG.camera.realCamera.upscaledX - background2.width * background2.scaleX + 400);
            background1.x = background2.x - background1.width * background1.scaleX;
            background3.x = background2.x + background2.scaleX * background2.width;
            background4.x = background3.x + background3.scaleX * background3.width;
        }

        if (FlxG.camera.scrollX > (0 + worldWidth1 + worldWidth2) - 1)
        {
            background3.x = scaleclamp(FlxG.camera.scrollX, 0 + worldWidth1 + worldWidth2, 0 + worldWidth1 + worldWidth2 + worldWidth3, FlxG.camera.realCamera.upscaledX + 400, FlxG.camera.realCamera.upscaledX - background3.width * background3.scaleX + 400);
            background2.x = background3.x - background2.width * background2.scaleX;
            background1.x = background2.x - background1.width * background1.scaleX;
            background4.x = background3.x + background3.scaleX * background3.width;
        }

        if (FlxG.camera.scrollX > (0 + worldWidth1 + worldWidth2 + worldWidth3) - 1)
        {
            // The last segment ends with the fourth strip's right edge on the right screen edge,
            // so no gap shows at the end of the map.
            background4.x = scaleclamp(FlxG.camera.scrollX, 0 + worldWidth1 + worldWidth2 + worldWidth3, 0 + worldWidth1 + worldWidth2 + worldWidth3 + worldWidth4, FlxG.camera.realCamera.upscaledX + 400, FlxG.camera.realCamera.upscaledX - background4.width * background4.scaleX + FlxG.camera.realCamera.upscaledWidth);
            background3.x = background4.x - background3.width * background3.scaleX;
            background2.x = background3.x - background2.width * background2.scaleX;
            background1.x = background2.x - background1.width * background1.scaleX;
        }

        // update world index
        float half = FlxG.camera.realCamera.upscaledWidth * 0.25f;
        // Moving forward switches a world a quarter screen before its boundary, moving back only
        // half a screen before it; with world width 2000 and a 1280 screen, world 0 becomes 1
        // above 1679 and 1 returns to 0 below 1359.
        float halfFull = FlxG.camera.realCamera.upscaledWidth * 0.5f;
        // The checks are not exclusive, so moving forward can cascade through several worlds in
        // one frame, while moving back goes one world per frame.
        if (currentWorldIndex == 0)
        {
            if (FlxG.camera.scrollX > (0 + worldWidth1) - 1 - half)
            {
                currentWorldIndex = 1;
            }
        }

        if (currentWorldIndex == 1)
        {
            if (FlxG.camera.scrollX > (0 + worldWidth1 + worldWidth2) - 1 - half)
            {
                currentWorldIndex = 2;
            }

            if (FlxG.camera.scrollX < (0 + worldWidth1) - 1 - halfFull)
            {
                currentWorldIndex = 0;
            }
        }

        if (currentWorldIndex == 2)
        {
            if (FlxG.camera.scrollX > (0 + worldWidth1 + worldWidth2 + worldWidth3) - 1 - half)
            {
                currentWorldIndex = 3;
            }

            if (FlxG.camera.scrollX < (0 + worldWidth1 + worldWidth2) - 1 - halfFull)
            {
                currentWorldIndex = 1;
            }
        }

        if (currentWorldIndex == 3)
        {
            if (FlxG.camera.scrollX < (0 + worldWidth1 + worldWidth2 + worldWidth3) - 1 - halfFull)
            {
                currentWorldIndex = 2;
            }
        }
    }

    /// <summary>
    /// Loads MissionBriefing.group[storyIndex] and opens the narrative, passing the callback on.
    /// </summary>
    public void openStory(int storyIndex, Action onStoryFinished, bool isMissionStartingAtEnd)
    {
        narrativeGroup.loadStory(MissionBriefing.group[storyIndex], forceStory ? -1 : storyIndex);
        narrativeGroup.Open(onStoryFinished, isMissionStartingAtEnd);
    }

    /// <summary>
    /// Quotes always open with isMissionStartingAtEnd true.
    /// </summary>
    public void openQuote(string quote, Action onStoryFinished)
    {
        narrativeGroup.loadQuote(quote);
        narrativeGroup.Open(onStoryFinished, true);
    }

    /// <summary>
    /// Gives the last selected card its trophies back, hides its story icon, and unchecks and hides
    /// all four start buttons.
    /// </summary>
    public void hideMissionStartButtons()
    {
        if (lastSelectedMissionGroup != null)
        {
            lastSelectedMissionGroup.trophiesLayer.exists = true;
            if (lastSelectedMissionGroup.storyIcon != null)
            {
                lastSelectedMissionGroup.storyIcon.exists = false;
            }
        }
        normalMissionModeButton.exists
        = normalMissionModeButtonCenter.isChecked
        = scoreMissionModeButton.isChecked
        = scoreMissionModeButtonLocked.isChecked = false;
        normalMissionModeButton.exists = normalMissionModeButtonCenter.exists = scoreMissionModeButton.exists = scoreMissionModeButtonLocked.exists = false;
    }

    /// <summary>
    /// Moves keyboard focus to the start-button row and shows either one centred button or a
    /// normal/score pair under the card's frame, storing the shown buttons for navigation.
    /// </summary>
    public void showMissionStartButtons(LevelButtonGroupMission group)
    {
        selectedRow = 1;
        middleStartMissionButton = rightStartMissionButton = leftStartMissionButton = null;

        if (lastSelectedMissionGroup != null)
        {
            lastSelectedMissionGroup.trophiesLayer.exists = true;
            if (lastSelectedMissionGroup.storyIcon != null)
            {
                lastSelectedMissionGroup.storyIcon.exists = false;
            }
        }
        group.trophiesLayer.exists = false;

        // The confirm voice plays only when a different card is chosen.
        if (lastSelectedMissionGroup != group)
        {
            Voices.playVoice(Voices.Confirm);
        }

        lastSelectedMissionGroup = group;

        // Tutorials, survival cards and cards without score mode get only the centred mission
        // button.
        if (group.data.isTutorial || group.data.buttonType == BUTTON_TYPE.Survival || !group.data.hasScoreMode)
        {
            normalMissionModeButton.exists
                = scoreMissionModeButton.exists
                = scoreMissionModeButtonLocked.exists = false;
            normalMissionModeButtonCenter.exists = true;

            normalMissionModeButtonCenter._onClick = group.onButtonClickedSNormalMode;
            normalMissionModeButtonCenter._x = group.frame._x;
            normalMissionModeButtonCenter.y = group.frame.y + group.frame.height - normalMissionModeButtonCenter.height - 10 + 2;

            middleStartMissionButton = normalMissionModeButtonCenter;
        }
        else
        {
            normalMissionModeButtonCenter.exists = false;
            normalMissionModeButton.exists = true;

            normalMissionModeButton._onClick = group.onButtonClickedSNormalMode;
            // The pair sits half a button width plus 2 to each side of the frame's _x, leaving a
            // 4-pixel gap between them.
            normalMissionModeButton._x = group.frame._x - normalMissionModeButton.width * 0.5f - 2;
            normalMissionModeButton.y = group.frame.y + group.frame.height - normalMissionModeButtonCenter.height - 10 + 2;

            leftStartMissionButton = normalMissionModeButton;

            if (!group.unlockedScoreMode)
            {
                scoreMissionModeButtonLocked.exists = true;
                // The locked score button is shown but not updated.
                scoreMissionModeButtonLocked.active = false;
                scoreMissionModeButton.exists = false;

                scoreMissionModeButtonLocked._onClick = group.onButtonClickedScoreMode;
                scoreMissionModeButtonLocked._x = group.frame._x + scoreMissionModeButtonLocked.width * 0.5f + 2;
                scoreMissionModeButtonLocked.y = normalMissionModeButton.y;

                rightStartMissionButton = scoreMissionModeButtonLocked;
            }
            else
            {
                scoreMissionModeButton.exists = true;
                scoreMissionModeButtonLocked.exists = false;

                scoreMissionModeButton._onClick = group.onButtonClickedScoreMode;
                scoreMissionModeButton._x = group.frame._x + scoreMissionModeButton.width * 0.5f + 2;
                scoreMissionModeButton.y = normalMissionModeButton.y;

                rightStartMissionButton = scoreMissionModeButton;
            }
        }
    }

	public FlxGroup awardUnlockingLayer;

    public LockExplosionEffect lockExplosionEffect;
    public AwardShiningEffect awardShiningEffect;
	public KeySpawnedEffect keySpawnedEffect;
    public AwardBoxExplosionEffect awardBoxExplosionEffect;

    /// <summary>
    /// Forwards to the handler; priority is passed through unchanged.
    /// </summary>
    public void addAnimation(LevelButtonAnimation anim, bool priority = false)
    {
        animationsHandler.addAnimation(anim, priority);
    }

    public void createActionText(string t)
    {
    }

    /// <summary>
    /// Narrower than isInteractionEnabled: it ignores running map animations and the narrative.
    /// </summary>
    public bool interactionAllowed()
    {
        return !endingAnimationShowing && !settingsGroup.exists && !inventory.exists && !awardUnlockingInProgress;
    }

    void scrollCameraLeft()
    {

    }

    void scrollCameraRight()
    {

    }

    float _targetScrollX;

    /// <summary>
    /// The setter maps the value from the camera bounds onto the same bounds with scaleclamp,
    /// keeping the target inside the bounds at the moment it is set.
    /// </summary>
    public float targetScrollX
    {
        get
        {
            return _targetScrollX;
        }
        set
        {
            _targetScrollX = value;
            _targetScrollX = scaleclamp(targetScrollX, FlxG.camera.bounds.x, FlxG.camera.bounds.right, FlxG.camera.bounds.x, FlxG.camera.bounds.right);
        }
    }

    /// <summary>
    /// The bar's range is (lastUnlockedWorldIndex + 1) quarters; with world index 1 unlocked the
    /// range is 0 to 0.5, so 0.25 targets the middle of the camera bounds.
    /// </summary>
    void scrollmapByTopScrollbar(float percentage)
    {
        targetScrollX = scaleclamp(percentage, 0, lastUnlockedWorldIndex * 0.25f + 0.25f, FlxG.camera.bounds.x, FlxG.camera.bounds.right);
    }

    /// <summary>
    /// The reverse of scrollmapByTopScrollbar: camera scroll back to bar percentage.
    /// </summary>
    void updateScrollBarWhenScrollChanged()
    {
        scrollBar.m_percentage = scaleclamp(FlxG.camera.scrollX, FlxG.camera.bounds.x, FlxG.camera.bounds.right, 0, lastUnlockedWorldIndex * 0.25f + 0.25f);
    }

    public void showInventory()
    {
        inventory.Show();
    }

    void openMainMenu()
    {
        settingsGroup.exists = true;
        settingsGroup.Open(true);
    }

    /// <summary>
    /// Unlike getNextUpgradeToUnlock, this goes through every child, inactive ones included.
    /// </summary>
    public void unlockAllUpgrades()
    {
        for (int a = 0; a < helicopterDataList.transform.childCount; a++)
        {
            var helicopterData = helicopterDataList.transform.GetChild(a).GetComponent<HelicopterData>();
            helicopterData.init(0);
            helicopterData.unlock();
        }
    }

    /// <summary>
    /// Increments the in-memory Last counter of the given type and writes a save entry for it;
    /// other unlock types only play the sound.
    /// </summary>
    public void increaseTotalStars(UNLOCK_TYPE unlockType)
    {
        if (unlockType == UNLOCK_TYPE.Trophy)
        {
            totalTrophiesLast++;
            saveData.save<int>(SaveData.TOTAL_TROPHIES_LAST, totalTrophies);
        }
        else if (unlockType == UNLOCK_TYPE.Star)
        {
            totalStarsCollectedLast++;
            saveData.save<int>(SaveData.TOTAL_STARS_LAST, totalStarsCollected);
        }
        else if (unlockType == UNLOCK_TYPE.Crown)
        {
            totalCrownsCollectedLast++;
            saveData.save<int>(SaveData.TOTAL_CROWNS_LAST, totalCrownsCollected);
        }
        else if (unlockType == UNLOCK_TYPE.Key)
        {
            totalKeysCollectedLast++;
            saveData.save<int>(SaveData.TOTAL_KEYS_LAST, totalKeysCollected);
        }

        SFX.StarGainedOnMap();
    }

    /// <summary>
    /// The inventory is kept out of the state's members, so it is drawn here after everything else
    /// and appears on top.
    /// </summary>
    public override void draw()
    {
        base.draw();

        if (inventory.exists)
        {
            inventory.draw();
        }
    }

    float scrollButtonHoldingTimer = 0.0f;
    int scrollButtonHoldingState = -1;

    /// <summary>
    /// Keyboard and gamepad navigation over three rows: 0 is the cards, 1 the start buttons, 2 the
    /// upgrades and main-menu buttons. It does nothing while an overlay, the narrative or an award
    /// unlock is active.
    /// </summary>
    void selectLevelWithKeyboardOrGamepad()
    {
        if (inventory.exists || settingsGroup.exists || awardUnlockingInProgress || (narrativeGroup != null && narrativeGroup.exists)) return;

        // While the mouse cursor is shown, the row and index follow whichever button the mouse has
        // selected, so keys continue from there.
        if (playerCursor.shown)
        {
            if (upgradesButton.isSelected)
            {
                selectedOptionsIndex = 0;
                selectedRow = 2;
            }

            if (mainMenuButton.isSelected)
            {
                selectedOptionsIndex = 1;
                selectedRow = 2;
            }

            if (leftStartMissionButton != null && rightStartMissionButton != null)
            {
                if (leftStartMissionButton.isSelected)
                {
                    selectedStartButtonIndex = 0;
                    selectedRow = 1;
                }

                if (rightStartMissionButton.isSelected)
                {
                    selectedStartButtonIndex = 1;
                    selectedRow = 1;
                }
            }

            if (middleStartMissionButton != null && middleStartMissionButton.isSelected)
            {
                selectedStartButtonIndex = 0;
                selectedRow = 1;
            }
        }

        if (Controls.MENU_OPTIONS && !settingsGroup.exists && !inventory.exists)
        {
            settingsGroup.Open(true);
        }

        if (Controls.MENU_UPGRADES && !inventory.exists && !settingsGroup.exists)
        {
            inventory.Show();
        }

        // Left and right move one card and are clamped to the list; the card is selected when the
        // index changed, otherwise Enter activates the current unlocked card.
        if (selectedRow == 0)
        {
            bool dontMoveCamera = true;

            int preSelectedMissionIndex = selectedMissionIndex;

            if (Controls.MENU_MOVE_LEFT)
            {
                selectedMissionIndex--;
            }

            if (Controls.MENU_MOVE_RIGHT)
            {
                selectedMissionIndex++;
            }

            int lastIndex = buttonsGroupsList.Count - 1;

            if (selectedMissionIndex < 0)
            {
                selectedMissionIndex = 0;
            }
            if (selectedMissionIndex > lastIndex)
            {
                selectedMissionIndex = lastIndex;
            }

            // THIS IS SKIPPING WORLD BUTTONS
            if (selectedMissionIndex != lastSelectedMissionIndex)
            {
                // A locked gate reverts the move; an unlocked gate is stepped over in the same
                // direction. Landing on the first or last card reverts to the last selection, so
                // with cards gate0, m1, m2, moving left from m1 stays on m1.
                if (buttonsGroupsList[selectedMissionIndex].data.buttonType == BUTTON_TYPE.Gate)
                {
                    if (!buttonsGroupsList[selectedMissionIndex].isUnlocked)
                    {
                        selectedMissionIndex = preSelectedMissionIndex;
                    }
                    else
                    {
                        // skip
                        if (Controls.MENU_MOVE_LEFT)
                        {
                            selectedMissionIndex--;
                        }

                        if (Controls.MENU_MOVE_RIGHT)
                        {
                            selectedMissionIndex++;
                        }

                        if (selectedMissionIndex < 0)
                        {
                            selectedMissionIndex = 0;
                        }
                        if (selectedMissionIndex > lastIndex)
                        {
                            selectedMissionIndex = lastIndex;
                        }
                    }
                    if (selectedMissionIndex == 0 || selectedMissionIndex == lastIndex)
                    {
                        selectedMissionIndex = lastSelectedMissionIndex;
                    }
                }

                setSelectedMission();
                dontMoveCamera = false;
            }
            else
            {
                // can only enter missions that are unlocked
                if (Controls.MENU_ENTER)
                {
                    if (buttonsGroupsList[selectedMissionIndex].isUnlocked)
                    {
                        buttonsGroupsList[selectedMissionIndex].onButtonClicked();
                    }
                }
            }
            lastSelectedMissionIndex = selectedMissionIndex;

            // Up or down goes from the cards to the options row; the start-button row is reached
            // only through showMissionStartButtons.
            if (Controls.MENU_MOVE_DOWN || Controls.MENU_MOVE_UP)
            {
                selectedRow = 2;

                buttonsGroupsList[selectedMissionIndex].onDeselected(buttonsGroupsList[selectedMissionIndex]);
            }
        }
        else if (selectedRow == 1)
        {
            // With a single centred button it stays checked and Enter activates it.
            if (middleStartMissionButton != null)
            {
                middleStartMissionButton.isChecked = true;
                selectedStartButtonIndex = 0;

                if (Controls.MENU_ENTER)
                {
                    middleStartMissionButton.activate();
                }
            }

            // Left and right wrap between the two buttons; key moves hide the mouse cursor, and
            // the checked marks are only set while it is hidden.
            if (leftStartMissionButton != null && rightStartMissionButton != null)
            {
                if (Controls.MENU_MOVE_LEFT)
                {
                    selectedStartButtonIndex--;
                    playerCursor.shown = false;
                }
                if (Controls.MENU_MOVE_RIGHT)
                {
                    selectedStartButtonIndex++;
                    playerCursor.shown = false;
                }
                if (selectedStartButtonIndex < 0)
                {
                    selectedStartButtonIndex = 1;
                }
                if (selectedStartButtonIndex > 1)
                {
                    selectedStartButtonIndex = 0;
                }

                if (selectedStartButtonIndex == 0)
                {
                    if (!PlayerCursor.instance.shown)
                    {
                        leftStartMissionButton.isChecked = true;
                        rightStartMissionButton.isChecked = false;
                    }
                    if (Controls.MENU_ENTER)
                    {
                        leftStartMissionButton.activate();
                    }
                }
                else
                {
                    if (!PlayerCursor.instance.shown)
                    {
                        rightStartMissionButton.isChecked = true;
                        leftStartMissionButton.isChecked = false;
                    }
                    if (Controls.MENU_ENTER)
                    {
                        rightStartMissionButton.activate();
                    }
                }
            }

            if (Controls.MENU_MOVE_UP)
            {
                selectedRow = 0;
                hideMissionStartButtons();
            }

            if (Controls.MENU_MOVE_DOWN)
            {
                selectedRow = 2;
                hideMissionStartButtons();
            }
        }
        else if (selectedRow == 2)
        {
            // Left and right wrap between upgrades (0) and main menu (1).
            if (Controls.MENU_MOVE_LEFT)
            {
                selectedOptionsIndex--;
                playerCursor.shown = false;
            }
            if (Controls.MENU_MOVE_RIGHT)
            {
                selectedOptionsIndex++;
                playerCursor.shown = false;
            }
            if (selectedOptionsIndex < 0)
            {
                selectedOptionsIndex = 1;
            }
            if (selectedOptionsIndex > 1)
            {
                selectedOptionsIndex = 0;
            }

            if (selectedOptionsIndex == 0)
            {
                upgradesButton.isChecked = true;
                mainMenuButton.isChecked = false;

                if (Controls.MENU_ENTER)
                {
                    upgradesButton.activate();
                }
            }
            else
            {
                mainMenuButton.isChecked = true;
                upgradesButton.isChecked = false;

                if (Controls.MENU_ENTER)
                {
                    mainMenuButton.activate();
                }
            }

            // Up or down returns to the cards and reselects the current card, which also scrolls
            // toward it.
            if (Controls.MENU_MOVE_UP || Controls.MENU_MOVE_DOWN)
            {
                if (!inventory.exists && !settingsGroup.exists)
                {
                    selectedRow = 0;
                    upgradesButton.isChecked = false;
                    mainMenuButton.isChecked = false;
                    setSelectedMission();
                }
            }
        }

        if (selectedRow != 2)
        {
            upgradesButton.isChecked = false;
            mainMenuButton.isChecked = false;
        }

        if (selectedRow != 0 && lastSelectedMissionGroup != null)
        {
            lastSelectedMissionGroup.frame.animation.play("not_overlapped");
        }

        // Leaving the card row deselects the current card, guarded by a range check on the index.
        if (lastSelectedRow != selectedRow)
        {
            if (selectedRow != 0)
            {
                if (selectedMissionIndex >= 0 && selectedMissionIndex < buttonsGroupsList.Count)
                    buttonsGroupsList[selectedMissionIndex].onDeselected(buttonsGroupsList[selectedMissionIndex]);
            }
        }

        lastSelectedRow = selectedRow;
    }

    /// <summary>
    /// -1 until create() loads it from save data; row 0 compares it with selectedMissionIndex to
    /// detect a move.
    /// </summary>
    public int lastSelectedMissionIndex = -1;
    int lastSelectedStartButtonIndex = -1;

    /// <summary>
    /// Marks the card selected and, when moving the camera, sets the keyboard velocity so that
    /// targetScrollX plus velocity equals the card centre minus half the camera height. With target
    /// 1000, centre 1800 and height 720 the velocity becomes 440, which update() spends over the
    /// following frames.
    /// </summary>
    public void setSelectedMission(bool moveCamera = true)
    {
        buttonsGroupsList[selectedMissionIndex].onSelected(buttonsGroupsList[selectedMissionIndex]);

        if (moveCamera)
        {
            navigationByKeyboardVelocity += ((buttonsGroupsList[selectedMissionIndex].x + buttonsGroupsList[selectedMissionIndex].width * 0.5f) - (FlxG.camera.height * 0.5f)) - (targetScrollX + navigationByKeyboardVelocity);
        }
    }

    public bool isInteractionEnabled()
    {
        return !(LevelSelectionAnimationHandler.isAnimating
           || inventory.exists
           || settingsGroup.exists
           || awardUnlockingInProgress
           || ((narrativeGroup != null && narrativeGroup.exists)));
    }

    /// <summary>
    /// Distance still to scroll; update() moves the target by 5 * velocity * timeElapsed per frame
    /// and shrinks the velocity by the same amount, so the total moved is the starting value (35.2
    /// on the first 16 ms frame for 440).
    /// </summary>
    public float navigationByKeyboardVelocity;

    /// <summary>
    /// Cleared when a mouse press drags more than 2 pixels, set again on the next press or release.
    /// </summary>
    public bool isEnteringMissionEnabled = true;

    public int selectedMissionIndex;
    int selectedStartButtonIndex;
    int selectedOptionsIndex;

    /// <summary>
    /// 0 is the card row, 1 the start buttons, 2 the upgrades and main-menu buttons.
    /// </summary>
    public int selectedRow;
    public int lastSelectedRow;

    float showTopInfoTimer;
    float removeLogoTimer;
    float scrollingStrength;

    /// <summary>
    /// Per-frame order: award panel visibility, totals refresh, scrollbar fill, key navigation,
    /// mouse drag tracking, input gating, animations, logo, scrolling, base update, back key,
    /// cheats, award queue, narrative, background and world tracking, voices.
    /// </summary>
    public override void update()
    { 
        for (int a = 0; a < awardsProgressionsGroups.Count; a++)
        {
            awardsProgressionsGroups[a].exists = a == currentWorldIndex;
        }

        // Set at the end of create() and by other code to recount the totals on the next frame.
        if (updateStatsText)
        {
            updateStatsText = false;
            TOTAL_TROPHIES_POSSIBLE = TOTAL_KEYS_POSSIBLE
                                    = TOTAL_CROWNS_POSSIBLE
                                    = TOTAL_STARS_POSSIBLE
                                    = 0;

            for (int a = 0; a < allWorlds.Count; a++)
            {
                allWorlds[a].updateTotalCollectedTexts();
            }
        }

        // The fill only advances while the player can interact; otherwise the bar's filling stops.
        if (isInteractionEnabled() && currentlastMissionUnlockedIndex < targetLastMissionUnlockedIndex)
        {
            currentlastMissionUnlockedIndex = PH.towardValue(currentlastMissionUnlockedIndex, targetLastMissionUnlockedIndex, 1 * timeElapsed);
            fillScrollbar(currentlastMissionUnlockedIndex);
        }
        else
        {
            scrollBar.stopFilling();
        }

        selectLevelWithKeyboardOrGamepad();

        // A second press or a release ends the tracked press, and the block below starts a new one
        // on a press.
        if (pressingButton)
        {
            if (FlxG.mouse.justPressed || FlxG.mouse.justReleased)
            {
                pressingButton = false;
                isEnteringMissionEnabled = true;
            }
        }
        if (FlxG.mouse.justPressed)
        {
            isEnteringMissionEnabled = true;
            pressingButton = true;
            lastMousePosition = new Point(FlxG.mouse.x, FlxG.mouse.y);
            distanceTraveled = 0;
        }

        // The mouse distance is summed frame by frame, so a press that moves more than 2 pixels in
        // total counts as a drag and cannot enter a mission.
        if (pressingButton)
        {
            distanceTraveled += PH.distance(lastMousePosition.x, lastMousePosition.y, FlxG.mouse.x, FlxG.mouse.y);

            lastMousePosition.x = FlxG.mouse.x;
            lastMousePosition.y = FlxG.mouse.y;
            if (distanceTraveled > 2)
            {
                isEnteringMissionEnabled = false;
            }
        }

        // While blocked, drag momentum and keyboard scrolling are discarded and the drag component
        // and scrollbar are switched off.
        if (!isInteractionEnabled())
        {
            scrollComponent.lastVelocity = 0;
            scrollComponent.enabled = false;
            scrollBar.active = false;
            navigationByKeyboardVelocity = 0;
        }
        else
        {
            scrollComponent.enabled = true;
            scrollBar.active = true;
        }

        animationsHandler.update();

        removeLogoTimer += timeElapsed;
        if (wasGameReseted && removeLogoTimer > 0.1f)
        {
            if (UnityEngine.Input.anyKey || FlxG.mouse.movedSinceLastFrame)
            {
                wasGameReseted = false;
                if (logo != null)
                {
                    logo.exists = false;
                }
            }
        }

        float mDiff = UMath.abs(targetScrollX - FlxG.camera.scrollX);
        float speed = (scaleclamp(mDiff, 1, 240, 10, 1000) * timeElapsed);

        // While dragging, the target moves against the drag velocity by 60 * velocity *
        // timeElapsed.
        if (scrollComponent != null && scrollComponent.state == ScrollMapByDragging.DragState.PRESSED)
        {
            targetScrollX -= 60 * scrollComponent.lastVelocity * timeElapsed;
        }

        if (navigationByKeyboardVelocity != 0)
        {
            var positive = navigationByKeyboardVelocity > 0;
            float navigationByKeyboardVelocityChange = 5 * navigationByKeyboardVelocity * timeElapsed;
            navigationByKeyboardVelocity = PH.towardValue(navigationByKeyboardVelocity, 0, UMath.abs(navigationByKeyboardVelocityChange));

            targetScrollX += navigationByKeyboardVelocityChange;
        }

        // The camera takes the target directly; any smoothing comes from the decaying keyboard
        // velocity and the drag velocity.
        FlxG.camera.scrollX = targetScrollX;

        // The handle tilts toward this frame's scroll change, clamped to ±30, easing at 20 *
        // timeElapsed.
        scrollBar.handle.angle = UMath.lerp(scrollBar.handle.angle, UnityEngine.Mathf.Clamp(FlxG.camera.scrollX -lastScrollX, -30, 30), timeElapsed * 20);
        lastScrollX = FlxG.camera.scrollX;

        scrollBar._lastPercentage = scaleclamp(FlxG.camera.scrollX, FlxG.camera.bounds.x, FlxG.camera.bounds.right, 0, lastUnlockedWorldIndex * 0.25f + 0.25f);
        scrollBar.m_percentage = scrollBar._lastPercentage;
        // A gap above 2 pixels between target and camera counts as scrolling.
        isScrolling = mDiff > 2;
        blackBKG.alpha -= timeElapsed;

        if (!topInfoGroup.exists)
        {
            showTopInfoTimer -= timeElapsed;
            if (showTopInfoTimer < 0)
            {
                topInfoGroup.exists = true;
            }
        }
        else
        {
            topInfoGroup.exists = true;
        }

        base.update();

        // Back closes, in order, settings, then inventory, then the start buttons when no
        // narrative is open; otherwise it returns to the title state.
        if (Controls.MENU_BACK || Controls.RETURN_TO_LAST_SCENE)
        {
            if (settingsGroup != null && settingsGroup.exists)
            {
                settingsGroup.Back();
            }
            else if (inventory != null && inventory.exists)
            {
                inventory.Hide();
            }
            else if ((narrativeGroup == null || !narrativeGroup.exists) && ((normalMissionModeButtonCenter != null && normalMissionModeButtonCenter.exists) || (leftStartMissionButton != null && leftStartMissionButton.exists) || (rightStartMissionButton != null && rightStartMissionButton.exists)))
            {
                hideMissionStartButtons();
            }
            else
            {
                FlxG.switchState("TitleState");
            }
        }

        if (Controls.MONEYCHEAT)
        {
            saveData.save<int>(saveData.money, saveData.read<int>(saveData.money) + 10000000);
            newMoney += 10000000;
        }

        // The state is reloaded so that create() rebuilds every card with the static unlock flags
        // set.
        if (Controls.UNLOCKALLLEVELSCHEAT)
        {
            UnlockChecker.unlockAll = true;
            FlxG.switchState("LevelSelectionScreen");
        }

        if (Controls.UNLOCKALLINCLUDINGTREASURECHEAT)
        {
            UnlockChecker.unlockAll =
                UnlockChecker.unlockAllTreasure = true;
            FlxG.switchState("LevelSelectionScreen");
        }

        // The queue flag is cleared only once an award has actually started animating.
        if (AwardsData.checkAwardQueue && isInteractionEnabled())
        {
            if (checkIsThereNewAward()) 
                AwardsData.checkAwardQueue = false;
        }

        updateNarrative();

        // Runs after base.update so bounds, strips and world index reflect this frame's scroll.
        scrollBackgroundWithCardsInCurrentWorld();

        // The select-mission voice plays only when no map animation is queued; the flag is cleared
        // either way.
        if (TitleState.visitedFlag)
        {
            if (animationsHandler.animationsCount() == 0)
            {
                Voices.playVoice(Voices.SelectYourMission);
            }

            selectMissionVoicePlayed = true;
            TitleState.visitedFlag = false;
        }

        // The new-world voice plays at most once per creation of the map, since create() resets
        // the static guard.
        if (Voices.forceNewWorldUnlockedVoice)
        {
            if (!disableNewWorldVoice)
            {
                Voices.playVoice(Voices.PlayVoiceNewWorldUnlocked);
                disableNewWorldVoice = true;
            }
            Voices.forceNewWorldUnlockedVoice = false;
        }
    }

    public MissionPlayIcon playIcon;
    bool selectMissionVoicePlayed = false;
    /// <summary>
    /// The scrollbar fill moves current toward target; both are entry positions from create().
    /// </summary>
    float targetLastMissionUnlockedIndex;
    float currentlastMissionUnlockedIndex;

    public static bool updateStatsText;

    public bool awardUnlockingInProgress;

    public bool startQuote;
    public bool startStory;

    /// <summary>
    /// Middle is left if there is no score mode
    /// </summary>
    FButton leftStartMissionButton;
    /// <summary>
    /// create() and showMissionStartButtons reset these three; the start-button row uses the
    /// centred button when it is set and the left/right pair when both of those are set.
    /// </summary>
    FButton rightStartMissionButton;
    FButton middleStartMissionButton;

    Point lastMousePosition;
    float distanceTraveled = 0;
    bool pressingButton = false;
    /// <summary>
    /// Static so the fill position carries from one map visit to the next.
    /// </summary>
    private static float previousLastMissionUnlockedIndex = -1;
    private bool drawBlackBKGWhenScrolling;
    private static bool disableNewWorldVoice;

    /// <summary>
    /// Follows currentWorldIndex, so during a card animation it returns the panel of that card's
    /// world.
    /// </summary>
    public AwardsProgressionsGroup GetAwardsProgressionGroup()
    {
        return awardsProgressionsGroups[currentWorldIndex];
    }
}
