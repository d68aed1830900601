/*
 * A one-shot explosion using frames 60 to 83 of the life-icon sheet at 30 fps. play moves and
 * revives it, and update hides it once the animation ends so the sprite can be reused.
 */
using UnityEngine;
using System.Collections.Generic;

public class LifeIconExplosionEffect : FlxSprite
{
	public LifeIconExplosionEffect()
	{
	}
	
	public void Construct()
	{
		Construct(0, 0);
		
		int spritesSkipped = 60;
		
		// The source array needs at least 84 frames; 24 are kept.
		Sprite[] explosionSprites = new Sprite[84 - spritesSkipped];
		
		for (int i = 0; i < (84 - spritesSkipped); i++)
		{
			explosionSprites[i] = Data.instance.SpriteLifeIconExplosionEffect[i + spritesSkipped];
		}
		
		loadGraphic(explosionSprites, true);
		
		List<int> listQueue = new List<int>();
		
		for (int i = 0; i < explosionSprites.Length; i++)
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
		}
	}
}
