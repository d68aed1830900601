/*
 * Builds the awards strip at the top of the level selection screen: a rank frame showing the total
 * awards count, and four progress bars for keys, trophies, stars and crowns placed left to right.
 * setCurrentWorld first tints every bar with the palette of the current world index, then has each
 * bar reload its counts from the shared world object. The rank text is refreshed on every update.
 */
using UnityEngine;
using DG.Tweening;
using Flixel;

public class AwardsProgressionsGroup : FlxGroup
{
    FlxSprite frameBackground;

    float x, y;
    
    public GameText rankText;
    
    public AwardsProgressionBarGroup keyBar;
    public AwardsProgressionBarGroup trophyBar;
    public AwardsProgressionBarGroup starBar;
    public AwardsProgressionBarGroup crownBar;

    private float distanceBetweenBars = 40;

    LevelButtonGroupWorld world;
    int currentWorldIndex;

    int worldIndexCounter = 0;

    float currentX;

    LevelButtonGroupWorld currentWorld;

    public AwardsProgressionsGroup() : base()
    {

    }
    
    /// <summary>
    /// Bars start distanceBetweenBars to the right of the frame background's x. The closing
    /// setCurrentWorld call is forced, so the bars first show progress without the counts from the
    /// last play.
    /// </summary>
    public void Construct(LevelButtonGroupWorld world, int currentWorldIndex) 
    {
        Construct(0);

        this.currentWorldIndex = currentWorldIndex;
        this.world = world;

        scrollFactorY = scrollFactorX = 0;

        frameBackground = FlxNew.Create<FlxSprite>();
        frameBackground.Construct(0, 0, null, false);

        frameBackground.loadGraphic(Data.instance.SpriteAwardsProgressionBackground, false, false, 0, 0);
        frameBackground._x = FlxG.center;
        frameBackground.y = 13;
        
        x = frameBackground.x;
        y = frameBackground.y;

        currentX = x + distanceBetweenBars;

        FlxSprite rankFrame = FlxNew.Create<FlxSprite>();
        rankFrame.Construct(0, 0, null, false);

        rankFrame.loadGraphic(Data.instance.SpriteRankFrame, false, false, 0, 0);
        add(rankFrame);

        rankFrame._x = FlxG.center;
        rankFrame.y = 12;
        rankFrame.scaleX = rankFrame.scaleY = 1.1f;

        rankText = FlxNew.CreateText<GameText>();
        rankText.Construct(0, 18, FlxG.height, string.Empty, 24, "center", 0xF9B812, Data.FontBombard);

        rankText.blend = null;
        rankText.addFilter(4f, 90, 0, 1f, 0f, 0f, 1f, 0f);

        add(rankText);

        // Key 
        
        keyBar = addBar(PROGRESS_TYPE.KEY, Data.instance.SpriteMapUIKeyIcon, -15);
        
        trophyBar = addBar(PROGRESS_TYPE.TROPHY, Data.instance.SpriteMapUITrophyIcon, -25);
        
        starBar = addBar(PROGRESS_TYPE.STAR, Data.instance.SpriteMapUIStarIcon, 100);
        
        crownBar = addBar(PROGRESS_TYPE.CROWN, Data.instance.SpriteMapUICrownIcon, -20);
        
        setCurrentWorld(true);
    }

    /// <summary>
    /// The offset moves this bar and is also added to currentX, so it shifts every later bar too.
    /// With currentX at x + 40, the key bar's -15 places it at x + 25 and advances currentX by its
    /// width plus 65. Each bar's worldIndex is its creation order, 0 to 3.
    /// </summary>
    private AwardsProgressionBarGroup addBar(PROGRESS_TYPE progressType, Sprite iconSprite, float offset = 0)
    {
        AwardsProgressionBarGroup pb = FlxNew.Create<AwardsProgressionBarGroup>(false);
        pb.Construct(
            progressType,
            iconSprite,
            worldIndexCounter,
            currentX + offset,
            frameBackground._y - 6);
        
        add(pb);
        
        worldIndexCounter++;
        
        currentX += pb.width + distanceBetweenBars + 40 + offset;
        
        return pb;
    }

    /// <summary>
    /// rankText is rewritten every frame from AwardsData.totalAwardsCollected.
    /// </summary>
    public override void update()
    {
        base.update();

        rankText.text = AwardsData.totalAwardsCollected.ToString();
    }

    /// <summary>
    /// Each world index from 0 to 3 has its own fill and empty colors; any other index keeps the
    /// current ones. Colors are set before the data so that updateTabs tints the tabs with the new
    /// palette.
    /// </summary>
    public void setCurrentWorld(bool forceProgressSet = false)
    {
        switch (currentWorldIndex)
        {
            case 0:
            {
                setUIColorDependingOnTheWorld(0xF7B830, 0x744736, 0xFFE466);
                break;
            }

            case 1:
            {
                setUIColorDependingOnTheWorld(0x86A320, 0x244D34, 0xBBC405);
                break;
            }

            case 2:
            {
                setUIColorDependingOnTheWorld(0x8A4D71, 0x363C58, 0xC9838A);
                break;
            }

            case 3:
            {
                setUIColorDependingOnTheWorld(0x5A7B85, 0x4E5354, 0xA7C8C9);
                break;
            }
        }

        setDataFromWorld(forceProgressSet);
    }

    /// <summary>
    /// Unforced refresh: last-play counts are cleared before progress is computed, so the bars show
    /// the full totals.
    /// </summary>
    public void updateCurrentWorldProgress()
    {
        setCurrentWorld();
    }

    private void setUIColorDependingOnTheWorld(int color, int emptyColor, int lightColor)
    {
        keyBar.setColor(color, emptyColor);
        trophyBar.setColor(color, emptyColor);
        starBar.setColor(color, emptyColor);
        crownBar.setColor(color, emptyColor);
    }

    /// <summary>
    /// Every bar reads the same world and index; the progress type stored in each bar picks which
    /// totals it uses.
    /// </summary>
    public void setDataFromWorld(bool forceProgressSet = false)
    {
        keyBar.setDataFromWorld(world, currentWorldIndex, forceProgressSet);
        trophyBar.setDataFromWorld(world, currentWorldIndex, forceProgressSet);
        starBar.setDataFromWorld(world, currentWorldIndex, forceProgressSet);
        crownBar.setDataFromWorld(world, currentWorldIndex, forceProgressSet);
    }
}
