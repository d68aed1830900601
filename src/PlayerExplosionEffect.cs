/*
 * A one-shot explosion playing every frame of the player explosion sheet at 30 fps. When it
 * finishes, it hides itself, logs and calls player.onExplosionFinished, so play must run again to
 * show it.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerExplosionEffect : FlxSprite
{
	public PlayerExplosionEffect()
	{
	}
	
	public void Construct()
	{
		Construct(0, 0);

		loadGraphic(Data.instance.SpritePlayerExplosionEffect, true);

		List<int> listQueue = new List<int>();

		for (int i = 0; i < Data.instance.SpritePlayerExplosionEffect.Length; i++)
		{
			listQueue.Add(i);
		}

		animation.add("normal", listQueue, 30, false);
	}

	public void play(float midX, float midY)
	{
		_x = midX;
		_y = midY;

		exists = true;

		animation.play("normal", true);
	}
	
	public override void update()
	{
		base.update();

		if (animation.get_finished())
		{
			exists = false;
			log("explosion destroyed!!!!");
			player.onExplosionFinished();
		}
	}
}
