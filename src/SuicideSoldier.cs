using UnityEngine;

/// <summary>
/// Kamikaze soldier strapped with explosives. It runs at the player and blows up when it reaches
/// them; shot or cut down, it blows up where it falls. The blast hurts the player and every enemy
/// in it, other suicide soldiers included.
/// </summary>
public class SuicideSoldier : SoldierKamikazeBasic
{
	public void Construct()
	{
		base.Construct();
		loadGraphic(Data.instance.SpriteSoldierSuicide);
		loadShadowSprite(Data.instance.SpriteSoldier1Shadow);
		deathName = "SUICIDE SOLDIER";
	}

	public override void update()
	{
		base.update();
		if (spawned && exists && distanceTo(player._x, player._y) < 24)
		{
			kill();
		}
	}

	public override void kill()
	{
		if (exists)
		{
			explodeAt(_x, _y);
		}
		base.kill();
	}

	public static void explodeAt(float x, float y)
	{
		NukeExplosion nuke = _game.nukeExplosions.recycleFromThis(0);
		if (!nuke._constructed)
		{
			nuke.Construct();
		}
		nuke.reset();
		nuke._x = x;
		nuke._y = y;
		nuke.enemyDamage = 100;
		nuke.spawnExplosionEffects = false;
		nuke.setExplosionSizeAndSpeed(0.3f, 4, 2);
		FlxG.camera.shake(0.01f, 0.15f, null, true);
		SFX.EnemyExplosion();
	}
}
