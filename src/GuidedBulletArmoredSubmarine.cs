/// <summary>
/// Armored laser-submarine guided bullet, held in its own static pool.
/// </summary>
public class GuidedBulletArmoredSubmarine : GuidedBullet
{
	public static FlxTypedGroupGuidedBulletArmoredSubmarine group;

	public void Construct()
	{
		base.Construct();
		loadGraphic(Data.instance.SpriteEnemyLaserSubmarineArmoredBullet);
		deflectedSpriteGraphic = Data.instance.SpriteEnemyLaserSubmarineArmoredBulletDeflected;
	}

	public static void CreateGroup()
	{
		group = FlxNew.Create<FlxTypedGroupGuidedBulletArmoredSubmarine>();
		group.Construct();
	}
}
