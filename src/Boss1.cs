/*
 * Runs a boss that carries a rotating formation of bubble enemies, steers toward chosen points or
 * the player, and plays a staged death. Each update first derives the phase from the health
 * fraction. It then advances timers that reroll formation rotation and spawning pattern, steers
 * the boss, advances any death sequence, spawns a bubble into a free slot, and detaches bubbles
 * that no longer connect to the body. Bubbles store an angle and distance relative to
 * formationAngle, so changing that one field turns the whole attached formation. The death runs
 * through killState: each kill() call advances one stage, and only the last stage or killForReal
 * reaches the base kill.
 */
using System.Collections.Generic;
using UnityEngine;

public class Boss1 : Enemy
{
    /// <summary>
    /// Holds one of PHASE_1 to PHASE_3 (0, 1, 2). Later phases rotate the formation faster, and
    /// PHASE_3 also speeds spawning and flings bubbles outward.
    /// </summary>
    protected int phase;

    protected static int PHASE_1 = 0;

    protected static int PHASE_2 = 1;

    protected static int PHASE_3 = 2;

    protected float lifeTimer;

    /// <summary>
    /// Every spawned bubble of any kind is added here. The per-kind groups below serve as the pools
    /// that bubbles are recycled from.
    /// </summary>
    public FlxTypedGroupBoss1Bubble bubbles;

    protected FlxTypedGroupBoss1BubbleNormal basicBubbles;

    protected FlxTypedGroupBoss1BubbleAttack attackBubbles;

    protected FlxTypedGroupBoss1BubbleShield shieldBubbles;

    /// <summary>
    /// Degrees added to each attached bubble's startAngle. It is advanced each update by rotDir
    /// times formationRotationSpeed.
    /// </summary>
    public float formationAngle;

    /// <summary>
    /// Current travel target. It starts at (300, 300) and is replaced by setDestination, or by the
    /// player's position while hunting.
    /// </summary>
    protected float destX = 300f;

    protected float destY = 300f;

    /// <summary>
    /// Acceleration per second toward the destination; it shrinks during the first death stage.
    /// </summary>
    protected float a = 100f;

    protected float maxSpeed = 220f;

    protected float huntTimer;

    protected bool isHunting;

    public bool movesOnBubbleKill = true;

    /// <summary>
    /// Arrivals left before the next hunt. It drops by one each time the boss comes within 100 px
    /// of its destination.
    /// </summary>
    protected int huntCounter = 3;

    private float shootTimer;

    /// <summary>
    /// 0 while alive; each kill() raises it through the KILL_* stages below.
    /// </summary>
    public int killState;

    protected int KILL_MOVING_STATE = 1;

    protected int KILL_EXPLODE_STATE = 2;

    protected int KILL_PROPELER_STATE = 3;

    protected int KILL_FINAL_KILL_STATE = 4;

    protected float killStateMovingTimer;

    public float killStatePropelerTimer;

    /// <summary>
    /// When set, kill() goes straight to the base kill and skips the death stages.
    /// </summary>
    public bool killForReal;

    /// <summary>
    /// Twelve slot angles 30 degrees apart, used by the normal spawning pattern.
    /// </summary>
    protected static ChanceStruct<int> spawnAngles = new ChanceStruct<int>(new List<int>
    {
        0,
        30,
        60,
        90,
        120,
        150,
        180,
        210,
        240,
        270,
        300,
        330
    }, true);

    protected float spawnTimer;

    protected float spawnBubblesSpeed = 2f;

    /// <summary>
    /// Normal bubbles that are drifting back inward reattach once they are within this many pixels
    /// of the boss.
    /// </summary>
    public static int SEPARATE_DISTANCE = 60;

    /// <summary>
    /// Three of the five entries are normal rotation, one is the 180 burst and one is the fast
    /// spin.
    /// </summary>
    protected static ChanceStruct<int> formationRotationStateChances = new ChanceStruct<int>(new List<int>
    {
        0,
        0,
        0,
        1,
        2
    }, false);

    protected static int FORMATION_ROTATION_NORMAL = 0;

    protected static int FORMATION_ROTATE_180 = 1;

