/// <summary>
/// A red full-screen flash over the HUD when the player is hit. open shows it at half alpha, and it
/// fades out in half a second.
/// </summary>
public class HurtScreen : FlxSprite
{
	public void Construct()
	{
		Construct(0, 0);
		loadGraphic(Data.instance.SpriteDotaa0000);
		// Laid out like the menu's black backdrop: a dot scaled over the whole square play area.
		scaleX = FlxG.height + 20;
		scaleY = FlxG.height;
		_x = FlxG.center;
		originY = 0;
		shakesOpposite = false;
		alpha = 0;
		exists = false;
	}

	public void open(FlxSprite hitByObject)
	{
		alpha = 0.5f;
		exists = true;
	}

	public override void update()
	{
		base.update();
		alpha -= timeElapsed;
		if (alpha <= 0f)
		{
			exists = false;
		}
	}
}
