/*
 * A tank's gun that fires an aimed fan of five bullets at the player and rides on its parent
 * sprite. Construct sets the graphic and pivot and links the owning tank. draw follows the parent
 * and adds a damage overlay while the tank shows one. fireBullet lays out the five bullets from
 * one jittered aim and takes them from a shared recycled group.
 */
using UnityEngine;

public class TankTurretSpreadShot : Weapon
{
    public TankEdgeSpreadShoot tankParent;
    
    protected FlxSprite damageOverlayCache;
    protected FlxSprite damageOverlay;
    
    public Point parentOffset;
    
    // Constructors
    public void Construct(TankEdgeSpreadShoot tankParent = null)
    {
        Construct("tankturret", 1f);
        loadGraphic(Data.instance.SpriteBasicTankTurret);
        shootingSpeed = 1f;
        parentOffset = new Point();
        originX = 11;
        this.tankParent = tankParent;
        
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
        
        // The aim points at the player with up to 15 degrees of random jitter either way, and all
        // five bullets share it.
        float shootTowardsAngle = angleTowardsPlayer() + randomRange(15, -15);
        
        for (int i = 0; i < 5; i++)
        {
            var bullet = BulletSpreadShotTank.group.recycleFromThis();
			
            if (!bullet._constructed)
                bullet.Construct();
                
            bullet.reset();
            
            // The bullets sit on a line across the aim. The offsets -16 + i * 8 give -16, -8, 0, 8
            // and 16 px along the perpendicular (aim + 90).
            bulletPos.setTo(_x + lengthdir_x(-16 + i * 8, shootTowardsAngle + 90), _y + lengthdir_y(-16 + i * 8, shootTowardsAngle + 90));
            
            // Moving bullets 1 and 3 forward 8 px and bullet 2 forward 16 px forms an arrowhead
            // with the middle bullet in front.
            if (i == 1 || i == 3)
            {
                bulletPos.x += lengthdir_x(8, shootTowardsAngle);
                bulletPos.y += lengthdir_y(8, shootTowardsAngle); 
            }
            
            if (i == 2)
            {
                bulletPos.x += lengthdir_x(16, shootTowardsAngle);
                bulletPos.y += lengthdir_y(16, shootTowardsAngle);
            }
            
            bullet.setPositionRelativeToParent(bulletPos, 0f, bulletOffset, this);
            // The headings fan out 10 degrees apart: i = 0 gives aim - 20, i = 2 gives the aim
            // itself and i = 4 gives aim + 20, all at speed 200.
            bullet.direction = shootTowardsAngle + i * 10 - 20;
            bullet.setVelocity(200, bullet.direction);
        }
        
        // The bullets live in the shared group, so no single bullet is returned.
        return null;
    }
    
    /// <summary>
    /// Left empty because fireBullet plays the firing sound itself.
    /// </summary>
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
        // Visibility, alpha and position follow the parent, with off2 (8, 8) rotated by the
        // parent's angle.
        visible = parent.visible;
        alpha = parent.alpha;
        
        PH.attachToPart(this, parent, off2, parent.angle, pos2);
        x = pos2.x;
        y = pos2.y;
        
        base.draw();
        
        // The overlay is drawn at the turret's position and angle only while the owning tank shows
        // damage.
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
