/// <summary>
/// Slow starship shot, also fired by the first boss's bubbles.
/// </summary>
public class StarShipBullet : EnemyBullet
{
	public void Construct()
	{
		base.Construct();
		loadGraphic(Data.instance.SpriteStarShipLaserBullet);
		deathName = "STARSHIP";
		eBullets.add(this);
	}

	public override void reset()
	{
		base.reset();
		speed = 80;
		scaleX = scaleY = 1;
	}
}
