/// <summary>
/// Big tank shell, from the bigTankBullets pool.
/// </summary>
public class BigTankBullet : TankBullet
{
	public void Construct()
	{
		base.Construct();
		loadGraphic(Data.instance.SpriteBigTankBullet);
	}
}
