/*
 * A tank's gun that fires a ring of eight bullets and rides on its parent sprite. Construct sets
 * the graphic and pivot and links the owning tank. draw follows the parent each frame and adds a
 * damage overlay while the tank shows one. fireBullet pulls bullets from a shared recycled group.
 */
using UnityEngine;

public class TankTurret : Weapon
{
    public BasicTank tankParent;
    
    protected FlxSprite damageOverlayCache;
    protected FlxSprite damageOverlay;
    
    public Point parentOffset;
    
    // Constructors 
    public void Construct(BasicTank tankParent = null)
    {
        Construct("tankturret", 1f);
        loadGraphic(Data.instance.SpriteBasicTankTurret);
        shootingSpeed = 1f;
        parentOffset = new Point();
        originX = 11;
        this.tankParent = tankParent;
        
        // The overlay is created only once per turret, so a turret that is constructed again keeps
        // its existing overlay.
        if (damageOverlayCache == null)
        {
            damageOverlayCache = FlxNew.Create<FlxSprite>();
            damageOverlayCache.Construct(0f, 0f, Data.instance.SpriteBasicTankTurretDamage);
            damageOverlayCache.originX = originX;
        }
        
        damageOverlay = damageOverlayCache;
    }
    // End of Constructors
    
    // Statics
    private static Point bulletPos = new Point();
    private static Point bulletOffset = new Point();
    /// <summary>
    /// These points are static scratch buffers shared by every turret and overwritten on each call.
    /// off and off2 are fixed offsets.
    /// </summary>
    protected static Point pos = new Point();
    protected static Point off = new Point(12, -1);
    protected static Point bullPos = new Point();
    protected static Point pos2 = new Point();
    protected static Point off2 = new Point(8, 8);
    // End of Statics
    
    // Functions
    protected override Bullet fireBullet(float direction = 0.0f, Point offset = null, float damageMulti = 1.0f)
    {
        FlxG.camera.shake(0.008f, 0.3f);
        SFX.BasicTankFiresBullet();
        
        // The eight bullets are spaced n times 45 degrees apart, so n = 2 gives a ring angle of
        // 90.
        for (int i = 8, n = 0; n < i; n++)
        {
            var bullet = BulletCircleshotTank.group.recycleFromThis();
			
            if (!bullet._constructed)
                bullet.Construct();
				
            bullet.reset();
            
            const int dist = 4;
            float angle = n * (360f / i);
            
            // Each bullet starts 12 px ahead along the turret's angle and then 4 px out along its
            // ring angle, forming a small circle at the muzzle.
            pos.x = _x + lengthdir_x(12, this.angle) + lengthdir_x(dist, angle);
            pos.y = _y + lengthdir_y(12, this.angle) + lengthdir_y(dist, angle);
            
            bullet.setPositionRelativeToParent(pos, this.angle, off, this);
            
            bullet._x = pos.x;
            bullet._y = pos.y;
            
            // All eight move at speed 180 in one shared direction, which shootBullets passes as
            // the turret's angle. spreadDirection keeps each bullet's ring angle.
            bullet.setVelocity(180, direction);
            bullet.spreadDirection = angle;
        }
        
        // The bullets live in the shared group, so no single bullet is returned.
        return null;
    }
    
    protected override void playBulletSound()
    {
    }
    
    public override void shootBullets()
    {
        fireBullet(this.angle);
    }
    
    public override void update()
    {
        // Only the shot timer advances here; the position is set in draw.
        countDownShooting();
    }
    
    public override void draw()
    {
        // Visibility, alpha and position follow the parent, with off2 rotated by the parent's
        // angle.
        visible = parent.visible;
        alpha = parent.alpha;
        
        PH.attachToPart(this, parent, off2, parent.angle, pos2);
        x = pos2.x;
        y = pos2.y;
        
        base.draw();
        
        // The overlay takes the turret's position and angle, so it sits exactly over the gun.
        if (tankParent.damageOverlayVisible)
        {
            damageOverlay.x = x;
            damageOverlay.y = y;
            damageOverlay.angle = angle;
            
            damageOverlay.update();
            damageOverlay.draw();
        }
    }
    
    public override void destroy()
    {
        base.destroy();
    }
    // End of Functions
}
