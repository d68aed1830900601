/*
 * Spark for a laser hitting an object. ini and onHitEdge place it at the object's centre, or on an
 * estimated rim when the player has superAmmo, and send it backwards at 250 with a random nudge of
 * 50. They size it from spreadAmmo or the bullet's scale, choose its spin and animation, and
 * enlarge it by 1.3. Shrinking and removal come from BulletHitEffect.
 */
using System.Collections.Generic;

public class LaserHitEffect : BulletHitEffect
{
    public void Construct()
    {
        base.Construct();
        // Frames are 24 by 10. Animation "0" shows frame 1 and "1" shows frame 0, and ini plays
        // "1" only with superAmmo.
        this.loadGraphic(Data.instance.SpriteLaserSparkEffect, true, false, 24, 10);
        this.animation.add("0", new List<int> { 1 }, 30, true);
        this.animation.add("1", new List<int> { 0 }, 30, true);
        this.animation.play("0", false, 0);
    }

    public void ini(FlxSprite bullet, FlxSprite _object)
    {
        this.angle = bullet.angle - 45f + UMath.random() * 90f;
        // The rim point lies on the line from the player to the object, so the spark appears on
        // the side facing the player.
        var angleToObject = PH.angleTowards(player._x, player._y, _object._x, _object._y);
        if(player.superAmmo > 0f)
        {
            this._x = _object._x + calculateRad(_object) * UMath.cos(angleToObject * PH.DEG_TO_RAD);
            this._y = _object._y + calculateRad(_object) * UMath.sin(angleToObject * PH.DEG_TO_RAD);
        } else
        {
            this._x = _object._x;
            this._y = _object._y;
        }
        this.setVelocity(250f, 180f + this.angle - 45f + UMath.random() * 90f);
        // Adds a speed of 50 in a random direction on top of the backward velocity, so sparks
        // scatter.
        motion_add(50f, UMath.random() * 360f);
        float sparkScale;
        if(player.spreadAmmo > 0f)
        {
            // With spread ammo the size is fixed at 1.25, which becomes 1.625 after the 1.3
            // multiplier below.
            sparkScale = 1.25f;
            this.scaleY = sparkScale;
            this.scaleX = sparkScale;
            if(player.superAmmo > 0f)
            {
                scaleX *= 1f;
                this.scaleY = this.scaleX;
            }
        } else
        {
            // Otherwise the size comes from the bullet's vertical scale through scaleclamp.
            sparkScale = this.scaleclamp(bullet.scaleY, 2f, 10f, 1.25f, 3f);
            this.scaleY = sparkScale;
            this.scaleX = sparkScale;
        }
        // The spin sign compares the movement direction with the bullet's angle, not the spark's.
        if(getDirection() > bullet.angle)
        {
            angularVelocity = 300f;
        } else
        {
            angularVelocity = -300f;
        }
        if(player.superAmmo > 0f)
        {
            this.animation.play("1", false, 0);
        } else
        {
            this.animation.play("0", false, 0);
        }
        this.scaleX *= 1.3f;
        this.scaleY = this.scaleX;
    }

    public void onHitEdge(FlxSprite bullet, FlxSprite _object)
    {
        // Unlike ini, the spark faces away from the bullet's heading, and the rim offset follows
        // this angle instead of the line from player to object.
        this.angle = bullet.angle + 180f - 45f + UMath.random() * 90f;
        if(player.superAmmo > 0f)
        {
            this._x = _object._x + calculateRad(_object) * UMath.cos(this.angle * PH.DEG_TO_RAD);
            this._y = _object._y + calculateRad(_object) * UMath.sin(this.angle * PH.DEG_TO_RAD);
        } else
        {
            this._x = _object._x;
            this._y = _object._y;
        }
        this.setVelocity(250f, 180f + this.angle - 45f + UMath.random() * 90f);
        motion_add(50f, UMath.random() * 360f);
        float sparkScale;
        if(player.spreadAmmo > 0f)
        {
            sparkScale = 1.25f;
            this.scaleY = sparkScale;
            this.scaleX = sparkScale;
            if(player.superAmmo > 0f)
            {
                scaleX *= 1f;
                this.scaleY = this.scaleX;
            }
        } else
        {
            sparkScale = this.scaleclamp(bullet.scaleY, 2f, 10f, 1.25f, 3f);
            this.scaleY = sparkScale;
            this.scaleX = sparkScale;
        }
        if(getDirection() > bullet.angle)
        {
            angularVelocity = 300f;
        } else
        {
            angularVelocity = -300f;
        }
        if(player.superAmmo > 0f)
        {
            this.animation.play("1", false, 0);
        } else
        {
            this.animation.play("0", false, 0);
        }
        this.scaleX *= 1.3f;
        this.scaleY = this.scaleX;
    }

    /// <summary>
    /// Estimates a radius as the average of half the width and half the height: a 40 by 20 object
    /// gives (20 + 10) / 2 = 15.
    /// </summary>
    public static float calculateRad(FlxSprite _object)
    {
        var radius = 0f;
        var halfWidth = 0.5f * _object.width * UMath.cos(_object.angle * PH.DEG_TO_RAD);
        var halfHeight = 0.5f * _object.height * UMath.sin(_object.angle * PH.DEG_TO_RAD);
        halfWidth = 0.5f * _object.width;
        halfHeight = 0.5f * _object.height;
        radius = (halfWidth + halfHeight) / 2f;
        return radius;
    }
}
