/// <summary>
/// Lightning between two linked tesla towers. The tower shows it, places it and stretches it to
/// the next tower; the propeller never touches it (Propeler checks its tag).
/// </summary>
public class TeslaLightning : EnemyBullet
{
	public void Construct()
	{
		base.Construct();
		loadGraphic(Data.instance.SpriteTeslaTowerLaser);
		originX = 0;
		tag = Tags.TESLA_LIGHTNING;
		pushPlayerOnHit = false;
		deathName = "TESLA TOWER";
	}
}
