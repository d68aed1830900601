/// <summary>
/// A Soldier subclass marked as armored. It uses the same sprites and volley logic, but its
/// shootBullet does not rotate the bullet sprite to match its direction.
/// </summary>
public class SoldierArmored : Soldier
{
	public static FlxTypedGroupSoldierArmored group;
	
	public void Construct()
	{
		base.Construct();
		
		loadGraphic(Data.instance.SpriteEnemySoldierBasicShoots);
		
		loadShadowSprite(Data.instance.SpriteSoldier1Shadow);
		
		isArmored = true;
		
	}
	
	protected override void shootBullet()
	{
		SoldierBullet bullet = game.soldierBullets.recycleFromThis();
		if (!bullet._constructed)
		{
			bullet.Construct();
		}
		bullet.reset();
		
		// Writes to Soldier's static scratch points, which are shared with all soldiers and only
		// valid during this call.
		Soldier.bulletPos.setTo(_x, _y);
		
		bullet.setPositionRelativeToParent(Soldier.bulletPos, 0, Soldier.bulletOff, this);
		bullet.direction = angleTowardsPlayer() - 15 + UMath.random() * 30;			
		bullet.setVelocity(bullet.speed, bullet.direction);
	}
	
	/// <summary>
	/// Must run before anything reads group.
	/// </summary>
	public static void CreateGroup()
	{
		group = FlxNew.Create<FlxTypedGroupSoldierArmored>();
		group.Construct();
	}
}