    protected static int FORMATION_ROTATE_FAST = 2;

    protected float formationStateTimer = 3f;

    protected float formationRotationSpeed = 10f;

    protected int formationRotationState = 1;

    protected int rotDir = 1;

    protected int SPAWNING_NORMAL;

    protected int SPAWNING_IN_DIRECTION = 1;

    protected int SPAWNING_TOWARDS_PLAYER = 2;

    protected int spawningAlgorithm;

    protected float spawnDirection;

    protected float spawnStateTimer = 5f;

    /// <summary>
    /// The entries are SPAWNING_NORMAL twice, SPAWNING_IN_DIRECTION once and
    /// SPAWNING_TOWARDS_PLAYER once.
    /// </summary>
    protected static ChanceStruct<int> spawnAlgorithmsChances = new ChanceStruct<int>(new List<int>
    {
        0,
        0,
        1,
        2
    }, true);

    /// <summary>
    /// Countdown to the next fling of all attached bubbles; it only ticks in PHASE_3.
    /// </summary>
    protected float shootActionTimer = 7f;

    protected static Point bulletPos = new Point(0f, 0f, 0f, 0);

    protected static Point bulletOff = new Point(0f, 0f, 0f, 0);

    protected bool growingBody;

    protected float growingBodySpeed = 2f;

    protected float growMaxScale = 0.1f;

    protected float explosionTimer;

    protected float explosionSpeed = 1f;

    protected float propelerAngleMove;

    public new void Construct()
    {
        base.Construct();
        loadGraphic(Data.instance.SpriteBoss1, false, false, 0, 0);
        // Base health before level multipliers: 300, or 500 in hard mode.
        if (!Level.isHardMode)
        {
            setStartHealth(300f);
        }
        else
        {
            setStartHealth(500f);
        }
        bubbles = FlxNew.Create<global::FlxTypedGroupBoss1Bubble>();
        bubbles.Construct();
        basicBubbles = FlxNew.Create<global::FlxTypedGroupBoss1BubbleNormal>();
        basicBubbles.Construct();
        attackBubbles = FlxNew.Create<global::FlxTypedGroupBoss1BubbleAttack>();
        attackBubbles.Construct();
        shieldBubbles = FlxNew.Create<global::FlxTypedGroupBoss1BubbleShield>();
        shieldBubbles.Construct();
        immovable = true;
        // Caps each velocity axis at maxSpeed, which is 220 by default.
        maxVelocity.x = (maxVelocity.y = maxSpeed);
        deathName = TXT.ENEMY_DEATH_BOSS1;
        addToBossLayer();
        damageOverlay = FlxNew.Create<global::FlxSprite>();
        damageOverlay.Construct(0f, 0f, Data.instance.SpriteDamageBoss1, false);
        killPoints = 100f;
    }

    protected virtual void addToBossLayer()
    {
        game.enemiesDrawGroupFlyingBossUnits2.add(this);
    }

    public override void setStartHealth(float amount)
    {
        // Example: an amount of 300 with both multipliers at 1.5 gives 675 for both start and
        // current health. A new health bar is created on every call.
        startHealth = (health = amount * level.healthMulti * level.globalHealthMulti);
        healthBar = FlxNew.Create<global::HealthBar>();
        healthBar.Construct(this, 70, startHealth, startHealth, 7, 6f);
        healthBar.fadeSpeed = 0.17f;
    }

    public override void reset()
    {
        base.reset();
        killForReal = false;
        setDestination();
        // Starts the boss moving at speed 100 toward (280, 280) before move() begins steering it.
        setVelocity(100f, angleTowards(280f, 280f));
    }

    public override void kill()
    {
        killLogic();
    }

