/*
 * One-shot additive shine animation. play positions the sprite, restarts every frame of the shine
 * array at 30 fps, stores an optional callback and plays the mission-card sound. update hides the
 * sprite and calls the callback when the animation ends.
 */
using System;
using System.Collections.Generic;

public class AwardShiningEffect : FlxSprite
{
    private Action onFinished;

    public void Construct()
    {
        this.Construct(0f, 0f, null, false);
        this.loadGraphic(Data.instance.SpriteShineEffect, true, false, 0, 0);
        var list = new List<int>();
        for(var i = 0; i < Data.instance.SpriteShineEffect.Length; i++)
        {
            list.Add(i);
        }
        // Additive blending brightens what lies behind the sprite instead of covering it.
        this.blend = BlendModes.BlendMode.ADD;
        this.animation.add("normal", list, 30, false);
    }

    public void play(float midX, float midY, Action onFinished = null)
    {
        this._x = midX;
        this._y = midY;
        this.exists = true;
        this.animation.play("normal", true, 0);
        this.onFinished = onFinished;
        SFX.MissionCardAvailable();
    }

    public override void update()
    {
        base.update();
        if(this.animation.get_finished())
        {
            this.exists = false;
            if(this.onFinished != null)
            {
                this.onFinished();
            }
        }
    }
}
