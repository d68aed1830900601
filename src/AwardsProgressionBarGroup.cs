/*
 * Draws one horizontal award progress bar: an icon, a framed background, an empty bar and a filled
 * bar stretched to a fraction of the bar width, divider marks between award targets, a row of
 * small tabs for the awards a world offers, a frame on the next tab to earn, and a count label.
 * Construct builds and pools every child once. setDataFromWorld pulls counts from the world and
 * the awards data, then lays out the fill, the count, the dividers and the tabs in that order. The
 * x and y setters place the fixed children, while dividers and tabs are placed from fillSprite's
 * position.
 */
using System.Collections.Generic;
using UnityEngine;

using DG.Tweening;
using Flixel;

public class AwardProgressTab : FlxSprite
{
    public AwardProgressTab() : base()
    {
    }
       
    /// <summary>
    /// Gives the tab the tab graphic at the origin; its tint and position are assigned later by the
    /// bar group's updateTabs.
    /// </summary>
    public void Construct()
    {
        Construct(0, 0, null, false);

        loadGraphic(Data.instance.SpriteAwardTab, false, false, 0, 0);

        x = 0;
        y = 0;
    }
}

public class AwardsProgressionBarGroup : FlxGroup
{
    public FlxSprite icon;
    public FlxSprite background;
    public FlxSprite fillSprite;
    FlxSprite emptyFillSprite;
    
    public int fillColor = 0x0;
    public int emptyColor = 0x0;

    List<FlxSprite> seperators;
    List<AwardProgressTab> tabs;
    FlxSprite currentTabFrame;

    GameText countText;
    int count = 0;
    
    PROGRESS_TYPE progressType;
    
    public int worldIndex;

    float barOffset;

    // ------------------------------------
    int lastWorldIndex = -1;

    float barWidth;

    float currentProgress;

    int levelCount;
    int targetCount;

    bool areAllAwardsUnlocked;
    
    public LevelButtonGroupWorld world;

    public AwardsProgressionBarGroup() : base()
    {
    }
    
    /// <summary>
    /// Children are added in drawing order, so the fill draws over the empty bar and the tabs draw
    /// over the selection frame. Dividers (15) and tabs (7) are pooled here and stay hidden until
    /// data arrives.
    /// </summary>
    public void Construct(PROGRESS_TYPE progressType, Sprite iconSprite, int worldIndex, float x, float _y)
    {
        Construct(0);
        
        this.progressType = progressType;
        this.worldIndex = worldIndex;
        
        // A scroll factor of 0 keeps the bar fixed on screen while the camera scrolls.
        scrollFactorY = scrollFactorX = 0;

        icon = FlxNew.Create<FlxSprite>();
        icon.Construct(0, 0, null, false);

        icon.loadGraphic(iconSprite, false, false, 0, 0);
        add(icon);

        background = FlxNew.Create<FlxSprite>();
        background.Construct(0, 0, null, false);
        background.loadGraphic(Data.instance.SpriteAwardsProgressionBarBackground, false, false, 0, 0);
        add(background);
        
        // barOffset is the inset in pixels between the background frame and the bar inside it:
        // half on each side horizontally, and the bar is barOffset shorter than the background.
        barOffset = 8;
        
        emptyFillSprite = FlxNew.Create<FlxSprite>();
        emptyFillSprite.Construct(0, 0, null, false);

        emptyFillSprite.loadGraphic(Data.instance.SpriteAwardsProgressionBarFillBar, false, false, 0, 0);
        
        // Height and width are set by scale, with scaleX assigned directly from pixel lengths such
        // as barWidth. originX 0 makes horizontal scaling grow rightward from the left edge.
        emptyFillSprite.scaleY = background.height - barOffset;
        emptyFillSprite.originX = 0;

        add(emptyFillSprite);

        emptyFillSprite.scrollFactorX = 0;
        
        fillSprite = FlxNew.Create<FlxSprite>();
        fillSprite.Construct(0, 0, null, false);

        fillSprite.loadGraphic(Data.instance.SpriteAwardsProgressionBarFillBar, false, false, 0, 0);
        
        fillSprite.scaleY = background.height - barOffset;
        fillSprite.originX = 0;

        add(fillSprite);

        fillSprite.scrollFactorX = 0;
        
        countText = FlxNew.CreateText<GameText>();
        countText.Construct(0, 0, 100, string.Empty, 16, "left", 0xFAC100, Data.FontBombard);
        countText.scrollsWithCamera = false;
        countText.scrollFactorX = countText.scrollFactorY = 0;
        countText.disableUnderlay();

        // Inner bar length: a 208-wide background at scale 1 gives 200. The fill, the dividers and
        // the tabs are all laid out against it.
        barWidth = background.width * background.scaleX - barOffset;
        
        seperators = new List<FlxSprite>();
        
        // The fixed pool of 15 means updateSeparators can show at most 15 dividers, so targets
        // above 16 get no extra marks.
        for (int index = 0; index < 15; index++)
        {
            FlxSprite seperator = FlxNew.Create<FlxSprite>();
            seperator.Construct(0, 0, null, false);
            seperator.loadGraphic(Data.instance.SpriteDotBlack, false, false, 0, 0);
            seperator.scaleX = barOffset * 0.5f;
            seperator.scaleY = background.height - barOffset;

            seperator.originX = 0;

            add(seperator);

            seperator.scrollFactorX = 0;
            
            seperator.exists = false;
            
            seperators.Add(seperator);
        }
        
        // tabs 
        
        tabs = new List<AwardProgressTab>();
        
        currentTabFrame = FlxNew.Create<FlxSprite>();
        currentTabFrame.Construct(0, 0, null, false);

        currentTabFrame.loadGraphic(Data.instance.SpriteSelectedTab, false, false, 0, 0);
        add(currentTabFrame);
        currentTabFrame.scrollFactorX = currentTabFrame.scrollFactorY = 0;
        currentTabFrame.scaleX = currentTabFrame.scaleY = 0.8f;

        // Seven pooled tabs cap how many awards one bar can show; updateTabs hides the rest.
        for (int index = 0; index < 7; index++)
        {
            AwardProgressTab awardProgressTab = FlxNew.Create<AwardProgressTab>();
            awardProgressTab.Construct();
            
            add(awardProgressTab);
            awardProgressTab.exists = false;
            
            tabs.Add(awardProgressTab);
        }
        
        // -----------------------
        emptyFillSprite.scaleX = barWidth;

        emptyFillSprite.update();
        emptyFillSprite.draw();

        fillSprite.update();
        fillSprite.draw();

        // Assigning the x and y properties here, after every child exists, runs their setters to
        // place the icon, background, bars and label. The parameter x shadows the property, hence
        // this.x.
        this.x = x;
        this.y = _y;
    }

