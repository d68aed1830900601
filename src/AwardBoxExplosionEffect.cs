/*
 * One-shot explosion animation for an award box. Construct turns every entry of the sprite array
 * into one frame of a 30 fps, non-looping animation. play places the sprite and restarts the
 * animation from frame 0. update hides the sprite and runs the optional callback once the
 * animation finishes.
 */
using System;
using System.Collections.Generic;

public class AwardBoxExplosionEffect : FlxSprite
{
    private Action onFinished;

    public void Construct()
    {
        this.Construct(0f, 0f, null, false);
        this.loadGraphic(Data.instance.SpriteAwardBoxExplosionEffect, true, false, 0, 0);
        var list = new List<int>();
        for(var i = 0; i < Data.instance.SpriteAwardBoxExplosionEffect.Length; i++)
        {
            list.Add(i);
        }
        this.animation.add("normal", list, 30, false);
        // Scroll factors of 0 keep the sprite fixed on screen however the camera moves.
        this.scrollFactorX = this.scrollFactorY = 0f;
    }

    public void play(float midX, float midY, Action onFinished = null)
    {
        this._x = midX;
        this._y = midY;
        this.exists = true;
        this.animation.play("normal", true, 0);
        this.onFinished = onFinished;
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
