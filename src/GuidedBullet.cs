/// <summary>
/// Laser-submarine shot fired in chained bursts. While guider is set, the firing turret keeps
/// the bullet on its line; a hit or a deflection frees it.
/// </summary>
public class GuidedBullet : EnemyBullet
{
	public LaserSubmarineTurret guider;

	public void Construct()
	{
		base.Construct();
		loadGraphic(Data.instance.SpriteLaserSubBullet);
		deflectedSpriteGraphic = Data.instance.SpriteLaserSubBulletDeflected;
		deathName = "SUBMARINE";
		eBullets.add(this);
	}

	public override void reset()
	{
		base.reset();
		speed = 600;
		scaleX = scaleY = 1;
		guider = null;
	}

	public override void onHit(FlxSprite _object)
	{
		guider = null;
		base.onHit(_object);
	}
}
