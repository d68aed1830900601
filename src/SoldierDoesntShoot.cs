/// <summary>
/// A Soldier variant with its own sprite and canShoot false. It still moves and uses up volley
/// shots, but it never fires bullets.
/// </summary>
public class SoldierDoesntShoot : Soldier
{
	public static FlxTypedGroupSoldierDoesntShoot group;
	
	public void Construct()
	{
		base.Construct();
		
		loadGraphic(Data.instance.SpriteEnemySoldierKamikazeDoesntShoot);
		
		loadShadowSprite(Data.instance.SpriteSoldier1Shadow);
		
		canShoot = false;
	}
	
	public static void CreateGroup()
	{
		group = FlxNew.Create<FlxTypedGroupSoldierDoesntShoot>();
		group.Construct();
	}

}
