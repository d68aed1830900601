/// <summary>
/// A splash ring that grows from a small scale to endScale at growSpeed per second, fading out over
/// the second half of its growth. Game.createWaterSplash sets endScale and growSpeed after reset.
/// </summary>
public class WaterSplash : Effect
{
    public float endScale = 1f;
    public float growSpeed = 1f;

    public new void Construct()
    {
        base.Construct();
        this.loadGraphic(Data.instance.SpriteWaterSplash, false, false, 0, 0);
        this.shakesOpposite = false;
    }

    public override void reset()
    {
        base.reset();
        this.scaleX = this.scaleY = 0.1f;
        this.alpha = 1f;
        this.angle = UMath.random() * 360f;
        this.velocity.x = this.velocity.y = 0f;
        this.endScale = 1f;
        this.growSpeed = 1f;
    }

    public override void update()
    {
        base.update();
        this.scaleX += this.growSpeed * this.timeElapsed;
        this.scaleY = this.scaleX;
        this.alpha = this.scaleclamp(this.scaleX, this.endScale * 0.5f, this.endScale, 1f, 0f);
        if(this.scaleX >= this.endScale)
        {
            this.kill();
        }
    }
}
