/*
 * Runs the boss's standard bubble, which has two modes chosen by animation. In "normal" it deals
 * no contact damage and, while color is 255, fires a slow starship bullet at 80 toward the player
 * within ±45 degrees every 0.1 to 0.4 s. In "shield" it deals 10 damage and ignores every hit.
 * When detached without following, or in shield mode, it slides back inward along its slot ray and
 * reattaches near the boss or an attached bubble.
 */
using System.Collections.Generic;

public class Boss1BubbleNormal : Boss1Bubble
{
    protected float shootTimer = 0.5f;

    protected static Point bulletPos = new Point(0f, 0f, 0f, 0);

    protected static Point bulletOff = new Point(0f, 0f, 0f, 0);

    public bool explodeOnKill;

    protected static int starshipCounter = 0;

    public new void Construct()
    {
        base.Construct();
        loadGraphic(Data.instance.SpriteBoss1BasicBubble, true, false, 0, 0);
        animation.add("normal", new List<int> { 0 }, 30, true);
        animation.add("shield", new List<int> { 1 }, 30, true);
        deathName = "ALIEN LIMB";
        setStartHealth(0.5f);
    }

    public override void update()
    {
        if (animation.name == "normal")
        {
            damage = 0f;
        }
        else
        {
            damage = 10f;
        }
        if (color == 255 && animation.name == "normal")
        {
            // The timer falls 3 per second, so a reset value of 0.3 to 1.2 means a shot every 0.1
            // to 0.4 s.
            shootTimer -= 3f * timeElapsed;
            if (shootTimer <= 0f)
            {
                shootTimer = randomRange(0.3f, 1.2f);
                float aimAngle = angleTowards(player._x, player._y) + randomRange(45f, -45f);
                for (int i = 0; i < 1; i++)
                {
                    StarShipBullet starShipBullet = game.starshipBullets.recycleFromThis(0);
                    if (!starShipBullet._constructed)
                    {
                        starShipBullet.Construct();
                    }
                    starShipBullet.reset();
                    starShipBullet._x = _x;
                    starShipBullet._y = _y;
                    starShipBullet.speed = 80f;
                    starShipBullet.direction = aimAngle + (float)(i * 120);
                    starShipBullet.setVelocity(starShipBullet.speed, starShipBullet.direction);
                }
            }
        }
        base.update();
    }

    public override void reset()
    {
        base.reset();
        shieldPropelerMulti = 10f;
        animation.play("normal");
    }

    /// <summary>
    /// A propeller deals four times its damage. Damage-over-time sources below 1 damage per second
    /// are boosted to at least 1 per hit, capped at 10 times. Example: damage 0.2 gives a
    /// multiplier of 5 and a hurt of 1, while damage 0.05 would need 20, is capped at 10, and gives
    /// a hurt of 0.5. Any other hit kills outright.
    /// </summary>
    public override void onHit(FlxSprite _object)
    {
        if (animation.name == "shield")
        {
            return;
        }
        if (_object.tag != Tags.PROPELER)
        {
            if (_object.isReducingDamageOverTime)
            {
                float damageMultiplier = 1f;
                float frameDamage = _object.damage * timeElapsed;
                if (frameDamage < 1f * timeElapsed)
                {
                    damageMultiplier = 1f * timeElapsed / frameDamage;
                }
                if (damageMultiplier > 10f)
                {
                    damageMultiplier = 10f;
                }
                hurt(_object.damage * damageMultiplier);
            }
            else
            {
                kill();
            }
        }
        else
        {
            hurt(4f * _object.damage);
        }
    }

    protected override void OnSeparated()
    {
        if (follows && animation.name != "shield")
        {
            base.OnSeparated();
            return;
        }
        // Shrinks startDistance by 100 per second while keeping the slot angle, so the bubble
        // moves toward the boss as the formation turns.
        startDistance -= 100f * timeElapsed;
        _x = parentBoss._x + lengthdir_x(startDistance, startAngle + parentBoss.formationAngle);
        _y = parentBoss._y + lengthdir_y(startDistance, startAngle + parentBoss.formationAngle);
        // Reattaches once within SEPARATE_DISTANCE (60) of the boss, or within 26 px of another
        // attached bubble.
        for (int i = 0; i < parentBoss.bubbles.members.Count; i++)
        {
            if (distanceTo(parentBoss._x, parentBoss._y) < (float)Boss1.SEPARATE_DISTANCE)
            {
                separated = false;
                break;
            }
            Boss1Bubble boss1Bubble = parentBoss.bubbles.members[i];
            if (!(boss1Bubble == null) && boss1Bubble.exists && !(this == boss1Bubble) && !boss1Bubble.separated && distanceTo(boss1Bubble._x, boss1Bubble._y) < 26f)
            {
                separated = false;
                break;
            }
        }
    }

    public override void kill()
    {
        createBloodSplatExplosion();
        // In hard mode, or when explodeOnKill is set, the bubble fires three bullets at speed 250
        // within ±15 degrees of one random direction.
        if (Level.isHardMode || explodeOnKill)
        {
            float spreadDirection = UMath.random() * 360f;
            for (int i = 0; i < 3; i++)
            {
                SoldierBullet soldierBullet = game.soldierBullets.recycleFromThis(0);
                if (!soldierBullet._constructed)
                {
                    soldierBullet.Construct();
                }
                soldierBullet.reset();
                bulletPos.setTo(_x, _y);
                soldierBullet.setPositionRelativeToParent(bulletPos, 0f, bulletOff, this);
                soldierBullet.direction = spreadDirection - 15f + UMath.random() * 30f;
                soldierBullet.setVelocity(250f, soldierBullet.direction);
            }
            starshipCounter--;
            if (starshipCounter < 0)
            {
                starshipCounter += 8;
            }
        }
        base.kill();
    }
}
