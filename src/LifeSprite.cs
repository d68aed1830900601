/// <summary>
/// One life icon in the HUD's life column. It starts white; NewInGameMenu.onLifeChanged blacks out
/// the first white icon when a life is lost.
/// </summary>
public class LifeSprite : FlxSprite
{
	public void Construct()
	{
		Construct(0, 0);
		loadGraphic(Data.instance.SpriteUIHeart);
		shakesOpposite = false;
	}
}
