/*
 * Short-lived hit sprite that appears at a bullet's contact point and flies back against the shot
 * while spinning. Shrinking and the kill come from BulletHitEffect; at shrinkSpeed 2 the sprite
 * lasts about half a second.
 */
using System.Collections.Generic;

public class AutoCannonBulletHitEffect : BulletHitEffect
{
    public void Construct()
    {
        base.Construct();
        this.loadGraphic(Data.instance.SpriteHitEffectBlood, true, false, 0, 0);
        this.animation.add("normal", new List<int> { 0 }, 30, true);
        this.animation.add("blood", new List<int> { 1 }, 30, true);
        this.shrinkSpeed = 2f;
    }

    public override void reset()
    {
        base.reset();
        this.animation.play("normal", false, 0);
    }

    /// <summary>
    /// The angle is the bullet's angle plus or minus 45°. The position moves from the bullet centre
    /// by half its width and height along that angle. The velocity of 200 points roughly backwards
    /// and replaces the random drift that reset set.
    /// </summary>
    public void ini(FlxSprite bullet)
    {
        this.angle = bullet.angle - 45f + UMath.random() * 90f;
        this._x = bullet._x + 0.5f * bullet.width * UMath.cos(bullet.angle * PH.DEG_TO_RAD);
        this._y = bullet._y + 0.5f * bullet.height * UMath.sin(bullet.angle * PH.DEG_TO_RAD);
        this.setVelocity(200f, 180f + this.angle - 45f + UMath.random() * 90f);
        // The spin sign compares the movement direction with the sprite's angle: +300 when the
        // direction is larger, otherwise -300.
        if(this.getDirection() > this.angle)
        {
            this.angularVelocity = 300f;
        } else
        {
            this.angularVelocity = -300f;
        }
    }

    public void ini(float x, float y, float direction)
    {
        this.angle = direction - 45f + UMath.random() * 90f;
        // Without a bullet, the sprite starts a fixed 5 units from the given point along the
        // direction.
        this._x = x + 5f * UMath.cos(direction * PH.DEG_TO_RAD);
        this._y = y + 5f * UMath.sin(direction * PH.DEG_TO_RAD);
        this.setVelocity(200f, 180f + this.angle - 45f + UMath.random() * 90f);
        if(this.getDirection() > this.angle)
        {
            this.angularVelocity = 300f;
        } else
        {
            this.angularVelocity = -300f;
        }
    }
}
