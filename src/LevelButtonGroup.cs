/*
 * A level-select button that reads a level's unlock rule and saved progress, positions a 3D
 * background card relative to camera scroll, and turns mouse hover and press-release into
 * selection and clicks. Construct loads everything and then calls the virtual setupGraphics, which
 * subclasses use to build visuals and may call add3DBackground. Each update re-places the card,
 * advances any pending slide-left or slide-up animation, and runs hover detection. Hover detection
 * is shared across all buttons in LevelSelectionScreen.buttonsGroupsList: one scan per frame picks
 * the nearest button under the mouse, and the static lastTargetButton remembers it so the previous
 * one can be deselected.
 */
using UnityEngine;

public class LevelButtonGroup : FlxGroup
{
    public LevelButtonData totalData;
    public LevelButtonGroupWorld parentWorld;
    public LevelData data;
    protected bool forceUnlock;
    public UNLOCK_TYPE unlockType;
    public UnlockChecker unlockChecker;

    public int trophiesRequiredForUnlock;
    public int trophiesLeftForUnlock;
    public bool hasUpgrade = false;
    public bool skipAutoSelectAfterUnlock = false;

    public int currentTrophies;
    public int lastTrophies;
    public int currentStars;
    public int lastStars;
    public int currentCrowns;
    public int lastCrowns;
    public int currentKeys;
    public int lastKeys;

    FlxSprite background3DCard;
    protected FlxSprite iconTypeSprite;

    protected int rank;
    
    protected float _x, _y;

    public bool wasMouseJustPressedWhenInside = false;
    float distanceTraveled = 0f;
    Point lastMousePosition = new Point(0, 0, 0, 0);
    /// <summary>
    /// Shared by every instance so that only the first button updated in a frame runs the full
    /// hover scan.
    /// </summary>
    static int overlapCurrentFrameCheck = -4343;

    public LevelButtonGroup() : base()
    {

    }

    /// <summary>
    /// Must run before the button is drawn or updated, since the unlock checker, progress counters
    /// and graphics are all set up here.
    /// </summary>
    public void Construct(float x, LevelButtonData totalData, bool forceUnlock = false)
    {
        Construct();

        this.forceUnlock = forceUnlock;
        this.totalData = totalData;
        this.data = totalData.levelData;
        this.name = data.name;
        this.unlockChecker = totalData.unlockChecker;
        unlockType = totalData.unlockType;
        trophiesRequiredForUnlock = totalData.trophiesRequiredForUnlock;
        hasUpgrade = totalData.hasUpgrade;

        // Only one of these three branches applies; other unlock types leave trophiesLeftForUnlock
        // unchanged. The remaining count is the requirement minus the screen's last total, e.g. 30
        // required stars with 12 collected gives 18, and it goes negative once the total passes
        // the requirement.
        if(unlockType == UNLOCK_TYPE.Trophy)
        {
            trophiesLeftForUnlock = this.trophiesRequiredForUnlock - LevelSelectionScreen.instance.totalTrophiesLast;
            this.totalData.trophiesLeftForUnlock = this.trophiesLeftForUnlock;
        }

        if(unlockType == UNLOCK_TYPE.Star)
        {
            trophiesLeftForUnlock = this.trophiesRequiredForUnlock - LevelSelectionScreen.instance.totalStarsCollectedLast;
            this.totalData.trophiesLeftForUnlock = this.trophiesLeftForUnlock;
        }

        if(unlockType == UNLOCK_TYPE.Crown)
        {
            trophiesLeftForUnlock = this.trophiesRequiredForUnlock - LevelSelectionScreen.instance.totalCrownsCollectedLast;
            this.totalData.trophiesLeftForUnlock = this.trophiesLeftForUnlock;
        }

        // Info of level progress
        lastTrophies = saveData.read<int>(SaveData.HIGHSCORE_TROPHIES_COUNT_LAST + name);
        lastStars    = saveData.read<int>(SaveData.HIGHSCORE_STARS_COUNT_LAST    + name);
        lastCrowns   = saveData.read<int>(SaveData.HIGHSCORE_CROWNS_COUNT_LAST   + name);
        lastKeys     = saveData.read<int>(SaveData.HIGHSCORE_KEYS_COUNT_LAST     + name);

        currentTrophies = saveData.read<int>(SaveData.HIGHSCORE_TROPHIES_COUNT + name);
        currentStars    = saveData.read<int>(SaveData.HIGHSCORE_STARS_COUNT    + name);
        currentCrowns   = saveData.read<int>(SaveData.HIGHSCORE_CROWNS_COUNT   + name);
        currentKeys     = saveData.read<int>(SaveData.HIGHSCORE_KEYS_COUNT     + name);

        //============================================
        //---- PATCH TO UNLOCK SCORE MODE LEVELS -----
        if(Const.UNLOCK_SCORE_MODE_IN_ALL_LEVELS)
        {
            // Change to just completed in single level menu
            lastTrophies = currentTrophies = 3;
            lastKeys = currentKeys = 0;
            saveData.save(SaveData.HIGHSCORE_TROPHIES_COUNT_LAST +  name, 3);
            saveData.save(SaveData.HIGHSCORE_TROPHIES_COUNT      +  name, 3);
        }
        //---- END PATCH TO UNLOCK SCORE MODE LEVELS ----
        //============================================

        
        unlockChecker.Construct(name, totalData);
        rank = saveData.read<int>(SaveData.LEVEL_RANK + data.dataName);

        setupGraphics();

        // Assigning through the x and y setters also places the 3D card if setupGraphics created
        // one; y is fixed at 74.
        this.x = x;
        this.y = 74;
    }

