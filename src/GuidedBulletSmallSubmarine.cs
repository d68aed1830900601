/// <summary>
/// Small laser-submarine guided bullet, held in its own static pool.
/// </summary>
public class GuidedBulletSmallSubmarine : GuidedBullet
{
	public static FlxTypedGroupGuidedBulletSmallSubmarine group;

	public void Construct()
	{
		base.Construct();
		loadGraphic(Data.instance.SpriteEnemySmallLaserSubmarineBullet);
		deflectedSpriteGraphic = Data.instance.SpriteEnemySmallLaserSubmarineBulletDeflected;
	}

	public static void CreateGroup()
	{
		group = FlxNew.Create<FlxTypedGroupGuidedBulletSmallSubmarine>();
		group.Construct();
	}
}
