/*
 * A sprite that, while drawSprites is set, draws each attached sprite after itself. Before each
 * draw it overwrites those sprites' x, y and scale with its own.
 */
using System.Collections.Generic;

public class MultipleDrawFlxSprite : FlxSprite
{
	public List<FlxSprite> sprites = new List<FlxSprite>();

	public bool drawSprites;

	public void Construct()
	{
		Construct(0f, 0f);
	}

	public void addSprite(FlxSprite sprite)
	{
		sprites.Add(sprite);
	}

	public override void draw()
	{
		base.draw();
		if (drawSprites)
		{
			foreach (FlxSprite sprite in sprites)
			{
				sprite.scaleX = scaleX;
				sprite.scaleY = scaleY;
				sprite.x = x;
				sprite.y = y;
				sprite.draw();
			}
		}
	}
}
