/// <summary>
/// The base of the trail sprites. A trail's life runs from 1 down at lifeFadeSpeed per second, and
/// its alpha is that life times alphaMult; it is killed at 0.
/// </summary>
public class TrailEffect : Effect
{
    public float alphaMult = 1f;
    public float lifeFadeSpeed = 1f;

    public new void Construct()
    {
        base.Construct();
    }

    public override void reset()
    {
        base.reset();
        this.life = 1f;
        this.alpha = this.alphaMult;
    }

    public override void update()
    {
        base.update();
        this.life -= this.lifeFadeSpeed * this.timeElapsed;
        this.alpha = this.life * this.alphaMult;
        if(this.life <= 0f)
        {
            this.kill();
        }
    }
}
