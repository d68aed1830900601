/// <summary>
/// Runs the shield piece of the boss formation. While color is 255 it counts down 3 per second and,
/// each time the count runs out, fires one starship bullet at speed 80 toward the player within ±45
/// degrees, then draws a new delay of 0.3 to 1.2. Construct gives it 1.5 scaled health and marks it
/// immortal, and onHit only turns on the damage overlay. OnSeparated does nothing, so a separated
/// shield that is not flying stays where it is. In hard mode its kill fires three bullets at 250
/// within ±15 degrees of one random direction.
/// </summary>
public class Boss1BubbleShield : Boss1Bubble
{
    protected float shootTimer = 0.5f;

    protected static Point bulletPos = new Point(0f, 0f, 0f, 0);

    protected static Point bulletOff = new Point(0f, 0f, 0f, 0);

    protected static int starshipCounter = 0;

    public new void Construct()
    {
        base.Construct();
        loadGraphic(Data.instance.SpriteEnemyBoss1PartShield);
        deathName = "ALIEN SHIELD";
        startHealth = (health = 1.5f * level.healthMulti * level.globalHealthMulti);
        killValue = 0f;
        if (level.countAnyKillForProgress)
        {
            killValue = 1f;
        }
        immortal = true;
    }

    public override void update()
    {
        if (color == 255)
        {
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
    }

    public override void onHit(FlxSprite _object)
    {
        damageOverlayTurnON();
    }

    protected override void OnSeparated()
    {
    }

    public override void kill()
    {
        if (Level.isHardMode)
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