    /// <summary>
    /// Hides the button unconditionally; it does not check the parent world itself.
    /// </summary>
    public void HideIfParentWorldLocked()
    {
        visible = false;
    }

    /// <summary>
    /// The card is added to the screen's shared 3D background layer rather than to this group, so
    /// it is drawn in that layer's order.
    /// </summary>
    protected void add3DBackground(UnityEngine.Sprite gfx)
    {
        background3DCard = FlxNew.Create<FlxSprite>(false);
        background3DCard.Construct(0, 0, null, false);
        background3DCard.loadGraphic(gfx);
        LevelSelectionScreen.instance.backgrounds3DLayer.add(background3DCard);
    }

    protected virtual void setupGraphics()
    {

    }

    public virtual void playShineEffect()
    {

    }

    public void startAnimations()
    {
        checkAnimations();
    }

    protected virtual void checkAnimations()
    {

    }

    public virtual void onWon()
    {

    }

    public bool isUnlocked
    {
        get
        {
            // A level that the checker reports as just unlocked still counts as locked here until
            // that flag clears; forceUnlock overrides both.
            return (unlockChecker.isUnlocked && !unlockChecker.isJustUnlocked) || forceUnlock;
        }
    }

    public override void update()
    {
        base.update();

        // Repeated every frame because the card's placement depends on camera scroll, which
        // changes without x changing. The button's centre on screen is passed to scaleclamp with
        // the range -280 to FlxG.height + 280 and the end values x + 10 and x - 10, and the card
        // is then centred on the button's width.
        if (background3DCard != null)
        {
            const float slack = 10;
            const float truncationPoint = 280;
            float cameraToLevel = x + width * 0.5f - camera.scrollX * scrollFactorX;
            background3DCard.x = scaleclamp(cameraToLevel, -truncationPoint, FlxG.height + truncationPoint, x + slack, x - slack);

            float halfB3DC = background3DCard.width * 0.5f;
            float halfWidth = width * 0.5f;
            background3DCard.x += halfWidth - halfB3DC;
        }


        //-- Param Button Card Y Axis --
        if (background3DCard != null)
        {
            background3DCard._y = y + height * 0.5f;
        }

        // The slide speed is eased by UTween.backIn of the accumulated time. When a step
        // overshoots, it is trimmed to land exactly: with 5 left and a step of 8, toMoveX becomes
        // -3, the step becomes 5 and toMoveX becomes 0.
        if (toMoveX != 0)
        {
            moveCloserTotalTime += timeElapsed;
            float moveX = (4000f * UTween.backIn(moveCloserTotalTime, 1) * timeElapsed);
            toMoveX -= moveX; // Restante a mover
            
            if(toMoveX < 0)
            {
                moveX += toMoveX;
                toMoveX = 0;
            }
            
            this.x -= moveX;
        }

        // When the upward slide set by removeFromScreen finishes, the button takes itself out of
        // the list and stops existing.
        if(toMoveY != 0)
        {
            moveUpwardsTotalTime += timeElapsed;
            float moveY = (8000 * UTween.quadIn(moveUpwardsTotalTime, 1) * timeElapsed);
            toMoveY -= moveY;
            
            if(toMoveY < 0)
            {
                moveY += toMoveY;
                toMoveY = 0;
                
                LevelSelectionScreen.instance.buttonsGroupsList.Remove(this);
                exists = false;
            }

            this.y -= moveY;
        }

        //------------

        if(FlxG.mouse.movedOnScreenSinceLastFrame() && LevelSelectionScreen.instance.isInteractionEnabled() && forceUnlock == false)
        {
            checkIsOverlapped();
        }

        if(isUnlocked == true && forceUnlock == false)
        {
            // A press inside the button starts tracking how far the pointer travels, so that a
            // drag can be told apart from a click.
            if(FlxG.mouse.justPressed && isOverlapped)
            {
                wasMouseJustPressedWhenInside = true;
                lastMousePosition = new Point(FlxG.mouse.screenX, FlxG.mouse.screenY, 0, 0);
                distanceTraveled = 0;
            }

            if(isOverlapped && wasMouseJustPressedWhenInside)
            {
                distanceTraveled += PH.distance(lastMousePosition.x, lastMousePosition.y, FlxG.mouse.screenX, FlxG.mouse.screenY);
                lastMousePosition.x = FlxG.mouse.screenX;
                lastMousePosition.y = FlxG.mouse.screenY;
                // A release after less than 20 pixels of travel counts as a click. Before the
                // click handler runs, the keyboard velocity is raised so that targetScrollX plus
                // velocity equals the button's centre minus half the camera height: a centre of
                // 900, a half height of 240 and a current sum of 500 add 160.
                if(distanceTraveled < 20 &&  FlxG.mouse.justReleased)
                {
                    LevelSelectionScreen.instance.navigationByKeyboardVelocity += (x + width * 0.5f - FlxG.camera.height * 0.5f - (LevelSelectionScreen.instance.targetScrollX + LevelSelectionScreen.instance.navigationByKeyboardVelocity));
                    onButtonClicked();
                }
                // Travelling more than 20 pixels turns the gesture into a drag, and the button
                // will no longer click on release.
                if(distanceTraveled > 20)
                {
                    wasMouseJustPressedWhenInside = false;
                }
            }

            // Any press or release outside the button drops a pending click.
            if(wasMouseJustPressedWhenInside && (!isOverlapped))
            {
                if(FlxG.mouse.justPressed || FlxG.mouse.justReleased)
                {
                    wasMouseJustPressedWhenInside = false;
                }
            }
        }
    }

