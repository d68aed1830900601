/// <summary>
/// Homing missile of the missile submarine. The submarine only places it, so it aims at the
/// player on its first update and then homes like a zeppelin missile.
/// </summary>
public class MissileSubmarineMissile : ZepelinMissile
{
	protected bool aimed;

	public void Construct()
	{
		base.Construct();
		loadGraphic(Data.instance.SpriteMissileSubmarineMissile, true);
		deathName = "MISSILE SUBMARINE";
	}

	public override void reset()
	{
		base.reset();
		isHoming = true;
		aimed = false;
	}

	public override void update()
	{
		if (!aimed)
		{
			aimed = true;
			direction = angleTowardsPlayer();
		}
		base.update();
	}
}
