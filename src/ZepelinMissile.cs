/// <summary>
/// Missile a zeppelin fires. It is a small enemy: guns and the propeller shoot it down and it
/// blows up on the player. It flies along direction; a homing missile turns toward the player
/// for its first 3 s. Once it has been on screen and leaves it, it is gone without exploding.
/// </summary>
public class ZepelinMissile : BulletEnemy
{
	public bool isHoming;

	protected float homingTimer;

	protected float turnSpeed = 60;

	protected bool wasOnScreen;

	protected FlxSprite damageOverlayCache;

	public void Construct()
	{
		base.Construct();

		loadGraphic(Data.instance.SpriteZepelinMissile);
		loadShadowSprite(Data.instance.SpriteZepelinMissileShadow);

		if (damageOverlayCache == null)
		{
			damageOverlayCache = FlxNew.Create<FlxSprite>(false);
			damageOverlayCache.Construct(0, 0, Data.instance.SpriteDamageZepelinMissile, false);
		}
		damageOverlay = damageOverlayCache;

		setStartHealth(1);
		killPoints = 0;
		killValue = 0;
		giveCombo = false;
		difficulty = 0;
		damage = SMALL_DAMAGE_30;
		deathName = "ZEPPELIN MISSILE";

		game.enemiesDrawGroupFlyingUnits.add(this);
	}

	public override void reset()
	{
		base.reset();
		speed = 160;
		isHoming = false;
		homingTimer = 3;
		wasOnScreen = false;
	}

	public override void update()
	{
		if (isHoming && homingTimer > 0)
		{
			homingTimer -= timeElapsed;
			direction = rotateTowardAngle(direction, angleTowardsPlayer(), turnSpeed);
		}
		angle = direction;
		setVelocity(speed, direction);

		base.update();

		if (onScreen())
		{
			wasOnScreen = true;
		}
		else if (wasOnScreen)
		{
			exists = false;
		}
	}
}
