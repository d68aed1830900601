/*
 * A pooled crown sprite flies in a straight line from a start point to a target in screen space,
 * fading out near the end, then hides itself and calls onDestinationReached. spawn recycles an
 * instance from the static group, so CreateGroup must run first. A positive delay holds the sprite
 * still and undrawn until the delay runs out.
 */
using UnityEngine;

using DG.Tweening;

public class CrownFlyingEffect : FlxSprite
{
    float life = 0;

    public float maxLife = 1;
    
    public System.Action onDestinationReached;

    float startX, startY;
    float targetX, targetY;

    public float startScale = 1.5f;

    float delay = 0;

    public static FlxTypedGroupCrownFlyingEffect group;

    public CrownFlyingEffect() : base()
    {
    }

    public void Construct()
    {
        Construct(0, 0, null, false);

        loadGraphic(Data.instance.SpriteMapUICrownIcon, false, false, 0, 0);

        shakesOpposite = false;
        scrollFactorX = scrollFactorY = 0;
    }

    /// <summary>
    /// reset runs before the delay is stored, since reset sets delay to -1; the default of -1 means
    /// the flight starts at once.
    /// </summary>
    public static CrownFlyingEffect spawn(float startX, float startY, float targetX, float targetY, int index, System.Action onDestinationReached, float maxLife, float delay = -1)
    {
        CrownFlyingEffect cosmeticLevel = group.recycleFromThis(0);

        if (!cosmeticLevel._constructed)
        {
            cosmeticLevel.Construct();
        }

        cosmeticLevel.reset();
        
        cosmeticLevel.start(startX, startY, targetX, targetY);
        
        cosmeticLevel.onDestinationReached = onDestinationReached;

        cosmeticLevel.maxLife = maxLife;

        cosmeticLevel.delay = delay;
        
        return cosmeticLevel;
    }
    
    public void start(float startX, float startY, float targetX, float targetY)
    {
        this.startX = startX;
        this.startY = startY;

        this.targetX = targetX;
        this.targetY = targetY;

        _x = startX;
        _y = startY;
    }

    public override void reset()
    {
        base.reset();
        
        life = 0;
        delay = -1;
    }

    /// <summary>
    /// life grows at twice the elapsed time, so the flight takes maxLife / 2 seconds. With maxLife
    /// 1 it lasts 0.5 s, and alpha falls from 1 to 0 between life 0.55 and 1.
    /// </summary>
    public override void update()
    {
        if (delay > 0)
        {
            delay -= timeElapsed;

            return;
        }
        
        base.update();

        life += 2 * timeElapsed;

        _x = scaleclamp(life, 0, maxLife, startX, targetX);
        _y = scaleclamp(life, 0, maxLife, startY, targetY);
        
        alpha = scaleclamp(life, maxLife * 0.55f, maxLife, 1, 0);

        // The callback is invoked directly, so spawn needs a non-null onDestinationReached.
        if (life > maxLife)
        {
            exists = false;
            
            onDestinationReached();

            FlxG.state.removeFromActiveExclusivityList(this);
        }
    }
    
    public override void draw()
    {
        if (delay <= 0)
        {
            base.draw();
        }
    }

    public static void CreateGroup()
    {
        group = FlxNew.Create<FlxTypedGroupCrownFlyingEffect>();
        group.Construct(0);
    }
}

public class FlxTypedGroupCrownFlyingEffect : FlxTypedGroup<CrownFlyingEffect>
{
}
