/// <summary>
/// The plain spy camera drone: two hits of health and the base chase toward the player.
/// </summary>
public class BasicCameraEnemy : CameraEnemyBase
{
	protected FlxSprite damageOverlayCache;

	public void Construct()
	{
		base.Construct();

		loadGraphic(Data.instance.SpriteEnemyBasicCamera);
		loadShadowSprite(Data.instance.SpriteEnemyBasicCameraShadow);
		if (damageOverlayCache == null)
		{
			damageOverlayCache = FlxNew.Create<FlxSprite>(false);
			damageOverlayCache.Construct(0, 0, Data.instance.SpriteEnemyBasicCameraDamage);
		}
		damageOverlay = damageOverlayCache;
	}
}
