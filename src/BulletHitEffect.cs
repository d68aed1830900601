/// <summary>
/// Base for hit sparks. reset restores full scale and a random drift of up to 50 in any direction.
/// update shrinks the scale by shrinkSpeed per second and kills the sprite once the scale drops
/// below zero; at the default 4.5 that takes about 0.22 s.
/// </summary>
public class BulletHitEffect : Effect
{
    public float shrinkSpeed = 4.5f;
    protected float lifeX = 1f;

    public new void Construct()
    {
        base.Construct();
    }

    public override void reset()
    {
        base.reset();
        this.lifeX = 1f;
        this.scaleY = this.scaleX = 1f;
        this.setVelocity(UMath.random() * 50f, UMath.random() * 360f);
    }

    public override void update()
    {
        base.update();
        this.scaleX -= this.shrinkSpeed * this.timeElapsed;
        // Both axes share one scale value.
        this.scaleY = this.scaleX;
        if(this.scaleX < 0f)
        {
            this.kill();
        }
    }
}
