/// <summary>
/// Homing nuke of the big tank. When it is destroyed it bursts into a nuke explosion that hurts
/// the player but spares the enemies, so shooting it down by the tank cannot harm the tank.
/// </summary>
public class NukeMissile : ZepelinMissile
{
	public void Construct()
	{
		base.Construct();
		deathName = "NUKE MISSILE";
	}

	public override void kill()
	{
		if (!exists)
		{
			return;
		}

		NukeExplosion nuke = game.nukeExplosions.recycleFromThis(0);
		if (!nuke._constructed)
		{
			nuke.Construct();
		}
		nuke.reset();
		nuke._x = _x;
		nuke._y = _y;
		nuke.setExplosionSizeAndSpeed(0.585f, 0.75f, 2);
		nuke.enemyDamage = 0;

		base.kill();
	}
}