    /// <summary>
    /// Stages: the first kill() sets stage 1, in which updateKillEvent slows the boss, pulses it
    /// and sets off small explosions for 1.4 s. The kill() that ends stage 1 moves to stage 2,
    /// which sets off 12 explosions and jumps straight to stage 3. The next update's kill() from
    /// stage 3 reaches stage 4 and the base kill.
    /// </summary>
    protected virtual void killLogic()
    {
        if (killForReal)
        {
            base.kill();
            return;
        }
        // While the player is dead, a living boss ignores kill() and does not start dying.
        if (killState == 0 && !player.isAlive)
        {
            return;
        }
        killState++;
        if (killState == KILL_MOVING_STATE)
        {
            healthBar.setValue(0f);
            // The boss is marked immortal and its damage is zeroed for the rest of the death
            // sequence.
            immortal = true;
            damage = 0f;
            SFX.OldBoss1Dying();
        }
        else if (killState == KILL_EXPLODE_STATE)
        {
            createExplosionEffect();
            createExplosionSound();
            for (int i = 0; i < 12; i++)
            {
                ExplosionEffect explosionEffect = game.explosionEffects.recycleFromThis(0);
                if (!explosionEffect._constructed)
                {
                    explosionEffect.Construct();
                }
                explosionEffect.reset();
                // Each effect lands within 120 px of the boss on each axis and flies off in a
                // random direction at 100 plus up to 100 times UMath.random().
                float scatterRange = 120f;
                explosionEffect._x = _x + randomRange(scatterRange, 0f - scatterRange);
                explosionEffect._y = _y + randomRange(scatterRange, 0f - scatterRange);
                explosionEffect.setAnimation(0f);
                explosionEffect.setVelocity(100f + 100f * UMath.random(), UMath.random() * 360f);
            }
            createShake();
            explodeIntoParts();
            // Jumps straight to the propeller stage, so the next updateKillEvent finishes the
            // death.
            killState = KILL_PROPELER_STATE;
        }
        else if (killState != KILL_PROPELER_STATE && killState == KILL_FINAL_KILL_STATE)
        {
            base.kill();
        }
    }

    public override void hurt(float dmg)
    {
        // Score is added before base.hurt, so the cap in addScoreWhenHit uses the health from
        // before this hit.
        addScoreWhenHit(dmg);
        base.hurt(dmg);
    }

    /// <summary>
    /// Score comes from the damage dealt by the hit, or all current health if the hit would
    /// overkill.
    /// </summary>
    protected virtual void addScoreWhenHit(float dmg)
    {
        // Example: health 100 with a 30 hit scores 3; with a 130 hit it scores 10.
        float scoredDamage = dmg;
        if (scoredDamage > health)
        {
            scoredDamage = health;
        }
        level.addScore(scoredDamage * 0.1f, _x, _y, false);
    }

    /// <summary>
    /// Scales incoming damage by what hit the boss. Player contact drains 20 per second through
    /// timeElapsed. Propeller, explosion, shotgun, missile and laser hits are cut to 50, 12, 65, 56
    /// and 50 percent, and anything else deals full damage. Example: a missile with damage 100
    /// removes 56 health.
    /// </summary>
    public override void onHit(FlxSprite _object)
    {
        if (_object.isPlayer)
        {
            hurt(20f * timeElapsed);
        }
        else if (_object.tag == Tags.PROPELER)
        {
            hurt(_object.damage * 0.5f);
        }
        else if (_object.tag == Tags.EXPLOSION)
        {
            hurt(_object.damage * 0.12f);
        }
        else if (_object.tag == Tags.SHOTGUN)
        {
            hurt(_object.damage * 0.65f);
        }
        else if (_object.tag == Tags.MISSILE)
        {
            hurt(_object.damage * 0.56f);
        }
        else if (_object.isLaser)
        {
            hurt(_object.damage * 0.5f);
        }
        else
        {
            hurt(_object.damage);
        }
    }

    /// <summary>
    /// Accelerates toward (destX, destY) by a per second, or 26 times that while hunting. Within
    /// 100 px of a field edge it removes 240 per second of any velocity pointing further out. The
    /// result is capped at 1.1 times maxSpeed, which is 242 with the default 220.
    /// </summary>
    protected virtual void move()
    {
        motion_add(a * timeElapsed, angleTowards(destX, destY));
        if (isHunting)
        {
            motion_add(25f * a * timeElapsed, angleTowards(destX, destY));
        }
        float edgePush = 240f * timeElapsed;
        if (_x < 100f)
        {
            if (velocity.x < 0f)
            {
                velocity.x += edgePush;
            }
        }
        else if (_x > gameSize.x - 100f && velocity.x > 0f)
        {
            velocity.x -= edgePush;
        }
        if (_y < 100f)
        {
            if (velocity.y < 0f)
            {
                velocity.y += edgePush;
            }
        }
        else if (_y > gameSize.y - 100f && velocity.y > 0f)
        {
            velocity.y -= edgePush;
        }
        limitVelocity(maxSpeed * 1.1f);
    }

