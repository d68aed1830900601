/// <summary>
/// A spent cartridge case thrown out of a gun: it flies off spinning, slows down and fades out
/// within about 0.7 s.
/// </summary>
public class Shell : Effect
{
    public new void Construct()
    {
        base.Construct();
        this.loadGraphic(Data.instance.SpriteDotcccc00, false, false, 0, 0);
    }

    public override void reset()
    {
        base.reset();
        this.life = 1f;
        this.alpha = 1f;
        this.scaleX = 4f;
        this.scaleY = 2f;
        this.setVelocity(80f + UMath.random() * 60f, UMath.random() * 360f);
        this.angularVelocity = this.randomRange(-720f, 720f);
    }

    public override void update()
    {
        base.update();
        this.motion_add(this.totalVelocity() * 3f * this.timeElapsed, this.getDirection() + 180f);
        this.life -= 1.5f * this.timeElapsed;
        this.alpha = this.life;
        if(this.life <= 0f)
        {
            this.kill();
        }
    }
}