    /// <summary>
    /// Reads one award type's totals from the world, turns them into progress data through
    /// AwardsData and refreshes the whole bar. With forceProgressSet, the last-play count stays in
    /// place during the subtraction, so the bar shows the value before the last play. For example,
    /// with a total of 10 and 3 from the last play at the getCurrentProgress call, a forced call
    /// asks for progress at 7 and an unforced one at 10. Either way the last-play count is zero
    /// afterwards.
    /// </summary>
    public void setDataFromWorld(LevelButtonGroupWorld world, int currentWorldIndex, bool forceProgressSet = false)
    {
        this.world = world;

        WorldAwardsData worldAwards;
        ProgressData progressData;

        int possibleAwardsCount = 0;
        
        // The four cases differ only in which last-play counter and world total they use; each
        // passes its count in its own argument slot of addProgressDuringUnlockingPhase.
        switch (progressType)
        {
            case PROGRESS_TYPE.KEY:
            {
                worldAwards = AwardsData.getWorldByIndex(currentWorldIndex);
                
                // In case of partial group unlocks - the percentage shouldn't increase until partial unlock is done.
                world.addProgressDuringUnlockingPhase(LevelSelectionScreen.instance.keysCollectedInLastPlay, 0, 0, 0);
                
                // Unforced calls clear the counter before the subtraction below, so the full total
                // counts toward progress.
                if (!forceProgressSet)
                {
                    LevelSelectionScreen.instance.keysCollectedInLastPlay = 0;
                }

                progressData = worldAwards.getCurrentProgress(progressType, world.totalKeysCollected - LevelSelectionScreen.instance.keysCollectedInLastPlay);

                // The counter is cleared in both paths, so a later call cannot subtract the same
                // last-play amount again.
                LevelSelectionScreen.instance.keysCollectedInLastPlay = 0;
                
                currentProgress = progressData.currentProgress;
                levelCount = progressData.levelCount;
                targetCount = progressData.targetCount;
                areAllAwardsUnlocked = progressData.allAwardsUnlocked;
                possibleAwardsCount = progressData.possibleAwardsCount;
                
                break;
            }
            
            case PROGRESS_TYPE.TROPHY:
            {
                // In case of partial group unlocks - the percentage shouldn't increase until partial unlock is done.
                world.addProgressDuringUnlockingPhase(0, LevelSelectionScreen.instance.trophiesCollectedInLastPlay, 0, 0);
                
                if (!forceProgressSet)
                {
                    LevelSelectionScreen.instance.trophiesCollectedInLastPlay = 0;
                }

                worldAwards = AwardsData.getWorldByIndex(currentWorldIndex);

                progressData = worldAwards.getCurrentProgress(progressType, world.totalTrophiesCollected - LevelSelectionScreen.instance.trophiesCollectedInLastPlay);

                LevelSelectionScreen.instance.trophiesCollectedInLastPlay = 0;
                
                currentProgress = progressData.currentProgress;
                levelCount = progressData.levelCount;
                targetCount = progressData.targetCount;
                areAllAwardsUnlocked = progressData.allAwardsUnlocked;
                possibleAwardsCount = progressData.possibleAwardsCount;

                break;
            }
            
            case PROGRESS_TYPE.STAR:
            {
                // In case of partial group unlocks - the percentage shouldn't increase until partial unlock is done.
                world.addProgressDuringUnlockingPhase(0, 0, LevelSelectionScreen.instance.starsCollectedInLastPlay, 0);
                
                if (!forceProgressSet)
                {
                    LevelSelectionScreen.instance.starsCollectedInLastPlay = 0;
                }

                worldAwards = AwardsData.getWorldByIndex(currentWorldIndex);
                
                progressData = worldAwards.getCurrentProgress(progressType, world.totalStarsCollected - LevelSelectionScreen.instance.starsCollectedInLastPlay);

                LevelSelectionScreen.instance.starsCollectedInLastPlay = 0;
                
                currentProgress = progressData.currentProgress;
                levelCount = progressData.levelCount;
                targetCount = progressData.targetCount;
                areAllAwardsUnlocked = progressData.allAwardsUnlocked;
                possibleAwardsCount = progressData.possibleAwardsCount;

                break;
            }
            
            case PROGRESS_TYPE.CROWN:
            {
                // In case of partial group unlocks - the percentage shouldn't increase until partial unlock is done.
                world.addProgressDuringUnlockingPhase(0, 0, 0, LevelSelectionScreen.instance.crownsCollectedInLastPlay);
                
                if (!forceProgressSet)
                {
                    LevelSelectionScreen.instance.crownsCollectedInLastPlay = 0;
                }
                
                worldAwards = AwardsData.getWorldByIndex(currentWorldIndex);

                progressData = worldAwards.getCurrentProgress(progressType, world.totalCrownsCollected - LevelSelectionScreen.instance.crownsCollectedInLastPlay);

                LevelSelectionScreen.instance.crownsCollectedInLastPlay = 0;
                
                currentProgress = progressData.currentProgress;
                levelCount = progressData.levelCount;
                targetCount = progressData.targetCount;
                areAllAwardsUnlocked = progressData.allAwardsUnlocked;
                possibleAwardsCount = progressData.possibleAwardsCount;

                break;
            }
        }

        // A completed type shows a full bar and a single segment. That leaves no dividers, since
        // updateSeparators draws count - 1 of them.
        if (areAllAwardsUnlocked)
        {
            currentProgress = 1;
            targetCount = 1;
        }
        
        if (currentWorldIndex == 0)
        {
            log(currentProgress, world.totalKeysCollected, world.totalTrophiesCollected, world.totalStarsCollected, 
                world.totalCrownsCollected);
        }

        // These steps read the fields set above. updateTabs also reads areAllAwardsUnlocked and
        // the colors stored by setColor, so setColor has to run before this method for the tabs to
        // get the right tints.
        setProgress(currentProgress);
        
        setLevel(levelCount, possibleAwardsCount);
        updateSeparators(targetCount);
        
        updateTabs(levelCount, possibleAwardsCount);

        lastWorldIndex = currentWorldIndex;
    }