    /// <summary>
    /// Keeps drawing points until one lies at least 120 px from the boss; a current target that is
    /// already that far away is kept.
    /// </summary>
    protected virtual void setDestination()
    {
        while (distanceTo(destX, destY) < 120f)
        {
            Point point = selectDestinationOnField(120, 10000f);
            destX = point.x;
            destY = point.y;
        }
    }

    protected virtual void spawnBubble()
    {
        // At the default spawnBubblesSpeed of 2, the countdown falls by 4 per second, by 28 in
        // PHASE_3, and by 2 more in hard mode.
        spawnTimer -= 2f * spawnBubblesSpeed * timeElapsed;
        if (phase == PHASE_3)
        {
            spawnTimer -= 12f * spawnBubblesSpeed * timeElapsed;
        }
        if (Level.isHardMode)
        {
            spawnTimer -= spawnBubblesSpeed * timeElapsed;
        }
        if (!(spawnTimer <= 0f))
        {
            return;
        }
        // Adds back a delay derived from the count of living bubbles, then goes on to place
        // exactly one bubble.
        spawnTimer += scaleclamp(bubbles.countLiving(), 20f, 50f, 0.06f, 0.3f);
        Boss1Bubble boss1Bubble;
        int attackKind = 1;
        int spawnedKind = 0;
        if (UMath.random() < 0f)
        {
            boss1Bubble = attackBubbles.recycleFromThis(0);
            if (!boss1Bubble._constructed)
            {
                (boss1Bubble as Boss1BubbleAttack).Construct();
            }
            spawnedKind = attackKind;
            (boss1Bubble as Boss1BubbleAttack).reset();
        }
        else
        {
            boss1Bubble = basicBubbles.recycleFromThis(0);
            if (!boss1Bubble._constructed)
            {
                (boss1Bubble as Boss1BubbleNormal).Construct();
            }
            (boss1Bubble as Boss1BubbleNormal).reset();
        }
        float slotAngle;
        if (spawningAlgorithm == SPAWNING_IN_DIRECTION)
        {
            // The direction is made relative to formationAngle, so once formationAngle is added
            // back below, the bubble lands near world angle spawnDirection, offset by -30, 0 or
            // 30.
            float relativeDirection = spawnDirection - formationAngle;
            slotAngle = relativeDirection + PH.choose(new List<int>
            {
                30,
                0,
                -30
            });
        }
        else if (spawningAlgorithm == SPAWNING_TOWARDS_PLAYER)
        {
            float relativePlayerAngle = angleTowards(player._x, player._y) - formationAngle;
            slotAngle = relativePlayerAngle + PH.choose(new List<int>
            {
                30,
                0,
                -30
            });
        }
        else
        {
            slotAngle = spawnAngles.getRndElement(true, false) + 0f * randomRange(10f, -10f);
        }
        // Snaps to a 30-degree slot, truncating toward zero: 47 becomes 30 and -20 becomes 0.
        slotAngle -= slotAngle % 30f;
        // Searches outward along the slot ray. If any other existing bubble is within 20 px of the
        // candidate point, the distance grows by 30 and the scan restarts. From 60 this tries 90,
        // 120 and so on up to 360; a blocker found at 360 is killed, and the new bubble takes that
        // spot.
        float slotDistance = 60f;
        bool keepSearching = true;
        while (keepSearching)
        {
            keepSearching = false;
            for (int i = 0; i < bubbles.members.Count; i++)
            {
                Boss1Bubble otherBubble = bubbles.members[i];
                float slotX = _x + lengthdir_x(slotDistance, slotAngle + formationAngle);
                float slotY = _y + lengthdir_y(slotDistance, slotAngle + formationAngle);
                if (!(otherBubble == null) && otherBubble.exists && !(otherBubble == boss1Bubble) && otherBubble.distanceTo(slotX, slotY) < 20f)
                {
                    if (slotDistance > 330f)
                    {
                        otherBubble.kill();
                    }
                    else
                    {
                        slotDistance += 30f;
                        keepSearching = true;
                    }
                    break;
                }
            }
        }
        boss1Bubble._x = _x + lengthdir_x(slotDistance, slotAngle + formationAngle);
        boss1Bubble._y = _y + lengthdir_y(slotDistance, slotAngle + formationAngle);
        // startAngle and startDistance are stored relative to the formation, so followParent keeps
        // the bubble in this slot as the formation turns.
        boss1Bubble.startAngle = slotAngle;
        boss1Bubble.startDistance = slotDistance;
        boss1Bubble.parentBoss = this;
        bubbles.add(boss1Bubble);
        // Recycled bubbles keep addedToEnemies set, so each one is put into game.enemies only
        // once.
        if (!boss1Bubble.addedToEnemies)
        {
            game.enemies.add(boss1Bubble);
            boss1Bubble.addedToEnemies = true;
        }
        if (spawnedKind == attackKind)
        {
            boss1Bubble.direction = slotAngle;
            boss1Bubble.angle = -90f + boss1Bubble.direction;
        }
        boss1Bubble.update();
    }

