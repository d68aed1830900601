/// <summary>
/// Star-shaped enemy gun shot, from the enemyGunStarBullets pool.
/// </summary>
public class EnemyGunStarBullet : EnemyGunBullet
{
	public void Construct()
	{
		base.Construct();
		loadGraphic(Data.instance.SpriteEnemyGunStarBullet);
	}
}
