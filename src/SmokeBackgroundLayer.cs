/// <summary>
/// One band of smoke along the bottom of the screen, raised by offsetY. It scrolls left at speed
/// pixels per second; two copies sit one width apart so the band wraps without a gap.
/// </summary>
public class SmokeBackgroundLayer : FlxGroup
{
    private FlxSprite smoke;
    private FlxSprite smokeNext;
    private float speed;

    public void Construct(float offsetY, float alpha, float speed)
    {
        base.Construct(0);
        this.speed = speed;
        this.smoke = this.addSmoke(offsetY, alpha);
        this.smokeNext = this.addSmoke(offsetY, alpha);
        this.smokeNext.x = this.smoke.x + this.smoke.width;
    }

    private FlxSprite addSmoke(float offsetY, float alpha)
    {
        var sprite = FlxNew.Create<FlxSprite>(false);
        sprite.Construct(0, 0);
        sprite.loadGraphic(Data.instance.SpriteSmoke);
        sprite.alpha = alpha;
        sprite.shakesOpposite = false;
        sprite.y = FlxG.height - sprite.height + offsetY;
        this.@add(sprite);
        return sprite;
    }

    public override void update()
    {
        base.update();
        this.smoke.x -= this.speed * this.timeElapsed;
        if (this.smoke.x <= -this.smoke.width)
        {
            this.smoke.x += this.smoke.width;
        }
        this.smokeNext.x = this.smoke.x + this.smoke.width;
    }
}
