/// <summary>
/// Soldier armed with a starship blaster: its shots are starship bullets, slower but larger than
/// soldier bullets.
/// </summary>
public class StarshipSoldier : Soldier
{
	public void Construct()
	{
		base.Construct();
		loadGraphic(Data.instance.SpriteSoldierStarship);
		loadShadowSprite(Data.instance.SpriteSoldier1Shadow);
		deathName = "STAR SOLDIER";
	}

	protected override void shootBullet()
	{
		StarShipBullet bullet = game.starshipBullets.recycleFromThis(0);
		if (!bullet._constructed)
		{
			bullet.Construct();
		}
		bullet.reset();
		bulletPos.setTo(_x, _y);
		bullet.setPositionRelativeToParent(bulletPos, 0, bulletOff, this);
		bullet.direction = angleTowardsPlayer() - 15 + UMath.random() * 30;
		bullet.setVelocity(bullet.speed, bullet.direction);
		bullet.angle = bullet.direction;
	}
}
