using UnityEngine;

/// <summary>
/// Marker on the ground where a nuke is about to land. It pulses, faster as the fuse runs out, then
/// fires: a nuke explosion that hurts everything under it, the player included.
/// </summary>
public class NukeTarget : FlxSprite
{
	protected float fuseTime = 2.5f;
	protected float explosionSize = 0.6f;
	protected float fuseTimer;
	protected float pulseTimer;

	public void Construct()
	{
		Construct(0, 0, null, false);
		loadGraphic(Data.instance.SpriteNukeTarget);
		game.nukeTargets.add(this);
	}

	public override void reset()
	{
		base.reset();
		fuseTimer = fuseTime;
		pulseTimer = 0;
		alpha = 1;
		scaleX = scaleY = 1;
	}

	public override void update()
	{
		base.update();

		fuseTimer -= timeElapsed;
		// The pulse runs from 3 to 12 beats a second as the fuse burns down.
		pulseTimer += timeElapsed * scaleclamp(fuseTimer, fuseTime, 0, 3, 12);
		scaleX = scaleY = 1 + 0.15f * UMath.sin(pulseTimer * 2 * UMath.PI);
		alpha = 0.6f + 0.4f * UMath.abs(UMath.sin(pulseTimer * UMath.PI));

		if (fuseTimer <= 0)
		{
			fire();
			kill();
		}
	}

	protected virtual void fire()
	{
		NukeExplosion nuke = game.nukeExplosions.recycleFromThis(0);
		if (!nuke._constructed)
		{
			nuke.Construct();
		}
		nuke.reset();
		nuke._x = _x;
		nuke._y = _y;
		nuke.setExplosionSizeAndSpeed(explosionSize, 2.5f, 2);
		game.createWaterSplash(nuke, explosionSize);
		FlxG.camera.shake(0.01f, 0.2f, null, true);
	}
}
