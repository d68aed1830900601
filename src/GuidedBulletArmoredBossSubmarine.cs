/// <summary>
/// Armored boss laser-submarine guided bullet, held in its own static pool.
/// </summary>
public class GuidedBulletArmoredBossSubmarine : GuidedBullet
{
	public static FlxTypedGroupGuidedBulletArmoredBossSubmarine group;

	public void Construct()
	{
		base.Construct();
		loadGraphic(Data.instance.SpriteEnemyLaserSubmarineBoss2ArmoredBullet);
		deflectedSpriteGraphic = Data.instance.SpriteEnemyLaserSubmarineBoss2ArmoredBulletDeflected;
	}

	public static void CreateGroup()
	{
		group = FlxNew.Create<FlxTypedGroupGuidedBulletArmoredBossSubmarine>();
		group.Construct();
	}
}
