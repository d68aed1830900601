/*
 * Shield gas cloud that the player's propeller blows away; it also drifts, clumps with other
 * clouds and blinks an overlay when pushed hard. Each update runs in this order: age the cloud,
 * allow enemy interaction after two seconds, apply one neighbour's influence, apply the propeller
 * push, apply drag, expire the cloud off screen, kill nearby allies, run the base bullet and enemy
 * passes, and finally cap speed depending on whether the propeller was in range. draw layers the
 * damage overlay using blink state that damageOverlayTurnON starts.
 */
using UnityEngine;
using System.IO;
public class GasBlack : Gas
{
    protected GasBlack parentGas;
    protected GasBlack childGas;
    protected float parentAngle;
    protected float parentDistance;
    public bool moved;
    protected float interactsTimer;
    protected bool wasOnScreen = true;
    protected FlxSprite damageOverlayCache, damageOverlay;
    public float startScale = 1f;
    protected float life;
    protected bool deflected = false;
    protected bool huntingPlayer;
    protected bool wasTouchingPropeler;

    protected bool damageOverlayVisible;
    protected float hurtTimer;
    protected bool hurtAnimationAlphaIncreasingFlag = true;
    protected float hurtAnimationTimer;
    public GasBlack()
    {

    }
    public new void Construct()
    {
        base.Construct();

        gasType = GAS_TYPE.BLACK;

        this.loadGFX();
        this.deathName = "BULLET GAS";

        // The overlay sprite is built only once per instance and is kept when the object is
        // constructed again.
        if (this.damageOverlayCache == null)
        {
            this.damageOverlayCache = FlxNew.Create<FlxSprite>(false);
            this.damageOverlayCache.Construct(0f, 0f, Data.instance.SpriteShieldGasDamage, false);
        }
        this.damageOverlay = this.damageOverlayCache;

        isReducingDamageOverTime = true;
        damage = 300f;

    }
    protected void loadGFX()
    {
        this.loadGraphic(Data.instance.SpriteShieldGas, true, false, 0, 0);
    }
    public override void reset()
    {
        base.reset();

        // interacts becomes true once this two-second countdown drops below zero in update.
        interactsTimer = 2f;

        this.wasOnScreen = true;
        scaleX = scaleY = startScale = 1f;
        life = 0f;
        wasTouchingPropeler = false;
        parentGas = null;
        childGas = null;
        angularVelocity = 0f;
        touchedBulletTimer = 0f;
    }

