/// <summary>
/// Tank shell fired in bursts, from the tankBurstBullets pool.
/// </summary>
public class TankBurstBullet : TankBullet
{
	public void Construct()
	{
		base.Construct();
		loadGraphic(Data.instance.SpriteBasicTankBullet);
	}
}
