/// <summary>
/// Wall bullet the levels send in rows from a screen edge. Callers turn off the off-screen kill
/// so it survives until it has crossed the screen.
/// </summary>
public class SoldierSideBullet : SoldierBullet
{
	public static FlxTypedGroupSoldierSideBullet group;

	public void Construct()
	{
		base.Construct();
		loadGraphic(Data.instance.SpriteSideBullet1);
		deflectedSpriteGraphic = Data.instance.SpriteSideBullet1Deflected;
	}

	public static void CreateGroup()
	{
		group = FlxNew.Create<FlxTypedGroupSoldierSideBullet>();
		group.Construct();
	}
}