    private void killAllParts()
    {
        for (int i = 0; i < bubbles.members.Count; i++)
        {
            Boss1Bubble boss1Bubble = bubbles.members[i];
            if (!(boss1Bubble == null) && boss1Bubble.exists)
            {
                boss1Bubble.kill();
            }
        }
    }

    /// <summary>
    /// Replaces the whole formation with a ring of twelve normal bubbles in the shield animation,
    /// one for each 30-degree slot at distance 60.
    /// </summary>
    public void spawnShieldAroundBody()
    {
        for (int i = 0; i < bubbles.members.Count; i++)
        {
            Boss1Bubble boss1Bubble = bubbles.members[i];
            if (!(boss1Bubble == null) && boss1Bubble.exists)
            {
                boss1Bubble.kill();
            }
        }
        for (int j = 0; j < 12; j++)
        {
            Boss1Bubble ringBubble = basicBubbles.recycleFromThis(0);
            if (!ringBubble._constructed)
            {
                (ringBubble as Boss1BubbleNormal).Construct();
            }
            (ringBubble as Boss1BubbleNormal).reset();
            ringBubble.animation.play("shield");
            float slotAngle = 30 * j;
            float slotDistance = 60f;
            ringBubble._x = _x + lengthdir_x(slotDistance, slotAngle + formationAngle);
            ringBubble._y = _y + lengthdir_y(slotDistance, slotAngle + formationAngle);
            ringBubble.startAngle = slotAngle;
            ringBubble.startDistance = slotDistance;
            ringBubble.parentBoss = this;
            bubbles.add(ringBubble);
            if (!ringBubble.addedToEnemies)
            {
                game.enemies.add(ringBubble);
                ringBubble.addedToEnemies = true;
            }
            ringBubble.update();
        }
    }

