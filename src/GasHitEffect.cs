/*
 * Shared behaviour of gas puffs. reset picks a random size and a slow speed and parks the puff
 * off-screen. update shrinks and slows the puff and, every 0.15 s, asks the virtual create for a
 * new puff of the same kind at its position. Subclasses override create to pull from their own
 * pool; the base version returns null, and update uses its result without a check.
 */
using System.Collections.Generic;

public class GasHitEffect : Effect
{
    public float lastX;
    public float lastY;
    public float offX;
    public float offY;
    public float scaleMulti;
    protected ChanceStruct<float> animSpeeds;
    protected static Point f = new Point(6f, 6f, 0f, 0);
    public float reduceSpeed;
    protected float spawnTimer;

    public GasHitEffect()
    {
        this.lastX = 100f;
        this.lastY = 100f;
        this.scaleMulti = 1f;
        // Each instance holds its own speed table; speeds are 100 times one of 0.2 to 1, so 20 to
        // 100.
        this.animSpeeds = new ChanceStruct<float>(new List<float> { 0.2f, 0.4f, 0.6f, 0.8f, 1f }, true);
        this.reduceSpeed = 1f;
    }

    public new void Construct()
    {
        base.Construct();
    }

    public override void reset()
    {
        base.reset();
        this.scaleMulti = 1f;
        this.offX = offY;
        // The scale runs from 0.9 to 1.8, and reduceSpeed equals it, so each puff shrinks at twice
        // its starting scale per second and lives about half a second.
        this.scaleX = 0.9f * (1f + UMath.random() * 1f);
        this.scaleY = this.scaleX;
        this.reduceSpeed = this.scaleX;
        this.setVelocity(100f * animSpeeds.getRndElement(true, false), UMath.random() * 360f);
        this.spawnTimer = 0.1f;
        this.x = -300f;
        this.y = -300f;
    }

    public virtual GasHitEffect create(float centerX, float centerY)
    {
        return null;
    }

    public override void update()
    {
        base.update();
        // Puffs left at the parked -300, or moved past -100, are hidden before any shrinking.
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
        if(this.scaleX <= 0.05f || !this.exists)
        {
            this.kill();
        } else
        {
            this.spawnTimer -= this.timeElapsed;
            if(this.exists && this.spawnTimer <= 0f)
            {
                this.spawnTimer += 0.15f;
                // The coordinates passed here are overwritten right after. The child starts at 80%
                // of the current scale and at the parent's speed, turned up to 40° either way.
                var gasHitEffect = this.create(0f, 0f);
                gasHitEffect.x = this.x;
                gasHitEffect.y = this.y;
                gasHitEffect.scaleX = gasHitEffect.scaleY = this.scaleX * 0.8f;
                gasHitEffect.setVelocity(totalVelocity(), this.getDirection() + randomRange(40f, -40f));
                if(gasHitEffect.x < -100f || gasHitEffect.y < -100f)
                {
                    gasHitEffect.exists = false;
                }
            }
            if(this.exists)
            {
                // Subtracts speed times elapsed time each frame, so the puff slows steadily toward
                // a stop.
                this.motion_add(totalVelocity() * timeElapsed, this.getDirection() + 180f);
            }
        }
    }
}
