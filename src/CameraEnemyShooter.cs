/*
 * Shooting camera. It homes like the base camera, jumps away when the player gets close, and fires
 * five-bullet arrow shapes on a random timer.
 */
using UnityEngine;
using System.IO;
using System;

public class CameraEnemyShooter : CameraEnemyBase
{
	public CameraEnemyShooter()
	{
	}

	private static Point bulletPos = new Point(0, 0);

	private static Point bulletOffset = new Point(0, 0);
	
	protected FlxSprite damageOverlayCache;
	
	public void Construct()
	{
		base.Construct();
		
		this.loadGraphic(Data.instance.SpriteEnemyBasicCamera);
		this.loadShadowSprite(Data.instance.SpriteEnemyBasicCameraShadow);
		
		if (this.damageOverlayCache == null)
		{
			this.damageOverlayCache = FlxNew.Create<FlxSprite>();
			this.damageOverlayCache.Construct(0, 0, Data.instance.SpriteEnemyBasicCameraDamage);
		}
		
		damageOverlay = damageOverlayCache;
		
		setStartHealth(6);
	}
	
	public override void onHit(FlxSprite _object)
	{
		if (_object.tag != Tags.PROPELER)
		{
			base.onHit(_object);
		}
		else
		{
			hurt(_object.damage);
		}
	}
	
	public override void kill()
	{
		base.kill();
	}
	
	public override void reset()
	{
		base.reset();
	}
	
	public override void destroy()
	{
		base.destroy();
	}

	private float shooterTimer = 1;
	
	public override void update()
	{
		// Set every frame before base.update.
		avoidDistMulti = 1.6f;
		base.update();
		
		// The trigger range is 10 plus the larger of 120 and half the propeller's blown width.
		// Inside it, the camera moves 260 to 340 units from the player, along the angle
		// PH.angleTowards gives from FlxG.center to the player.
		if (distanceToPlayer() < 10 + System.Math.Max(120, player.propeler.blowScaleX * player.propeler.width * 0.5f))
		{
			float ang = PH.angleTowards(FlxG.center, FlxG.center, player._x, player._y);
			
			float r = randomRange(260, 340);
			
			_x = player._x + lengthdir_x(r, ang);
			_y = player._y + lengthdir_y(r, ang);
		}
		
		shooterTimer -= timeElapsed;
		if (shooterTimer < 0)
		{
			// The next volley comes 0.87 to 1.74 s later.
			shooterTimer = 0.87f * randomRange(1, 2);
		
			// The aim is jittered by up to 15 degrees either side of the player.
			float a = angleTowardsPlayer() + randomRange(15, -15);
			
			for (int i = 0; i < 5; i ++)
			{
				SoldierBullet soldierBullet = game.soldierBullets.recycleFromThis(0);
				if (!soldierBullet._constructed)
					soldierBullet.Construct();
				soldierBullet.reset();
		
				int dif = 16;
		
				// Sideways offsets are -16, -8, 0, 8 and 16 across the aim line. Bullets 1 and 3
				// move 8 forward and bullet 2 moves 16, making an arrow shape. Directions fan out
				// from a-16 to a+16 in steps of 8.
				bulletPos.setTo(_x + lengthdir_x(-dif + i * 8, a + 90), _y + lengthdir_y(-dif + i * 8, a + 90), 0, 0);
				if (i == 1 || i ==3)
				{
					bulletPos.x += lengthdir_x(8, a);
					bulletPos.y += lengthdir_y(8, a);
				}
				
				if (i == 2)
				{
					bulletPos.x += lengthdir_x(16, a);
					bulletPos.y += lengthdir_y(16, a);
				}
				
				
				soldierBullet.setPositionRelativeToParent(bulletPos, 0, bulletOffset, this);
				soldierBullet.direction = a + i * 8 - 16;
				soldierBullet.setVelocity(200, soldierBullet.direction);
			}
		}
	}
	
	public override void draw()
	{
		base.draw();
	}
}