    /// <summary>
    /// A bubble stays attached if it is within width of the boss centre, or if some attached
    /// neighbour within 28 px passes PH.isAngleInZone with a 5-degree zone around the bubble's
    /// direction to the boss, so that the neighbour sits between it and the body. A bubble failing
    /// both becomes separated, and in PHASE_3 it starts following the player. Neighbours are judged
    /// by flags from this same pass, so a bubble can survive one update on a neighbour that is
    /// detached later in the loop.
    /// </summary>
    protected virtual void CheckIsBubbleSeparated()
    {
        for (int i = 0; i < bubbles.members.Count; i++)
        {
            Boss1Bubble boss1Bubble = bubbles.members[i];
            if (!(boss1Bubble == null) && boss1Bubble.exists && !boss1Bubble.separated)
            {
                bool attached = false;
                if (boss1Bubble.distanceTo(_x, _y) < width)
                {
                    attached = true;
                }
                else
                {
                    for (int j = 0; j < bubbles.members.Count; j++)
                    {
                        Boss1Bubble neighbourBubble = bubbles.members[j];
                        if (neighbourBubble == null || !neighbourBubble.exists || boss1Bubble == neighbourBubble || neighbourBubble.separated || !(boss1Bubble.distanceTo(neighbourBubble._x, neighbourBubble._y) < 28f))
                        {
                            continue;
                        }
                        float bossAngle = boss1Bubble.angleTowards(_x, _y);
                        float neighbourAngle = boss1Bubble.angleTowards(neighbourBubble._x, neighbourBubble._y);
                        if (PH.isAngleInZone(neighbourAngle, bossAngle, 5f))
                        {
                            attached = true;
                            break;
                        }
                    }
                    if (!attached)
                    {
                        boss1Bubble.separated = true;
                        if (phase == PHASE_3)
                        {
                            boss1Bubble.follows = true;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rerolls the rotation direction and sets a base speed of 10, 30 or 60 degrees per second for
    /// phases 1 to 3. From phase 2 on it also draws a rotation state. Normal rotation holds for 4 s
    /// plus UMath.random(). The 180 state spins at 180 degrees per second for 0.5 s plus half a
    /// random draw (0.75 s plus 0.4 of one in PHASE_3). The fast state doubles the phase speed for
    /// 2.4 s plus 1.5 of a random draw.
    /// </summary>
    protected virtual void SetFormationRotationSpeed()
    {
        rotDir = PH.choose(new List<int>
        {
            1,
            -1
        });
        if (phase == PHASE_1)
        {
            formationRotationSpeed = 10f;
        }
        else if (phase == PHASE_2)
        {
            formationRotationSpeed = 30f;
        }
        else if (phase == PHASE_3)
        {
            formationRotationSpeed = 60f;
        }
        // Phase 1 keeps plain rotation and leaves formationStateTimer as it is.
        if (phase <= PHASE_1)
        {
            return;
        }
        formationRotationState = formationRotationStateChances.getRndElement(true, false);
        if (formationRotationState == FORMATION_ROTATION_NORMAL)
        {
            formationStateTimer = 4f + UMath.random();
            return;
        }
        if (formationRotationState == FORMATION_ROTATE_180)
        {
            formationStateTimer = 0.5f + UMath.random() * 0.5f;
            if (phase == PHASE_3)
            {
                formationStateTimer = 0.75f + UMath.random() * 0.4f;
            }
            formationRotationSpeed = 180f;
            return;
        }
        formationRotationSpeed *= 2f;
        formationStateTimer = 2.4f + UMath.random() * 1.5f;
    }

    /// <summary>
    /// Holds the newly drawn spawning pattern for 5, 6 or 7 seconds; the in-direction pattern also
    /// draws a fixed world angle for its bubbles.
    /// </summary>
    protected virtual void SetSpawningAlgorithm()
    {
        spawningAlgorithm = spawnAlgorithmsChances.getRndElement(true, false);
        spawnStateTimer = PH.choose(new List<int>
        {
            5,
            6,
            7
        });
        if (spawningAlgorithm == SPAWNING_IN_DIRECTION)
        {
            spawnDirection = UMath.random() * 360f;
        }
    }

    protected virtual void shootAction()
    {
        // Runs only in PHASE_3, then waits 5 s plus twice UMath.random() before the next fling.
        shootActionTimer = 5f + UMath.random() * 2f;
        separateAllBubbles();
    }

    /// <summary>
    /// Each attached bubble is launched directly away from the boss at speed 120 and set to fly, so
    /// it stops following the boss and speeds off screen.
    /// </summary>
    protected virtual void separateAllBubbles()
    {
        for (int i = 0; i < bubbles.members.Count; i++)
        {
            Boss1Bubble boss1Bubble = bubbles.members[i];
            if (!(boss1Bubble == null) && boss1Bubble.exists && !boss1Bubble.separated)
            {
                boss1Bubble.separated = true;
                boss1Bubble.follows = false;
                boss1Bubble.flies = true;
                boss1Bubble.setVelocity(120f, boss1Bubble.angleTowards(_x, _y) + 180f);
            }
        }
    }

    /// <summary>
    /// Example with startHealth 300: 225 and above is PHASE_1, 120 up to 225 is PHASE_2, and below
    /// 120 is PHASE_3. The first update that enters PHASE_3 kills every existing bubble, so the
    /// formation starts over.
    /// </summary>
    protected virtual void determinePhase()
    {
        if (health >= startHealth * 0.75f)
        {
            phase = PHASE_1;
        }
        else if (health >= startHealth * 0.4f)
        {
            phase = PHASE_2;
        }
        else
        {
            if (phase != PHASE_3)
            {
                killAllParts();
            }
            phase = PHASE_3;
        }
    }

    protected virtual void updateShooting()
    {
        if (!(shootTimer > 2f))
        {
            return;
        }
        shootTimer = 0f;
        for (int i = 0; i < bubbles.members.Count; i++)
        {
            Boss1Bubble boss1Bubble = bubbles.members[i];
            if (!(boss1Bubble == null) && boss1Bubble.exists)
            {
                SoldierBullet soldierBullet = game.soldierBullets.recycleFromThis(0);
                if (!soldierBullet._constructed)
                {
                    soldierBullet.Construct();
                }
                soldierBullet.reset();
                bulletPos.setTo(boss1Bubble._x, boss1Bubble._y);
                soldierBullet.setPositionRelativeToParent(bulletPos, 0f, bulletOff, boss1Bubble);
                soldierBullet.direction = boss1Bubble.angleTowardsPlayer() - 15f + UMath.random() * 30f;
                soldierBullet.setVelocity(soldierBullet.speed, soldierBullet.direction);
            }
        }
    }

    public override void update()
    {
        // determinePhase runs first because the rotation, spawning, flinging and hunting code
        // below all read phase.
        determinePhase();
        updateShooting();
        formationStateTimer -= timeElapsed;
        if (formationStateTimer <= 0f)
        {
            SetFormationRotationSpeed();
        }
        formationAngle += (float)rotDir * formationRotationSpeed * timeElapsed;
        // Only upward overflow is wrapped; with rotDir at -1 the angle keeps decreasing below
        // zero.
        if (formationAngle >= 360f)
        {
            formationAngle -= 360f;
        }
        spawnStateTimer -= timeElapsed;
        if (spawnStateTimer <= 0f)
        {
            SetSpawningAlgorithm();
        }
        if (phase == PHASE_3)
        {
            shootActionTimer -= timeElapsed;
            if (shootActionTimer < 0f)
            {
                shootAction();
            }
        }
        move();
        updateKillEvent();
        base.update();
        spawnBubble();
        CheckIsBubbleSeparated();
        // While hunting, the destination tracks the player until huntTimer runs out, and
        // afterwards it stays at the player's last position. Otherwise each arrival within 100 px
        // uses one count of huntCounter. At zero, a hunt of 3 s plus twice a random draw begins,
        // and the counter resets to 2 or 3 minus phase. In PHASE_3 that gives 0 or 1, so every
        // arrival starts a hunt.
        if (isHunting)
        {
            huntTimer -= timeElapsed;
            if (huntTimer <= 0f)
            {
                isHunting = false;
            }
            destX = player._x;
            destY = player._y;
        }
        else
        {
            if (!(distanceTo(destX, destY) < 100f))
            {
                return;
            }
            huntCounter--;
            isHunting = (huntCounter <= 0);
            if (!isHunting)
            {
                setDestination();
                return;
            }
            huntTimer = 3f + UMath.random() * 2f;
            huntCounter = PH.choose(new List<int>
            {
                2,
                3
            }) - phase;
        }
    }

    /// <summary>
    /// Drives the timed death stages. While killState is nonzero, health and the health bar are
    /// pinned at 0 each update.
    /// </summary>
    protected void updateKillEvent()
    {
        if (killState > 0)
        {
            health = 0f;
            healthBar.setValue(0f);
        }
        if (killState == KILL_MOVING_STATE)
        {
            // Over the 1.4 s moving stage, maxSpeed drops by 100 per second, from 220 to 80.
            // Acceleration and the per-axis velocity caps shrink in step with it.
            float slowdown = 50f * timeElapsed;
            maxSpeed -= 2f * slowdown;
            a -= 2f * slowdown * (a / maxSpeed);
            maxVelocity.x -= slowdown * (maxVelocity.x / maxSpeed);
            maxVelocity.y -= slowdown * (maxVelocity.y / maxSpeed);
            float movingStageDuration = 1.4f;
            // The explosion interval, burst size, volume and shake strength are each computed by
            // scaleclamp from killStateMovingTimer over the 1.4 s stage.
            explosionSpeed = scaleclamp(killStateMovingTimer, 0f, movingStageDuration * 0.5f, 0.5f, 0.25f);
            explosionTimer += timeElapsed;
            if (explosionTimer >= explosionSpeed)
            {
                explosionTimer -= explosionSpeed;
                createExplosionEffect2(UMath.round(scaleclamp(killStateMovingTimer, 0f, movingStageDuration, 1f, 5f)), 100f);
                createExplosionSound2(UMath.round(scaleclamp(killStateMovingTimer, 0f, movingStageDuration, 0.2f, 2f)));
                FlxG.camera.shake(scaleclamp(killStateMovingTimer, 0f, movingStageDuration, 0.02f, 0.1f), 0.15f, null, true);
            }
            killStateMovingTimer += timeElapsed;
            // The body pulses between scale 0.8 and 1 + growMaxScale. Both that peak and the pulse
            // speed rise every second, so the throbbing widens and quickens.
            if (growingBody)
            {
                scaleX += timeElapsed * growingBodySpeed;
                if (scaleX >= 1f + growMaxScale)
                {
                    growingBody = false;
                }
            }
            else
            {
                scaleX -= timeElapsed * growingBodySpeed;
                if (scaleX <= 0.8f)
                {
                    growingBody = true;
                }
            }
            scaleY = scaleX;
            growMaxScale += 0.05f * timeElapsed * scaleclamp(growMaxScale, 0.1f, 0.5f, 4f, 1f);
            growingBodySpeed += 2f * timeElapsed;
            // After 1.4 s, kill() moves the sequence on to the explode stage.
            if (killStateMovingTimer >= movingStageDuration)
            {
                kill();
            }
        }
        else if (killState == KILL_PROPELER_STATE)
        {
            // Runs for a single update: it spawns one enlarged nuke explosion with a water splash
            // at the boss, then kill() reaches the final stage.
            killStatePropelerTimer += timeElapsed;
            StartEndNukeExplosion startEndNukeExplosion = game.startEndNukeExplosions.recycleFromThis(0);
            if (!startEndNukeExplosion._constructed)
            {
                startEndNukeExplosion.Construct();
            }
            startEndNukeExplosion.reset();
            startEndNukeExplosion.growSpeed *= 1.2f;
            startEndNukeExplosion.shrinkSpeed = 5f;
            startEndNukeExplosion._x = _x;
            startEndNukeExplosion._y = _y;
            FlxG.camera.shake(0.01f, 0.3f, null, true);
            game.createWaterSplash(startEndNukeExplosion, 2.4f);
            kill();
        }
    }

    protected void createExplosionSound2(float volume = 3f)
    {
        SFX.OldBoss1EndingExplosions(volume);
    }

    protected void createExplosionEffect2(int amount = 8, float addVel = 100f, float delay = 0f)
    {
        for (int i = 0; i < amount; i++)
        {
            ExplosionEffect explosionEffect = game.explosionEffects.recycleFromThis(0);
            if (!explosionEffect._constructed)
            {
                explosionEffect.Construct();
            }
            explosionEffect.reset();
            explosionEffect._x = _x;
            explosionEffect._y = _y;
            explosionEffect.setAnimation(0f);
            // Every effect starts on the boss and gets a push of addVel in a random direction.
            explosionEffect.motion_add(addVel, 360f * UMath.random());
        }
    }
}