    public virtual void onButtonClicked()
    {
        
    }

    public float distanceTo(float x, float y)
    {
        return PH.distance(x, y, this.midX, this.midY);
    }

    public bool overlapsPoint(Point point, bool InScreenSpace = false, FlxCamera camera = null, bool ignoreScale = false)
    {
        // Uses strict bounds and only the point's x and y; the remaining parameters are ignored.
        // With the base width and height of 0, no point is ever inside.
        return (point.x > x)&&(point.x < x + width)&&(point.y > y)&&(point.y < y + height);
    }

    public bool isOverlapped
    {
        get { return _isOverlapped; }
        set { _isOverlapped = value; }
    }

    bool _isOverlapped = false;

    public float toMoveX, moveCloserTotalTime;
    public float moveUpwardsTotalTime;
    public float toMoveY;
    
    /// <summary>
    /// Starts an upward slide far enough to move the button past its own height plus 100, and
    /// pushes every button after it in the list to slide left by this button's width plus 56 to
    /// close the gap.
    /// </summary>
    public void removeFromScreen()
    {
        toMoveY = y + height + 100;
        moveUpwardsTotalTime = 0;

        bool shouldShift = false;
        foreach(LevelButtonGroup lbg in LevelSelectionScreen.instance.buttonsGroupsList)
        {
            if(lbg == this)
            {
                shouldShift = true;
            }
            else
            if(lbg != this && shouldShift)
            {
                lbg.toMoveX += width + 56;
                lbg.moveCloserTotalTime = 0;
            }
        }

        // Removed right away so later hover scans and index-based selection skip it while it
        // animates out.
        LevelSelectionScreen.instance.buttonsGroupsList.Remove(this);
    }

    public static LevelButtonGroup lastTargetButton;

    /// <summary>
    /// The play icon is shown above the target only for an unlocked mission button that is not the
    /// last selected mission group; otherwise it is hidden. The previously targeted button is
    /// deselected before the target is recorded.
    /// </summary>
    public void onSelected(LevelButtonGroup targetButton)
    {
        targetButton.isOverlapped = true;
        LevelSelectionScreen.instance.playerCursor.isOverlapingButton = true; //change cursor state to clickle
        targetButton.onMouseOverlapping();

        if(targetButton.isUnlocked && targetButton is LevelButtonGroupMission && targetButton != LevelSelectionScreen.instance.lastSelectedMissionGroup)
        {
            LevelSelectionScreen.instance.playIcon.exists = true;
            LevelSelectionScreen.instance.playIcon._x = targetButton.midX;
            LevelSelectionScreen.instance.playIcon.y = targetButton.y - LevelSelectionScreen.instance.playIcon.height - 2;
        }
        else
        {
            LevelSelectionScreen.instance.playIcon.exists = false;
        }

        if(lastTargetButton != targetButton && lastTargetButton != null)
        {
            lastTargetButton.onDeselected(lastTargetButton);
            lastTargetButton.onMouseOutside();
        }

        lastTargetButton = targetButton;
    }

