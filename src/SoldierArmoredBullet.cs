/// <summary>
/// Armored soldier shot, held in its own static pool.
/// </summary>
public class SoldierArmoredBullet : SoldierBullet
{
	public static FlxTypedGroupSoldierArmoredBullet group;

	public void Construct()
	{
		base.Construct();
		loadGraphic(Data.instance.SpriteSoldierArmoredBullet);
		deflectedSpriteGraphic = Data.instance.SpriteSoldierArmoredBulletDeflected;
	}

	public static void CreateGroup()
	{
		group = FlxNew.Create<FlxTypedGroupSoldierArmoredBullet>();
		group.Construct();
	}
}
