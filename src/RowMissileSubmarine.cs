/// <summary>
/// A missile submarine variant whose fireMissile fires a row of three soldier bullets along its
/// heading instead of a missile, and returns null. Its draw pins the inherited missileTurret onto
/// the hull at a fixed part offset. destroy releases that turret before the base cleanup.
/// </summary>
public class RowMissileSubmarine : MissileSubmarine
{
	protected int shootInRowCount;
	
	protected static Point bulletPos = new Point();
	protected static Point bulletOff = new Point();
	protected static Point pos = new Point();
	/// <summary>
	/// Offset of the turret on the hull, in the hull's own frame before rotation.
	/// </summary>
	protected static Point partOff = new Point(11, 18);
		
	public void Construct()
	{
		base.Construct();
	}
	
	public override void reset()
	{
		base.reset();
		shootInRowCount = 0;
	}
	
	protected override MissileSubmarineMissile fireMissile()
	{
		
		// The cooldown grows by 0.2 for each living starship bullet and is then halved. With 3
		// living bullets it becomes (1.4 + 0.6) * 0.5 = 1.0.
		missileTimer = 1.4f + game.starshipBullets.countLiving() * 0.2f;
		
		missileTimer *= 0.5f;
		
		for (int i = 0; i < 3; i++)
		{
			SoldierBullet bullet = game.soldierBullets.recycleFromThis();
			if (!bullet._constructed)
			{
				bullet.Construct();
			}
			bullet.reset();
			
			int width = 16;
			// The three bullets sit at offsets -16, 0 and 16 along the perpendicular (angle + 90),
			// forming a row across the heading.
			bulletPos.setTo(_x + lengthdir_x(-width + i*width, angle + 90), _y + lengthdir_y(-width + i*width, angle + 90));
			
			if (i == 1)
			{
				// The middle bullet is pushed 8 pixels forward, so the row forms a shallow
				// arrowhead.
				bulletPos.x += lengthdir_x(8, angle);
				bulletPos.y += lengthdir_y(8, angle);
			}
			
			bullet.setPositionRelativeToParent(bulletPos, 0, bulletOff, this);
			bullet.direction = angle;
			bullet.setVelocity(bullet.speed, bullet.direction);
			
			bullet.scaleX = bullet.scaleY = 1.5f;
		}
		
		return null;
	}
	
	public override void draw()
	{
		base.draw();
		// The turret is placed and drawn after the hull, so it is on top. pos is a shared static
		// scratch point that is overwritten on every call.
		PH.attachToPart(missileTurret, this, partOff, angle, pos);
		missileTurret.x = pos.x;
		missileTurret.y = pos.y;
		missileTurret.alpha = alpha;
		missileTurret.draw();
	}
	
	public override void destroy()
	{
		if (missileTurret != null)
		{
			missileTurret.destroy();
		}
		
		missileTurret = null;
		
		base.destroy();
	}
}