    /// <summary>
    /// Tints the fill and empty bars and keeps both colors for updateTabs, which tints collected
    /// tabs with fillColor and the rest with emptyColor. Tabs themselves are not re-tinted here.
    /// </summary>
    public void setColor(int color, int emptyColor)
    {
        fillColor = color;
        fillSprite.color = (uint)color;
        
        emptyFillSprite.color = (uint)emptyColor;

        fillSprite.update();
        fillSprite.draw();
        
        emptyFillSprite.update();
        emptyFillSprite.draw();
        
        this.fillColor = fillColor;
        this.emptyColor = emptyColor;
    }
    
    /// <summary>
    /// Maps the stored currentProgress from 0..1 onto 0..barWidth, clamped, and uses it as the
    /// fill's scaleX. With barWidth 200, a progress of 0.35 gives 70.
    /// </summary>
    public void setProgress(float percentage) 
    {
        fillSprite.scaleX = scaleclamp(currentProgress, 0, 1, 0, barWidth);
        
        fillSprite.update();
        fillSprite.draw();
    }

    /// <summary>
    /// Lets callers such as a tween drive the fill directly. The setter redraws the bar at value
    /// but leaves currentProgress alone, and the getter returns currentProgress. So reading it
    /// mid-tween still yields the last value computed by setDataFromWorld.
    /// </summary>
    public float progressExternal
    {
        set
        {
            fillSprite.scaleX = scaleclamp(value, 0, 1, 0, barWidth);
        
            fillSprite.update();
            fillSprite.draw();
        }

        get
        {
            return currentProgress;
        }
    }

