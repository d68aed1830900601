/// <summary>
/// Shot of an enemy gun, from the enemyGunBullets pool.
/// </summary>
public class EnemyGunBullet : EnemyBullet
{
	public void Construct()
	{
		base.Construct();
		loadGraphic(Data.instance.SpriteEnemyBullet);
		eBullets.add(this);
	}

	public override void reset()
	{
		base.reset();
		speed = 150;
		scaleX = scaleY = 1;
	}
}
