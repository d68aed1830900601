/*
 * Camera enemy with the basic camera sprites and 3 health. Its overrides only call
 * CameraEnemyBase, so it moves and takes propeller hits as the base does.
 */
using UnityEngine;
using System.IO;

public class CameraEnemyTeleportsOnProximity : CameraEnemyBase
{
	public CameraEnemyTeleportsOnProximity()
	{
	}
	
	protected FlxSprite damageOverlayCache;
	
	public void Construct()
	{
		base.Construct();
		
		this.loadGraphic(Data.instance.SpriteEnemyBasicCamera);
		this.loadShadowSprite(Data.instance.SpriteEnemyBasicCameraShadow);
		
		// The overlay is built once per instance and reused if Construct runs again.
		if (this.damageOverlayCache == null)
		{
			this.damageOverlayCache = FlxNew.Create<FlxSprite>();
			this.damageOverlayCache.Construct(0, 0, Data.instance.SpriteEnemyBasicCameraDamage);
		}
		
		damageOverlay = damageOverlayCache;
		
		// This comes after base.Construct, so it replaces the base health of 2.
		setStartHealth(3);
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

	public override void update()
	{
		base.update();
	}
	
	public override void draw()
	{
		base.draw();
	}
}
