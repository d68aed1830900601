using UnityEngine;

/// <summary>
/// Small, fragile plane that comes in groups from one spot and flies like the electric plane, but
/// never shoots.
/// </summary>
public class AirplaneSmall : AirPlane
{
	protected override void iniSetup()
	{
		loadGraphic(Data.instance.SpriteAirPlaneHard);
		loadShadowSprite(Data.instance.SpriteAirplaneSmallShadow);
		if (damageOverlayCache == null)
		{
			damageOverlayCache = FlxNew.Create<FlxSprite>(false);
			damageOverlayCache.Construct(0, 0, Data.instance.SpriteDamageAirplaneSmall);
		}
		damageOverlay = damageOverlayCache;

		explosionSize = 2;
		ammoSpawnNumber = 1;
		killPoints = 0.5f;
		setStartHealth(1.5f);
		deathName = "SMALL AIRPLANE";
		difficulty = 0.4f;
		damage = SMALL_DAMAGE_30;
		canShoot = false;

		movementLogic = createMoveLogic();
	}

	protected override void loadTrailGraphic()
	{
		trail.loadGraphic(Data.instance.SpriteAirplaneSmallTrailEffect);
	}
}
