using UnityEngine;

/// <summary>
/// Armoured hulk that cannot be destroyed and simply passes through: it crosses the arena from its
/// spawn edge toward the far side and is gone once it has left the screen. A hit makes it back off
/// for a moment before it pushes on.
/// </summary>
public class Passer : Enemy
{
	protected float passDirection;
	protected float wasHit;
	protected bool wasOnScreen;
	protected bool movesAwayOnHit = true;

	public new void Construct()
	{
		base.Construct();

		loadGraphic(Data.instance.SpriteObstacle);

		enemySpawnMarkerTimerMulti = 1.0f;
		killPoints = 1;
		// Health is set so high that it is in practice never destroyed by damage.
		setStartHealth(20000000);
		deathName = "PASSER";
		difficulty = 0.25f;
		damage = MEDIUM_DAMAGE_40;
		partsScale = 1.2f;
		spawnDist = 0.8f;

		game.enemiesDrawGroupGroundUnits.add(this);
	}

	public override void reset()
	{
		base.reset();
		wasHit = 0;
		wasOnScreen = false;
	}

	protected override void setStartMovement(float speed)
	{
		this.speed = 60;
		passDirection = angleTowards(FlxG.center, FlxG.center) + randomRange(20, -20);
		setVelocity(this.speed, passDirection);
		angle = direction = passDirection;
	}

	public override void onHit(FlxSprite _object)
	{
		// Propeller hits bypass the base hit handling and only apply their damage.
		if (_object.tag != Tags.PROPELER)
		{
			base.onHit(_object);
		}
		else
		{
			hurt(_object.damage);
		}

		if (movesAwayOnHit)
		{
			wasHit = 1;
		}
	}

	public override void update()
	{
		base.update();
		if (!spawned)
		{
			return;
		}

		wasHit -= timeElapsed;
		motion_add(120 * timeElapsed, wasHit > 0 ? passDirection + 180 : passDirection);
		limitVelocity(60);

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