    public void onDeselected(LevelButtonGroup button)
    {
        button.isOverlapped = false;
        button.onMouseOutside();
    }

    /// <summary>
    /// The hover sound plays only on the transition into hover, because wasOverlapped stays true
    /// until onMouseOutside clears it.
    /// </summary>
    protected virtual void onMouseOverlapping()
    {
        if(wasOverlapped == false)
        {
            playSFXonOverlap();
        }

        wasOverlapped = true;
    }

    bool wasOverlapped = false;

    protected virtual void onMouseOutside()
    {
        wasOverlapped = false;
    }

    protected void checkIsOverlapped()
    {
        // The frame stamp limits the scan to one per frame even though every button's update can
        // call this method.
        if(overlapCurrentFrameCheck != gameFrame)
        {
            overlapCurrentFrameCheck = gameFrame;

            // The scan keeps the nearest button, by distance to midX and midY, whose rectangle
            // contains the mouse's world position. Buttons that fail the test are deselected in
            // the loop, and the chosen button's list index becomes both the selected and the last
            // selected mission index.
            float currentSmallestDistance = Mathf.Pow(10,8);
            float maxConsideredDistance = Mathf.Pow(10,4);
            LevelButtonGroup selectedButton = null;
            for(int i = 0; i < LevelSelectionScreen.instance.buttonsGroupsList.Count; i++)
            {
                LevelButtonGroup lb = LevelSelectionScreen.instance.buttonsGroupsList[i];
                float distance = lb.distanceTo(FlxG.mouse.x, FlxG.mouse.y);

                if(distance < currentSmallestDistance
                    && lb.overlapsPoint(FlxG.mouse.getWorldPosition(null, null), false, null, true))
                {
                    currentSmallestDistance = distance;
                    selectedButton = lb;
                    LevelSelectionScreen.instance.selectedMissionIndex = LevelSelectionScreen.instance.lastSelectedMissionIndex = i;
                    LevelSelectionScreen.instance.selectedRow = 0;
                }else{
                    this.onDeselected(lb);
                }
            }

            // With no button under the mouse, only the play icon is hidden; lastTargetButton is
            // left as it was.
            if(selectedButton != null)
            {
                this.onSelected(selectedButton);
            }else{
                LevelSelectionScreen.instance.playIcon.exists = false;
            }

        }
    }

    void playSFXonOverlap()
    {
        // Locked and unlocked buttons play different hover sounds.
        if(isUnlocked)
        {
            SFX.ButtonHovers();
        }
        else
        {
            SFX.ButtonLockedHovers();
        }

    }

    protected virtual void setupLockedUI()
    {

    }

    /// <summary>
    /// The base midpoint is just the top-left corner; subclasses with a real size can override it
    /// so distance ranking uses the centre.
    /// </summary>
    public virtual float midX
    {
        get
        {
            return x;
        }
    }

    public virtual float midY
    {
        get
        {
            return y;
        }
    }

    public virtual float width
    {
        get { return 0; }
    }

    public virtual float height
    {
        get { return 0; }
    }

    public virtual float x
    { 
        get
        {
            return _x;
        }

        // The 3D card is re-placed on every assignment with the same calculation that update uses,
        // so moves made between frames show at once.
        set
        {
            _x = value;
            
            if(background3DCard != null)
            {
                const float slack = 10;
                const float truncationPoint = 280;
                float cameraToLevel = x + width * 0.5f - camera.scrollX * scrollFactorX;
                background3DCard.x = scaleclamp(cameraToLevel, -truncationPoint, FlxG.height + truncationPoint, x + slack, x - slack);

                float halfB3DC = background3DCard.width * 0.5f;
                float halfWidth = width * 0.5f;
                background3DCard.x += halfWidth - halfB3DC;
            }
        }

    }

    public virtual float y
    {
        get{ return _y; }

        // The card's vertical position is kept at the button's vertical centre.
        set
        {
            _y = value;
            
            if(background3DCard != null)
            {
                background3DCard._y = y + height * 0.5f;
            }
        }
    }
}
