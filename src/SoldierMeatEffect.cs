/// <summary>
/// A piece of a torn-up soldier: it flies out at a random angle, spins, slows down and fades out
/// within about a second. Pooled in the static group that Game adds to its middle layer.
/// </summary>
public class SoldierMeatEffect : Effect
{
    public static FlxTypedGroupSoldierMeatEffect group;

    public new void Construct()
    {
        base.Construct();
        this.loadGraphic(Data.instance.SpriteEffectSoldierMeat, false, false, 0, 0);
    }

    public override void reset()
    {
        base.reset();
        this.life = 1f;
        this.alpha = 1f;
        this.scaleX = this.scaleY = 1f;
        this.setVelocity(60f + UMath.random() * 90f, UMath.random() * 360f);
        this.angularVelocity = this.randomRange(-360f, 360f);
    }

    public override void update()
    {
        base.update();
        // Braking by velocity·dt each frame, as ExplosionEffect does.
        this.motion_add(this.totalVelocity() * 3f * this.timeElapsed, this.getDirection() + 180f);
        this.life -= this.timeElapsed;
        this.alpha = this.life;
        if(this.life <= 0f)
        {
            this.kill();
        }
    }

    public static void CreateGroup()
    {
        group = FlxNew.Create<FlxTypedGroupSoldierMeatEffect>();
        group.Construct();
    }
}
