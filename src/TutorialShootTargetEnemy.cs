using UnityEngine;

/// <summary>
/// Harmless practice target for the tutorials. It glides down from above to hover near the top of
/// the arena, drifting from side to side until it is shot.
/// </summary>
public class TutorialShootTargetEnemy : Enemy
{
	protected FlxSprite damageOverlayCache;
	protected float hoverY;
	protected float driftDir;

	public void Construct()
	{
		base.Construct();

		loadGraphic(Data.instance.SpriteEnemyTargetTutorial2);
		loadShadowSprite(Data.instance.SpriteEnemyTargetTutorial2Shadow);
		if (damageOverlayCache == null)
		{
			damageOverlayCache = FlxNew.Create<FlxSprite>(false);
			damageOverlayCache.Construct(0, 0, Data.instance.SpriteEnemyTargetTutorial2Damaged);
		}
		damageOverlay = damageOverlayCache;

		isFlying = true;
		killPoints = 0.5f;
		setStartHealth(2);
		deathName = "TARGET";
		difficulty = 0;
		damage = 0;
		partsScale = 1;
		ammoSpawnNumber = 1;

		game.enemiesDrawGroupFlyingUnits.add(this);
	}

	public override void reset()
	{
		base.reset();
		hoverY = randomRange(60, 140);
		driftDir = UMath.random() < 0.5f ? 1 : -1;
	}

	protected override void setStartMovement(float speed)
	{
		velocity.x = velocity.y = 0;
	}

	public override void update()
	{
		base.update();
		if (!spawned)
		{
			return;
		}

		_y = PH.towardValue(_y, hoverY, 80 * timeElapsed);
		_x += driftDir * 30 * timeElapsed;
		if ((_x < 40 && driftDir < 0) || (_x > gameSize.x - 40 && driftDir > 0))
		{
			driftDir = -driftDir;
		}
	}

	protected override void explodeIntoParts()
	{
	}
}