    public override void update()
    {
        base.update();

        interactsTimer -= timeElapsed;

        if (interactsTimer < 0f)
        {
            interacts = true;
        }

        bool blowAway = false;

        #region NEIGHBOURS INTERACTION

        for (int i = 0; i < game.gases.members.Count; i++)
        {
            Gas neighbour = game.gases.members[i];

            // Only the first neighbour found inside the averaging or attraction range affects this
            // cloud each frame, because both branches break out of the scan.
            if (neighbour != null && neighbour.exists && neighbour != this && !moved && !neighbour.moved)
            {
                float dis = distanceTo(neighbour._x, neighbour._y);

                // A cloud older than one second that sits within 20 units of another disappears by
                // clearing exists. It skips the rest of update, so it is not counted as blown off.
                if (dis < 20f && timeSinceSpawn > 1f)
                {
                    exists = false;

                    return;
                }

                float motionStrength = 50 * timeElapsed;
                float rad1 = width * scaleX * 0.5f;
                float rad2 = neighbour.width * neighbour.scaleX * 0.5f;

                float sumRads = rad1 + rad2;
                float avgVelX = 0.5f * (velocity.x + neighbour.velocity.x);
                float avgVelY = 0.5f * (velocity.y + neighbour.velocity.y);

                // Example: two clouds 64 wide at scale 1 give sumRads 64. Closer than 38.4, they
                // share their average velocity. Between 64 and 100, they pull towards each other
                // at 50 per second. Between 38.4 and 64, the scan moves on to the next cloud.
                if (dis < sumRads * 0.6f)
                {
                    if (neighbour.touchedBulletTimer < 0)
                    {
                        neighbour.velocity.x = avgVelX;
                    }

                    if (neighbour.touchedBulletTimer < 0)
                    {
                        neighbour.velocity.y = avgVelY;
                    }

                    if (touchedBulletTimer < 0)
                    {
                        velocity.x = avgVelX;
                    }

                    if (touchedBulletTimer < 0)
                    {
                        velocity.y = avgVelY;
                    }

                    break;
                }
                if (dis > sumRads * 1f && dis < 100f)
                {
                    if (touchedBulletTimer < 0)
                    {
                        motion_add(motionStrength, angleTowards(neighbour._x, neighbour._y));
                    }

                    if (neighbour.touchedBulletTimer < 0)
                    {
                        neighbour.motion_add(motionStrength, neighbour.angleTowards(_x, _y));
                    }

                    break;
                }

            }
        }
        #endregion

        #region PROPELLER INTERACTION

        // Both radii grow with the propeller's blown width, and the outer radius reaches 120 units
        // beyond the inner one.
        float semiAttractRad = width / 2 + player.propeler.width * player.propeler.blowScaleX / 2 + 10f;
        float attractRad = width / 2 + player.propeler.width * player.propeler.blowScaleX / 2 + 130f;
        // Push strength runs from 300 to 500 per second as propelerSize goes from its minimum to
        // its maximum.
        float strengthMul = scaleclamp(player.propeler.propelerSize, player.propeler.propelerMinimumSize, player.propeler.propelerMaximumSize, 300f, 500f);
        bool closeToPropeler = false;
        if (distanceToPlayer() < attractRad)
        {
            blowAway = true;
            float gasMotionStrength = strengthMul * timeElapsed;
            // Once speed plus push would pass 50, the push is tapered: full strength at speed 50,
            // down to one percent at speed 100. Clouds that are already fast gain little more.
            if (totalVelocity() + gasMotionStrength > 50f)
            {
                gasMotionStrength = scaleclamp(totalVelocity(), 50f, 100f, gasMotionStrength, 0.01f * gasMotionStrength);
            }

            motion_add(gasMotionStrength, angleTowardsPlayer() + 180f);

            // Inside the inner radius the cloud gets an extra push of 5000 per second, a sound and
            // an overlay blink. closeToPropeler also makes the drag step skip this frame.
            if (distanceToPlayer() < semiAttractRad)
            {
                motion_add(5000 * timeElapsed, angleTowardsPlayer() + 180f);
                closeToPropeler = true;
                SFX.ShieldGasDeflected();
                damageOverlayTurnON();
            }

            // Spin follows speed, from 20 at rest to 200 at speed 300.
            angularVelocity = scaleclamp(totalVelocity(), 0f, 300f, 20f, 200f);
        }
        else
        {
            // Subtracting sign times magnitude times elapsed time removes angularVelocity times
            // elapsed time. Spin therefore decays by that fraction each frame, about 1.6 percent
            // at 60 frames per second.
            angularVelocity -= PH.sign(angularVelocity) * UMath.abs(angularVelocity) * timeElapsed;
            wasTouchingPropeler = false;
        }
        #endregion

        life += 1f * timeElapsed;

        // Drag acts against the direction of travel. It is light while touchedBulletTimer is
        // positive, 5000 per second above speed 200, and otherwise proportional to speed, so a
        // cloud at speed 100 loses about 100 per second.
        if (!closeToPropeler && totalVelocity() > 50f && !deflected)
        {
            if (touchedBulletTimer > 0f)
            {
                motion_add(10f * timeElapsed, getDirection() + 180f);
            }
            else if (totalVelocity() > 200f)
            {
                motion_add(5000 * timeElapsed, getDirection() + 180f);
            }
            else
            {
                motion_add(totalVelocity() * timeElapsed, getDirection() + 180f);
            }

            huntingPlayer = false;
        }

        bool onScreen = simpleOnScreen(true);

        this.wasOnScreen = onScreen;

        // A cloud is removed only when it is both older than maxLife and off screen, and such
        // removals are counted in level.poisonGasesBlownOffCount.
        if (life > maxLife && onScreen == false)
        {
            level.poisonGasesBlownOffCount++;
            kill();
        }

        for (int i = 0; i < game.allias.Count; i++)
        {
            Ally ally = game.allias[i];

            // Any ally closer than the cloud's full scaled width, not half of it, is killed.
            if (ally != null && ally.exists && distanceTo(ally._x, ally._y) < width * scaleX)
            {
                ally.kill();
            }
        }
        checkInteractionWithPlayersBullets();
        checkInteractionWithEnemyBullets();
        checkInteractionWithEnemies();

        // A cloud that the propeller reached this frame may move at up to 600; otherwise speed is
        // capped at 200.
        if (blowAway)
        {
            limitVelocity(600f);
        }
        else
        {
            limitVelocity(200f);
        }
        blowAway = false;
        // After the first frame following reset this is below zero, which lets neighbour velocity
        // changes apply to this cloud.
        touchedBulletTimer -= timeElapsed;
    }
    /// <summary>
    /// Starts a 0.1-second blink; draw counts the timer down, so it advances only on frames that
    /// are drawn.
    /// </summary>
    protected void damageOverlayTurnON()
    {
        if (this.damageOverlay != null)
        {
            this.hurtAnimationTimer = 0.1f;
        }
    }

    public override void draw()
    {
        base.draw();

        if (this.damageOverlay != null)
        {
            // hurtTimer gains 15 per second and flips damageOverlayVisible each time it reaches 1,
            // so the overlay toggles every 1/15 second. The blink keeps running past
            // hurtAnimationTimer while the overlay is showing, so it always ends hidden. Example:
            // started hidden at time 0, the overlay shows from about 0.067 to 0.133 seconds and
            // then stops.
            if (this.hurtAnimationTimer > 0f || this.damageOverlayVisible || this.deflected)
            {
                damageOverlay._x = _x;
                damageOverlay._y = _y;
                damageOverlay.angle = angle;
                if (this.damageOverlayVisible)
                {
                    this.damageOverlay.draw();
                }
                float dt = 15 * timeElapsed;
                if (this.hurtAnimationTimer > 0f)
                {
                    this.hurtAnimationTimer -= timeElapsed;
                }
                if (this.hurtAnimationAlphaIncreasingFlag)
                {
                    this.hurtTimer += dt;
                    if (this.hurtTimer >= 1f)
                    {
                        this.hurtTimer = 0f;
                        this.damageOverlayVisible = true;
                        this.hurtAnimationAlphaIncreasingFlag = false;
                    }
                }
                else
                {
                    this.hurtTimer += dt;
                    if (this.hurtTimer >= 1f)
                    {
                        this.hurtTimer = 0f;
                        this.damageOverlayVisible = false;
                        this.hurtAnimationAlphaIncreasingFlag = true;
                    }
                }
            }
        }

    }
    public override void destroy()
    {
        base.destroy();
    }
}
