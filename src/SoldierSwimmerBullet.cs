/// <summary>
/// Swimmer soldier shot, held in its own static pool.
/// </summary>
public class SoldierSwimmerBullet : SoldierBullet
{
	public static FlxTypedGroupSoldierSwimmerBullet group;

	public void Construct()
	{
		base.Construct();
		loadGraphic(Data.instance.SpriteSoldierSwimmerBullet);
		deflectedSpriteGraphic = Data.instance.SpriteSoldierSwimmerBulletDeflected;
	}

	public static void CreateGroup()
	{
		group = FlxNew.Create<FlxTypedGroupSoldierSwimmerBullet>();
		group.Construct();
	}
}
