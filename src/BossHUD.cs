/*
 * Builds a boss panel that stays fixed on screen, made of four stacked sprites, and draws a health
 * bar passed in from outside on top of it. Construct must run before draw: it creates the sprites,
 * adds them to the group and puts them all on one anchor, and draw renders the group and then the
 * bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossHUD : FlxGroup
{
    public HealthBar bossHealthBar;
    
    private FlxSprite background;
    private FlxSprite portrait;
    private FlxSprite bossFrame;
    private FlxSprite portraitBackground;
    
    public void Construct(int bossIndex, HealthBar healthbar)
    {
        Construct();
        // A zero scroll factor keeps the panel still on screen while the camera moves.
        scrollFactorX = scrollFactorY = 0f;
        bossHealthBar = healthbar;
        
        //Background
        background = FlxNew.Create<FlxSprite>();
        background.Construct();
        background.loadGraphic(Data.instance.SpriteBossFrame);
        add(background);
        
        //Inner Portrait Frame Background
        portraitBackground = FlxNew.Create<FlxSprite>();
        portraitBackground.Construct();
        portraitBackground.loadGraphic(Data.instance.SpriteBossPortraitFrameInnerBackground);
        add(portraitBackground);
        
        //Boss Portrait
        portrait = FlxNew.Create<FlxSprite>();
        portrait.Construct();
        portrait.loadGraphic(Data.instance.SpriteBossPortrait[bossIndex]);
        add(portrait);
        
        //Boss Frame (Overlay)
        bossFrame = FlxNew.Create<FlxSprite>();
        bossFrame.Construct();
        bossFrame.loadGraphic(Data.instance.SpriteBossPortraitFrame);
        add(bossFrame);
        
        // Every sprite copies the background's anchor, so the images themselves must line up from
        // the same origin.
        background._x = FlxG.center;
        background.y = -10;
        bossFrame._x = background.x;
        bossFrame._y = background._y;
        portraitBackground._x = bossFrame._x;
        portraitBackground._y = bossFrame._y;
        portrait._x = bossFrame._x;
        portrait._y = bossFrame._y;
    }
    
    public override void draw()
    {
        base.draw();
        
        // The bar is not a member of the group, so it is drawn here after the sprites. Without a
        // bar, only the panel is drawn.
        if (bossHealthBar != null)
            bossHealthBar.draw();
    }
}
