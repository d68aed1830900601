/*
 * Camera enemy that fires a burst of bullets when killed, then runs the base kill. Apart from
 * that, it follows CameraEnemyBase. Construct sets difficulty to 0 and ammoSpawnNumber to 1 after
 * the base values.
 */
using UnityEngine;
using System.IO;

public class CameraEnemyThatExplodesIntoBullets : CameraEnemyBase
{
	public CameraEnemyThatExplodesIntoBullets()
	{
	}

	private static Point bulletPos = new Point(0, 0);
	private static Point bulletOff = new Point(0, 0);
	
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
	
		ammoSpawnNumber = 1;
	
		difficulty = 0;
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
		// The burst has 3 rings of 10 bullets, 30 in all. Each ring uses the same directions, from
		// a-75 to a+60 in 15-degree steps. Ring i starts 16*i units out, so at 0, 16 and 32, and
		// each bullet moves at its own speed.
		float a = angleTowardsPlayer();
	
		for (int i = 0; i < 3; i ++)
		{
			for (int j = 0; j < 10; j ++)
			{
				SoldierBullet soldierBullet = game.soldierBullets.recycleFromThis(0);
				if (!soldierBullet._constructed)
					soldierBullet.Construct();
				soldierBullet.reset();
		
				soldierBullet.direction = a + (j-5) * 15;
				
				bulletPos.setTo(_x + lengthdir_x(16 * i, soldierBullet.direction), _y + lengthdir_y(16 * i, soldierBullet.direction), 0, 0);
				
				soldierBullet.setPositionRelativeToParent(bulletPos, 0, bulletOff, this);
				
				soldierBullet.setVelocity(soldierBullet.speed, soldierBullet.direction);
			}
		}
	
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

	public override void update()
	{
		base.update();
	}
	
	public override void draw()
	{
		base.draw();
	}
}
