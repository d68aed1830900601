using UnityEngine;

/// <summary>
/// Swimmer carrying explosives. Surfaced and within 40 units of the player it blows up, and it also
/// blows up when killed, like the suicide soldier.
/// </summary>
public class SoldierSuicideSwimmer : SoldierSwimmer
{
	public void Construct()
	{
		base.Construct();
		loadGraphic(Data.instance.SpriteSoldierSwimmer);
		deathName = "SUICIDE SWIMMER";
	}

	public override void update()
	{
		base.update();
		if (!immortal && spawned && exists && distanceTo(player._x, player._y) < 40)
		{
			kill();
		}
	}

	public override void kill()
	{
		if (exists)
		{
			SuicideSoldier.explodeAt(_x, _y);
		}
		base.kill();
	}
}
