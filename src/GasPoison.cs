/*
 * Poison gas cloud updated in the same order as the shield gas: age, a two-second wait before
 * enemy interaction, one neighbour's influence, the propeller response, drag, off-screen expiry,
 * ally kills, the base bullet and enemy passes, and a speed cap. Its propeller response is a
 * circle test against the propeller pieces. In fury mode the cloud is blasted away and the player
 * is flagged as touching gas; otherwise the player is hit when very close. draw blinks a damage
 * overlay that damageOverlayTurnON starts.
 */
using UnityEngine;
using System.IO;
public class GasPoison : Gas
{
    protected GasPoison parentGas;
    protected GasPoison childGas;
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
    float bulletHits = 0f;

    protected bool damageOverlayVisible;
    protected float hurtTimer;
    protected bool hurtAnimationAlphaIncreasingFlag = true;
    protected float hurtAnimationTimer;
    public GasPoison()
    {

    }
    public new void Construct()
    {
        base.Construct();

        gasType = GAS_TYPE.POISON;

        this.loadGFX();
        this.deathName = "BULLET GAS";

        // The overlay sprite is created only on the first Construct and reused afterwards.
        if (this.damageOverlayCache == null)
        {
            this.damageOverlayCache = FlxNew.Create<FlxSprite>(false);
            this.damageOverlayCache.Construct(0f, 0f, Data.instance.SpritePoisonGreenDamage, false);
        }
        this.damageOverlay = this.damageOverlayCache;

        isReducingDamageOverTime = true;
        damage = 300f;

    }
    protected void loadGFX()
    {
        this.loadGraphic(Data.instance.SpritePoisonGreen, true, false, 0, 0);
    }
    public override void reset()
    {
        base.reset();
        bulletHits = 0f;
        // interacts is switched on once this countdown drops below zero in update.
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

            if (neighbour != null && neighbour.exists && neighbour != this && !moved && !neighbour.moved)
            {
                float dis = distanceTo(neighbour._x, neighbour._y);

                // Clouds older than one second within 20 units of another vanish by clearing
                // exists. They skip the rest of update, so they are not counted as blown off.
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

                // Example: widths of 64 at scale 1 give sumRads 64. Below 38.4 both clouds take
                // their average velocity, and between 64 and 100 they attract at 50 per second.
                // Either branch breaks, so only one neighbour counts per frame.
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

        float propelerDis = distanceToPlayer();
        float attractRad = 100f;
        float strengthMul = scaleclamp(player.propeler.propelerSize, player.propeler.propelerMinimumSize, player.propeler.propelerMaximumSize, 300f, 500f);
        bool closeToPropeler = false;
        // Without fury mode the hit circle is the cloud's scaled radius plus 48; for example,
        // width 64 at scale 1 gives 80, tested against piecesHitRadiusPrecise. Fury mode drops the
        // margin to 0, so a closer overlap is needed.
        float propGasDis = 48f;
        if(player.propeler.isInFuryMode)
        {
            propGasDis = 0f;
        }
        // Check hit with propeller
        if (UMath.CircleOverlaps(_x, _y, width * 0.5f * scaleX + propGasDis, player.propeler._x, player.propeler._y, player.propeler.piecesHitRadiusPrecise))
        {
            {
                // Any overlap pushes the cloud away from the player at 500 per second and lets
                // speed reach 600 this frame.
                float gasMotionStrength = 500f * timeElapsed;
                motion_add(gasMotionStrength, angleTowardsPlayer() + 180f);

                    blowAway = true;


                // Fury mode adds a push of 5000 per second and marks the player as touching gas.
                // Otherwise the cloud hits the player only when interaction is enabled and the
                // player is within 18 units of the cloud's centre.
                if (player.propeler.isInFuryMode)
                {
                    motion_add(5000f * timeElapsed, angleTowardsPlayer() + 180f);
                    SFX.PoisonGasDeflected();
                    player.touchingGas = true;
                }
                else if (player.isInteractionWithOtherObjectsEnabled() && distanceToPlayer() < 18f)
                {
                    player.memorizeHitObjectPosition(this);
                    player.onHit(this);
                }

                // Skips the drag step below for this frame.
                closeToPropeler = true;

                damageOverlayTurnON();

                // Spin rises with speed, from 20 at rest to 200 at speed 300.
                angularVelocity = scaleclamp(totalVelocity(), 0f, 300f, 20f, 200f);
            }
        }
        else
        {
            // Spin loses angularVelocity times elapsed time each frame, a steady exponential
            // slow-down.
            angularVelocity -= PH.sign(angularVelocity) * UMath.abs(angularVelocity) * timeElapsed;
            wasTouchingPropeler = false;
        }
        #endregion

        life += 1f * timeElapsed;

        // Drag starts at speed 20 here. It is light while touchedBulletTimer is positive and 5000
        // per second above speed 200; in between it is proportional to speed, so speed 100 loses
        // about 100 per second.
        if (!closeToPropeler && totalVelocity() > 20f && !deflected)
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

        // Removal needs both an age over maxLife and an off-screen position, and each removal is
        // counted as blown off.
        if (life > maxLife && onScreen == false)
        {
            level.poisonGasesBlownOffCount++;
            kill();
        }

        for (int i = 0; i < game.allias.Count; i++)
        {
            Ally ally = game.allias[i];

            // Any ally within the full scaled width of the cloud is killed.
            if (ally != null && ally.exists && distanceTo(ally._x, ally._y) < width * scaleX)
            {
                ally.kill();
            }
        }
        checkInteractionWithPlayersBullets();
        checkInteractionWithEnemyBullets();
        checkInteractionWithEnemies();

        // The 600 cap applies only on frames when the propeller overlapped the cloud.
        if (blowAway)
        {
            limitVelocity(600f);
        }
        else
        {
            limitVelocity(200f);
        }
        blowAway = false;
        // Falls below zero after the first frame from reset, which lets neighbours change this
        // cloud's velocity again.
        touchedBulletTimer -= timeElapsed;
    }
    /// <summary>
    /// Starts a 0.1-second blink, counted down in draw.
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
            // Visibility flips every 1/15 second, because hurtTimer gains 15 per second and resets
            // at 1. The blink continues while the overlay is visible, so it always finishes on a
            // hidden phase. Started hidden, it shows from about 0.067 to 0.133 seconds.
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
