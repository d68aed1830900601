/*
 * Defines a basic enemy with 2 health, a quarter difficulty and medium damage; the remaining
 * overrides only pass through to the base class.
 */
using UnityEngine;

public class Template : Enemy {

	public void Construct()
	{
		base.Construct();

		this.enemySpawnMarkerTimerMulti = 1f;
		this.killPoints = 1f;
		this.setStartHealth(2);
		this.deathName = "PASSER";
		this.difficulty = 1f / 4f;
		this.damage = MEDIUM_DAMAGE_40;
		this.partsScale = 1.2f;
		this.spawnDist = 0.8f;
	}

	public override void onHit(FlxSprite _object)
	{
		// Propeller hits skip the base hit handling and apply their damage straight through hurt;
		// any other object goes through base onHit.
		if(_object.tag != Tags.PROPELER)
		{
			base.onHit (_object);
		}
		else
		{
			hurt(_object.damage);
		}
		return;
	}

	public override void kill()
	{
		base.kill();
		return;
	}

	public override void reset()
	{
		base.reset();
		return;
	}

	public override void destroy()
	{
		base.destroy();
		return;
	}

	public override void update()
	{
		base.update();
	}

	public override void draw()
	{
		base.draw();
	}
}
