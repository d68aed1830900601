/// <summary>
/// A blood splat left where a soldier or ally dies. It pops up to full size in about 0.1 s at a
/// random angle, then fades out over 2 s. Pooled in the static group that Game adds to its middle
/// layer.
/// </summary>
public class SoldierBloodSplatEffect : Effect
{
    public static FlxTypedGroupSoldierBloodSplatEffect group;

    public new void Construct()
    {
        base.Construct();
        this.loadGraphic(Data.instance.SpriteEffectBloodSplat, false, false, 0, 0);
    }

    public override void reset()
    {
        base.reset();
        this.life = 1f;
        this.alpha = 1f;
        this.scaleX = this.scaleY = 0.2f;
        this.angle = UMath.random() * 360f;
        this.velocity.x = this.velocity.y = 0f;
    }

    public override void update()
    {
        base.update();
        if(this.scaleX < 1f)
        {
            this.scaleX = UMath.min(1f, this.scaleX + 8f * this.timeElapsed);
            this.scaleY = this.scaleX;
        }
        this.life -= 0.5f * this.timeElapsed;
        this.alpha = this.life;
        if(this.life <= 0f)
        {
            this.kill();
        }
    }

    public static void CreateGroup()
    {
        group = FlxNew.Create<FlxTypedGroupSoldierBloodSplatEffect>();
        group.Construct();
    }

    public static SoldierBloodSplatEffect Create(float centerX, float centerY)
    {
        SoldierBloodSplatEffect effect = group.recycleFromThis(0);
        if(!effect._constructed)
        {
            effect.Construct();
        }
        effect.reset();
        effect._x = centerX;
        effect._y = centerY;
        return effect;
    }
}
