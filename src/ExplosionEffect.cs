/*
 * Self-propagating explosion puff. reset gives it a random size and speed and parks it off-screen,
 * and the caller then places it. update shrinks and slows the puff and, every 0.15 s, recycles
 * another puff from game.explosionEffects at its position. Each new puff runs the same update, so
 * a burst leaves a fading chain that ends as puffs shrink past 0.05.
 */
using System.Collections.Generic;

public class ExplosionEffect : Effect
{
    public float offX;
    public float offY;

    protected static Chance<string> animFrames = new Chance<string>(new List<string> { "0", "1" }, true);
    protected static ChanceStruct<float> animSpeeds = new ChanceStruct<float>(new List<float> { 0.2f, 0.4f, 0.6f, 0.8f, 1f }, true);
    protected static Point f = new Point(6f, 6f, 0f, 0);
    public float lastX = 100f;
    public float lastY = 100f;
    protected float spawnTimer;
    public float scaleMulti = 1f;
    public float reduceSpeed = 1f;

    public void Construct()
    {
        base.Construct();
        this.loadGraphic(Data.instance.SpriteExplosionEffect, true, false, 0, 0);
        this.animation.add("0", new List<int> { 0 }, 30, true);
        this.animation.add("1", new List<int> { 1 }, 30, true);
    }

    public override void reset()
    {
        base.reset();
        this.scaleMulti = 1f;
        this.offX = offY;
        // The scale runs from 0.9 to 1.8, and reduceSpeed copies it, so each puff shrinks at twice
        // its starting scale per second. A puff of 1.5 loses 3 per second and dies after about
        // 0.48 s.
        this.scaleX = 0.9f * (1f + UMath.random() * 1f);
        this.scaleY = this.scaleX;
        this.reduceSpeed = this.scaleX;
        // Speed is 300 times one of 0.2 to 1, so 60 to 300, in a random direction.
        this.setVelocity(300f * animSpeeds.getRndElement(true, false), UMath.random() * 360f);
        this.spawnTimer = 0.1f;
        this.animation.play(animFrames.getRndElement(true, false), false, 0);
        // Parked at -300, so update hides the puff unless the caller moves it after reset.
        this.x = -300f;
        this.y = -300f;
    }

    public void setAnimation(float i)
    {
    }

    public override void update()
    {
        base.update();
        // Only positions past -100 on x or y count as gone; such puffs are hidden, not killed.
        if(this.x < -100f || this.y < -100f)
        {
            this.exists = false;
            return;
        }
        if(!this.exists)
        {
            return;
        }
        this.scaleX -= this.reduceSpeed * 2f * this.timeElapsed;
        this.scaleY = this.scaleX;
        if(this.scaleX <= 0.05f || !this.exists )
        {
            this.kill();
        } else
        {
            this.spawnTimer -= this.timeElapsed;
            if(this.exists && this.spawnTimer <= 0f)
            {
                // Adding to the timer rather than setting it keeps the leftover time, so spawns
                // stay on a 0.15 s rhythm.
                this.spawnTimer += 0.15f;
                var explosionEffect = game.explosionEffects.recycleFromThis(0);
                if(!explosionEffect._constructed)
                {
                    explosionEffect.Construct();
                }
                explosionEffect.reset();
                explosionEffect.x = this.x;
                explosionEffect.y = this.y;
                // Children start at 80% of the parent's current scale but keep the reduceSpeed
                // their own reset picked.
                explosionEffect.scaleX = explosionEffect.scaleY = this.scaleX * 0.8f;
                explosionEffect.setVelocity(totalVelocity(), this.getDirection() + randomRange(40f, -40f));
                if(explosionEffect.x < -100f || explosionEffect.y < -100f)
                {
                    explosionEffect.exists = false;
                }
            }
            if(this.exists)
            {
                // Pushing against the motion by speed times elapsed time removes that fraction of
                // the speed each frame: at 300 and 1/60 s, speed drops by 5.
                this.motion_add(totalVelocity() * timeElapsed, this.getDirection() + 180f);
            }
        }
    }
}
