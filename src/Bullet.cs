/*
 * Bullet is a pooled sprite projectile that records whether it was deflected, dies on any hit and
 * returns to its pre-deflection scale when reset. setPositionRelativeToParent places it at a spawn
 * offset rotated by a direction around a parent sprite. onScreen replaces the base visibility test
 * with a square that still covers the sprite when it is rotated or scaled. The fields are public
 * state that other code sets and reads between these calls.
 */
using UnityEngine;

public class Bullet : FlxSprite {
  public bool deflected = false;
  public bool damagesEnemiesAfterDeflected = false;
  public bool didCauseDamage = false;
  public float timeSinceDeflected = 0f;
  public float overrideSpeedMulti = -1f;

  public float killPoints = 0.50f;
  public int scoreEachX = 4;
  public bool changeScaleAndSpeedWhenDeflected = true;

  public float startSpeedBeforeDeflection;
  public float scaleBeforeDeflection = 1f;
  public Point deflectedVelocity;
  public bool damaging = true;
  public bool createEffectOnHit = true;

  public void Construct() {
    Construct(-100f, -100f, null, false);
    isBullet = true;
  }

  public override void onHit(FlxSprite _object) {
    kill();
  }

  /// <summary>
  /// The scale is restored before the flag is cleared, because once damagesEnemiesAfterDeflected is
  /// false the bullet no longer knows it was rescaled.
  /// </summary>
  public override void reset() {
    base.reset();
    if (damagesEnemiesAfterDeflected) {
      scaleX = scaleY = scaleBeforeDeflection;
    }
    damagesEnemiesAfterDeflected = false;
    deflected = false;
    createEffectOnHit = true;
  }

  /// <summary>
  /// This is static scratch space shared by all bullets and overwritten on every call.
  /// </summary>
  protected static Point org = new Point(0f, 0f, 0f);
  public virtual void setPositionRelativeToParent(Point position, float dir, Point posOffset, FlxSprite parent) {
    this.parent = null;
    this.parent = parent;

    org.x = parent.width / 2f - parent.originX;
    org.y = parent.height / 2f - parent.originY;

    // This changes the caller's Point in place, so a reused position argument keeps the shift.
    position.x -= org.x;
    position.y -= org.y;

    float length = UMath.sqrt(UMath.pow(posOffset.x, 2f) + UMath.pow(posOffset.y, 2f));
    // The offset becomes a polar length and an angle in degrees, and dir is added to that angle.
    // For example, offset (3,4) gives length 5 and about 53.13°; with dir 90 the result is about
    // (-4,3) from position.
    float s = 360f * UMath.atan2(posOffset.y, posOffset.x) / (2f * UMath.PI);

    _x = position.x + length * UMath.cos(2f * UMath.PI * (dir + s) / 360f);
    _y = position.y + length * UMath.sin(2f * UMath.PI * (dir + s) / 360f);
  }

  public override bool onScreen(FlxCamera Camera = null, int dist = 0, bool isOrig = true) {
    if (Camera == null) Camera = FlxG.camera;

    float x = this.x - offsetX - Camera.scrollX * scrollFactorX;
    float y = this.y - offsetY - Camera.scrollY * scrollFactorY;

    float right = 0f;
    float bottom = 0f;
    if (equal(angle, 0f, 0.0001f) && equal(scaleX, 1f, 0.0001f) && equal(scaleY, 1f, 0.0001f)) {
      right = x + frameWidth;
      bottom = y + frameHeight;
    } else {
      float tmpX = width * 0.5f;
      float tmpY = height * 0.5f;
      if (equal(originX, width * 0.5f, 0.0001f)) {
        tmpX = UMath.abs(width * 0.5f * scaleX);
      } else {
        float a = scaleX * originX;
        float b = scaleX * frameWidth;
        float _a = UMath.abs(a);
        float _b = UMath.abs(b - a);
        tmpX = UMath.max(_b, _a);
      }
      if (equal(originY, height * 0.5f, 0.0001f)) {
        tmpY = UMath.abs(height * 0.5f * scaleY);
      } else {
        float a2 = scaleY * originY;
        float b2 = scaleY * frameHeight;
        float _a2 = UMath.abs(a2);
        float _b2 = UMath.abs(b2 - a2);
        tmpY = UMath.max(_b2, _a2);
      }

      float tmpV = UMath.max(tmpX, tmpY);
      // 1.415 is close to √2, so the square covers any rotation. For example, width 10 with a
      // centred origin and scaleX 2 gives 10, then about 14.15.
      tmpV *= 1.415f;

      x += originX;
      right = x + tmpV;
      x -= tmpV;
      y += originY;
      bottom = y + tmpV;
      y -= tmpV;
    }

    float screenWidth = gameSize.x;
    float screenHeight = gameSize.y;

    if (isOrig) {
      screenWidth = (float)Camera.width;
      screenHeight = (float)Camera.height;
    }

    // dist moves each screen edge inward, so the bullet counts as visible only when its bounds
    // pass that margin.
    if (right < dist || x > screenWidth - dist) return false;
    if (bottom < dist || y > screenHeight - dist) return false;
    return true;
  }
}
