using UnityEngine;

/// <summary>
/// Bomber that makes straight passes over the arena. Each pass aims at the spot where the player was
/// when it began, and the plane drops a nuke target there as it flies over. Off screen it is
/// immortal and waits a second before turning in for the next pass.
/// </summary>
public class ThunderPlane : Enemy
{
	protected FlxSprite damageOverlayCache;
	protected AirplaneTrailEffectMIG trail;
	protected bool wasOnScreen;
	protected bool droppedNuke;
	protected float waitingOffScreenTimer;
	protected Point bombPoint = new Point(0, 0);

	protected int STATE_WAITING = 0;
	protected int STATE_FLYING = 1;

	protected static Point pos = new Point(0, 0);
	protected static Point trailOffset = new Point(-20, 0);

	public void Construct()
	{
		base.Construct();

		loadGraphic(Data.instance.SpriteAirPlaneMIG);
		loadShadowSprite(Data.instance.SpriteMIGShadow);
		if (damageOverlayCache == null)
		{
			damageOverlayCache = FlxNew.Create<FlxSprite>(false);
			damageOverlayCache.Construct(0, 0, Data.instance.SpriteDamageAirplaneMIG);
		}
		damageOverlay = damageOverlayCache;

		enemySpawnMarkerTimerMulti = 1;
		isFlying = true;
		explosionSize = 5;
		killPoints = 2;
		setStartHealth(6);
		deathName = "THUNDER PLANE";
		difficulty = 1;
		damage = MEDIUM_DAMAGE_40;
		partsScale = 1.2f;

		trail = FlxNew.Create<AirplaneTrailEffectMIG>(false);
		trail.Construct();
		trail.reset();
		trail.parent = this;
		trail.lifeFadeSpeed = 20;

		game.enemiesDrawGroupFlyingUnits.add(this);
	}

	public override void reset()
	{
		base.reset();
		trail.reset();
		wasOnScreen = false;
		// Immortal until it first enters the screen.
		immortal = true;
		startPass();
	}

	protected void startPass()
	{
		cs = STATE_FLYING;
		droppedNuke = false;
		bombPoint.x = player._x;
		bombPoint.y = player._y;
		speed = 300;
		setVelocity(speed, angleTowards(bombPoint.x, bombPoint.y));
		angle = direction = getDirection();
	}

	protected override void setStartMovement(float speed)
	{
	}

	public override void update()
	{
		base.update();

		// The -60 margin makes enter and exit trigger only once the plane is clearly in or out.
		bool isOnSreen = onScreen(null, -60);
		if (isOnSreen && !wasOnScreen)
		{
			immortal = false;
			SFX.AirplaneEnteredScreenAfterSpawned();
		}
		else if (!isOnSreen && wasOnScreen)
		{
			cs = STATE_WAITING;
			waitingOffScreenTimer = 1;
			immortal = true;
			velocity.x = velocity.y = 0;
		}
		wasOnScreen = isOnSreen;

		if (cs == STATE_WAITING)
		{
			waitingOffScreenTimer -= timeElapsed;
			if (waitingOffScreenTimer < 0)
			{
				startPass();
			}
		}
		else if (!droppedNuke && spawned && distanceTo(bombPoint.x, bombPoint.y) < 20)
		{
			dropNuke();
		}
	}

	protected void dropNuke()
	{
		droppedNuke = true;
		NukeTarget target = game.standardNukeTargets.recycleFromThis(0);
		if (!target._constructed)
		{
			target.Construct();
		}
		target.reset();
		target._x = bombPoint.x;
		target._y = bombPoint.y;
	}

	public override void onHit(FlxSprite _object)
	{
		if (_object.tag != Tags.PROPELER)
		{
			base.onHit(_object);
		}
		else
		{
			hurt(_object.damage * 0.4f);
		}
	}

	public override void draw()
	{
		PH.attachToPart(trail, this, trailOffset, angle, pos);
		trail.x = pos.x;
		trail.y = pos.y;
		trail.angle = angle;
		trail.draw();

		base.draw();
	}

	public override void destroy()
	{
		if (trail != null)
		{
			trail.destroy();
		}
		trail = null;
		base.destroy();
	}

	protected override void explodeIntoParts()
	{
	}
}
