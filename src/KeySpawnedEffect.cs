/*
 * One-shot key-spawn animation. Construct turns each entry of the key sprite array into a frame of
 * one 30 fps, non-looping animation, so 15 frames play in half a second. play places the sprite
 * and restarts the animation. update hides the sprite and calls the optional callback when the
 * animation ends.
 */
using System;
using System.Collections.Generic;

public class KeySpawnedEffect : FlxSprite
{
    private Action onFinished;

    public void Construct()
    {
        this.Construct(0f, 0f, null, false);
        this.loadGraphic(Data.instance.SpriteKeySpawnedEffect, true, false, 0, 0);
        var list = new List<int>();
        for(var i = 0; i < Data.instance.SpriteKeySpawnedEffect.Length; i++)
        {
            list.Add(i);
        }
        this.animation.add("normal", list, 30, false);
    }

    public void play(float midX, float midY, Action onFinished = null)
    {
        this._x = midX;
        this._y = midY;
        this.exists = true;
        // Forcing a restart from frame 0 lets the same instance replay at once.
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
