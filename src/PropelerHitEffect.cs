/// <summary>
/// Propeller sparkle that appears at a bullet's contact point and flies back against the shot while
/// spinning. It shrinks at 2.5 per second and vanishes after about 0.4 s.
/// </summary>
public class PropelerHitEffect : BulletHitEffect
{
    public void Construct()
    {
        base.Construct();
        this.loadGraphic(Data.instance.SpritePropelerSparkle, false, false, 0, 0);
        this.shrinkSpeed = 2.5f;
    }

    public void ini(FlxSprite bullet)
    {
        this.angle = bullet.angle - 45f + UMath.random() * 90f;
        this._x = bullet._x + 0.5f * bullet.width * UMath.cos(bullet.angle * PH.DEG_TO_RAD);
        this._y = bullet._y + 0.5f * bullet.height * UMath.sin(bullet.angle * PH.DEG_TO_RAD);
        // Speed is 200, aimed roughly backwards at 180° plus the angle, give or take 45°, which
        // replaces the drift from reset.
        this.setVelocity(200f, 180f + this.angle - 45f + UMath.random() * 90f);
        if(this.getDirection() > this.angle)
        {
            this.angularVelocity = 300f;
        } else
        {
            this.angularVelocity = -300f;
        }
    }

    public override void reset()
    {
        base.reset();
        // Set again after the base reset so every reuse shrinks at the same rate.
        this.shrinkSpeed = 2.5f;
    }

    public override void update()
    {
        base.update();
    }
}
