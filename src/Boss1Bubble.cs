/*
 * Runs one piece of the boss formation. Each update picks one of three movement modes. A flying
 * piece keeps its heading and speeds up until it leaves the screen. An attached piece is pinned to
 * its polar slot around parentBoss, rotated by the boss's formationAngle. A separated piece runs
 * OnSeparated, which here chases a point near the player. Attached pieces face away from the boss,
 * and separated following pieces turn toward the player.
 */
using System.Collections.Generic;

public class Boss1Bubble : Enemy
{
    public Boss1 parentBoss;

    public float startDistance;

    public float startAngle;

    public bool separated;

    public bool follows;

    public float shieldPropelerMulti = 10f;

    protected float maxSpeed = 150f;

    protected float acc = 500f;

    public bool flies;

    protected float followOffX;

    protected float followOffY;

    /// <summary>
    /// One true entry among thirteen, so spawnAmmoManager only passes on to the base when that
    /// entry is drawn.
    /// </summary>
    protected static ChanceStruct<bool> spawnAmmoChance = new ChanceStruct<bool>(new List<bool>
    {
        true,
        false,
        false,
        false,
        false,
        false,
        false,
        false,
        false,
        false,
        false,
        false,
        false
    }, true);

    public new void Construct()
    {
        base.Construct();
        explosionSize = 1;
        deathName = "THE BOSS";
        damage = 90f;
        killPoints = 0.25f;
        killValue = 0.1f;
        difficulty = 0f;
        game.enemiesDrawGroupFlyingBossUnits.add(this);
        isSoldier = true;
    }

    public override void reset()
    {
        base.reset();
        velocity.x = (velocity.y = 0f);
        separated = false;
        follows = false;
        flies = false;
        // Each bubble chases its own point up to 60 px from the player on each axis. Its speed cap
        // of 120 plus up to 60 and acceleration of 400 plus up to 300 are redrawn on every reset.
        followOffX = randomRange(-60f, 60f);
        followOffY = randomRange(-60f, 60f);
        maxSpeed = 120f + UMath.random() * 60f;
        acc = 400f + UMath.random() * 300f;
    }

    protected virtual void followParent()
    {
        _x = parentBoss._x + lengthdir_x(startDistance, startAngle + parentBoss.formationAngle);
        _y = parentBoss._y + lengthdir_y(startDistance, startAngle + parentBoss.formationAngle);
    }

    protected virtual void OnSeparated()
    {
        motion_add(acc * timeElapsed, angleTowards(player._x + followOffX, player._y + followOffY));
        limitVelocity(maxSpeed);
    }

    public override void update()
    {
        if (flies)
        {
            // Adds 300 speed per second along the current direction and kills the bubble once it
            // is off screen.
            setVelocity(totalVelocity() + 300f * timeElapsed, getDirection());
            if (!simpleOnScreen())
            {
                kill();
            }
        }
        else if (!separated)
        {
            followParent();
        }
        else
        {
            OnSeparated();
        }
        if (!separated)
        {
            angle = angleTowards(parentBoss._x, parentBoss._y) + 180f;
        }
        else if (separated && follows)
        {
            angle = rotateTowardAngle(angle, angleTowards(player._x, player._y), 300f);
        }
        base.update();
    }

    public override void kill()
    {
        base.kill();
    }

    public override void draw()
    {
        base.draw();
    }

    protected virtual void createBloodSplatExplosion()
    {
        float splatOffset = 6f;
        for (int i = 0; i < 2; i++)
        {
            SoldierBloodSplatEffect.Create(_x + lengthdir_x(splatOffset, i * 180), _y + lengthdir_y(splatOffset, i * 180));
        }
    }

    protected override void explodeIntoParts()
    {
    }

    protected override void drawSpawnMarker()
    {
    }

    protected override void addScoreToPlayer()
    {
        level.addScore(level.calculateScore(killPoints), _x, _y, false);
    }

    protected override void createExplosionSound()
    {
    }

    protected override void createShake()
    {
        FlxG.camera.shake(0.02f, 0.3f, null, true);
    }

    protected override void spawnAmmoManager()
    {
        if (spawnAmmoChance.getRndElement(true, false))
        {
            base.spawnAmmoManager();
        }
    }
}
