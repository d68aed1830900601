using UnityEngine;

/// <summary>
/// Big, tough plane flown by AirplaneMoveLogicAttackWhenAttacked: it circles the middle of the
/// arena and makes a run at the player after its first loop and after each time it is hit. It fires
/// only while such a run is due.
/// </summary>
public class AirPlaneBigAvenger : AirPlane
{
	protected override void iniSetup()
	{
		loadGraphic(Data.instance.ImgAirPlaneEasy);
		loadShadowSprite(Data.instance.ImgAirPlaneEasyShadow);
		if (damageOverlayCache == null)
		{
			damageOverlayCache = FlxNew.Create<FlxSprite>(false);
			damageOverlayCache.Construct(0, 0, Data.instance.ImgAirPlaneEasyDamage);
		}
		damageOverlay = damageOverlayCache;

		explosionSize = 6;
		killPoints = 2;
		setStartHealth(12);
		deathName = "AVENGER";
		difficulty = 1.5f;
		damage = BIG_DAMAGE_50;

		movementLogic = createMoveLogic();
	}

	protected override MoveLogic createMoveLogic()
	{
		AirplaneMoveLogicAttackWhenAttacked logic = FlxNew.Create<AirplaneMoveLogicAttackWhenAttacked>(false);
		logic.Construct();
		return logic;
	}

	protected override void loadTrailGraphic()
	{
	}

	public override void reset()
	{
		base.reset();
		(movementLogic as AirplaneMoveLogicAttackWhenAttacked).wasHit = true;
	}

	public override void onHit(FlxSprite _object)
	{
		base.onHit(_object);
		AirplaneMoveLogicAttackWhenAttacked logic = movementLogic as AirplaneMoveLogicAttackWhenAttacked;
		if (!logic.wasHit)
		{
			showNoticedEffect();
		}
		logic.wasHit = true;
	}

	protected override void shoot()
	{
		// Fires only while a run at the player is due.
		if ((movementLogic as AirplaneMoveLogicAttackWhenAttacked).wasHit || burstCount > 0)
		{
			base.shoot();
		}
	}
}
