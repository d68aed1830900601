/// <summary>
/// Basic soldier shot from the shared soldierBullets pool. It flies straight, keeps the sprite
/// angle its shooter gives it and is deflected by the propeller like every enemy bullet.
/// </summary>
public class SoldierBullet : EnemyBullet
{
	/// <summary>
	/// Set and cleared by the deflecting tutorial, which also clears them for dead bullets, so
	/// reset leaves them alone.
	/// </summary>
	public bool wasDeflected;
	public bool homingAndAvoiding;

	public void Construct()
	{
		base.Construct();
		loadGraphic(Data.instance.SpriteBulletSoldiersBasic);
		deflectedSpriteGraphic = Data.instance.SpriteBulletSoldiersBasicDeflected;
		deathName = "SOLDIER";
		eBullets.add(this);
	}

	public override void reset()
	{
		base.reset();
		speed = 150;
		angle = 0;
		scaleX = scaleY = 1;
	}
}