    public float calculateFillBarCurrentProgress()
    {
        return currentProgress;
    }

    /// <summary>
    /// Shows collected over possible awards, e.g. 3/5.
    /// </summary>
    void setLevel(int level, int possibleAwardsCount)
    {
        countText.text = level + "/" + possibleAwardsCount;
        
        this.x = x;
        this.y = y;
    }

    /// <summary>
    /// Splits the bar into count equal segments and shows count - 1 dividers at their boundaries,
    /// each centred on its boundary and shifted 1 pixel right. With count 4 and barWidth 200, the
    /// dividers sit 50, 100 and 150 pixels from the fill's left edge. A count of 0 or 1 hides them
    /// all.
    /// </summary>
    void updateSeparators(int count)
    {
        for (int index = 0; index < seperators.Count; index++)
        {
            FlxSprite seperator = seperators[index];
            
            if (index < count - 1 && count > 0)
            {
                seperator.exists = true;
                seperator.x = fillSprite.x + (index + 1) * barWidth / count - (seperator.scaleX) * seperator.width * 0.5f + 1;
                seperator._y = fillSprite._y;
            }
            
            else
            {
                seperator.exists = false;
            }
        }
    }

    /// <summary>
    /// Lays out one tab per possible award in a row 20 pixels apart, centred on the bar with
    /// centerOffset = (barWidth - 20 * n) / 2. So 5 tabs on a 200-wide bar start 50 pixels in, at
    /// 50, 70 and so on up to 130. Tabs before collectedAwardsCount take fillColor and the rest
    /// emptyColor. The selection frame moves 4 pixels above the first uncollected tab.
    /// </summary>
    void updateTabs(int collectedAwardsCount, int possibleAwardsCount)
    {
        AwardProgressTab firstUncollectedTab = null;

        for (int index = 0; index < tabs.Count; index++)
        {
            AwardProgressTab tab  = tabs[index];
            
            tab.exists = index < possibleAwardsCount;

            if (tab.exists)
            {
                float centerOffset = (barWidth - 20 * possibleAwardsCount) * 0.5f;
                
                if (index < collectedAwardsCount)
                {
                    tab.color = (uint)fillColor;
                }
                else
                {
                    tab.color = (uint)emptyColor;

                    if (firstUncollectedTab == null)
                    {
                        firstUncollectedTab = tab;
                    }
                }

                tab.x = fillSprite.x + centerOffset + index * 20  - (tab.scaleX) * tab.width * 0.5f + 1;
                tab.y = fillSprite.y + 14;
            }
        }

        // When every shown tab is collected, the frame keeps its previous position; it is hidden
        // only when areAllAwardsUnlocked is set.
        if (firstUncollectedTab != null)
        {
            currentTabFrame._x = firstUncollectedTab._x;
            currentTabFrame.y = firstUncollectedTab.y - 4;
        }
        else
        {
            
        }
        
        if (areAllAwardsUnlocked)
        {
            currentTabFrame.exists = false;
        }
        else
        {
            currentTabFrame.exists = true;
        }
    }

    private float _x, _y;

    /// <summary>
    /// Setting x lays out the row left to right: the icon, the background 10 pixels after it, the
    /// fill inset by half of barOffset, and the count label 8 pixels past the background. Dividers
    /// and tabs are not moved here.
    /// </summary>
    public float x
    {
        get
        {
            return _x;
        }
        
        set
        {
            _x = value;
            
            icon.x = _x;
            background.x = icon.x + icon.width + 10;
            fillSprite.x = background.x + barOffset * 0.5f;
            emptyFillSprite.x = fillSprite.x;
            
            countText.x = background.x + background.width + 8;
        }
    }

    /// <summary>
    /// Setting y aligns the icon, background and bars on one top edge, with the label 2 pixels
    /// lower.
    /// </summary>
    public float y
    {
        get
        {
            return _y;
        }
        
        set
        {
            _y = value;
            
            icon._y = _y;
            countText._y = icon._y + 2;
            
            background._y = icon._y;
            
            fillSprite._y = background._y;
            emptyFillSprite.y = fillSprite.y;
        }
    }

    /// <summary>
    /// Scaled background width, which AwardsProgressionsGroup uses to space the bars.
    /// </summary>
    public float width
    {
        get
        {
            return background.width * background.scaleX;
        }
    }
}
