/*
 * One-shot lock explosion shown at triple size. play places it and restarts every frame of the
 * lock sprite array at 30 fps. update hides it, plays the falling-parts sound and calls the
 * callback once the animation finishes.
 */
using System;
using System.Collections.Generic;

public class LockExplosionEffect : FlxSprite
{
    private Action onFinished;

    public void Construct()
    {
        this.Construct(0f, 0f, null, false);
        this.loadGraphic(Data.instance.SpriteMissionLockExplosion, true, false, 0, 0);
        var list = new List<int>();
        for(var i = 0; i < Data.instance.SpriteMissionLockExplosion.Length; i++)
        {
            list.Add(i);
        }
        this.animation.add("normal", list, 30, false);
        this.scaleY = this.scaleX = 3f;
    }

    public void play(float midX, float midY, Action onFinished)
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
            SFX.MissionLockPartsFlyingDownOrDisappearing();
            // Called without a null check, so play must be given a callback.
            this.onFinished();
        }
    }
}
