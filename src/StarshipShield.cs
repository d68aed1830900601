/*
 * A one-hit armour piece mounted on a parent ship. draw places it 21 px from the parent's centre
 * at startAngle relative to the parent's rotation. Its first kill only marks it destroyed, swaps
 * to the damaged frame, plays a sound and spawns explosions; after that, hits are ignored and only
 * a second kill removes it. reset restores the intact state.
 */
using UnityEngine;
using System.Collections.Generic;

public class StarShipShield : BulletEnemy  {

	public float startAngle;
	public bool  destroyed;
	public static int aimAtPlayerCounter = 0;
	public static int aimAtPlayerValue = 4;
	public static ChanceStruct<int> aimAtPlayerValues = new ChanceStruct<int>(new List<int>{4,5,6,7});
	protected static Point bulletPos = new Point(0,0);
	protected static Point bulletOff = new Point(0,0);
	protected FlxSprite damageOverlayCache;


	public StarShipShield(){}
	static StarShipShield()
	{
	}
	public void Construct()
	{



		base.Construct ();
		loadGraphic(Data.instance.SpriteStarShipPart,true,false,18,10);
		animation.add("1",new List<int>{0},30,true);
		animation.add("2",new List<int>{1},30,true);
		animation.play("1");

		if(damageOverlayCache == null)
		{
			// The overlay sprite is built once per instance and reused when Construct runs again
			// on a recycled object.
			damageOverlayCache = FlxNew.Create<FlxSprite>(false);
			damageOverlayCache.Construct(0, 0, Data.instance.SpriteDamageStarshipPart, false);
		}
		damageOverlay = damageOverlayCache;

		setStartHealth(1);
		killPoints = 0;
		killValue = 0;
		giveCombo = false;
		difficulty = 0.1f;
		
		deathName = "STARSHIP";
		tag = "STARSHIP_SHIELD";
		partsScale = 1.2f;
		
		
		damage = 0;
		isFlying = true;
		maskScale = 1.25f;
		partDamage = 0;
		
		
		enemies.add(this);
		game.enemiesDrawGroupFlyingUnits.add(this);

	}
	
	public override void setStartHealth(float amount)
	{
		// Health scales with both level multipliers. For example, an amount of 1 with multipliers
		// 2 and 1.5 becomes 3.
		startHealth = health = amount * level.healthMulti*level.globalHealthMulti;
	}
	
	public override void update()
	{
		
		base.update();
		
	}
	
	public override void draw()
	{
		_x = parent._x + lengthdir_x(21,parent.angle+startAngle);
		_y = parent._y + lengthdir_y(21,parent.angle+startAngle);
		angle = startAngle + parent.angle+90;

		base.draw();
		
	}

	protected override void createExplosionSound()
	{
	}

	public override void reset()
	{
		base.reset();
		
		animation.play("1");
		destroyed = false;
		setStartHealth(1);
	}
	
	public override void kill()
	{
		if(destroyed)
		{
			base.kill ();
			
			
		}
		else
		{
			
			// This branch never calls base.kill, so the object stays in play in its damaged frame.
			SFX.ExplosionStarshipShieldDestroyed();
			animation.play("2");
			destroyed = true;
			
			
			createExplosionEffect();
			shootBullets();
			
			
		}
		
		
		
		
		
		
	}
	
	protected void shootBullets()
	{
		
	}

	public override void onHit(FlxSprite _object)
	{
		if(!destroyed)
			base.onHit(_object);
	}

	protected override void createExplosionEffect()
	{
		// Three effects are taken from the shared pool, and each is constructed only the first
		// time it is used.
		for(int i=0;i<3;i++)
		{
			ExplosionEffect effect = game.explosionEffects.recycleFromThis(0);
			if(!effect._constructed) effect.Construct();
			
			effect.reset();
			effect._x= this._x;
			effect._y= this._y;
			
			effect.setAnimation(2);	
		}
		
		
	}

	protected override void createShake()
	{
		FlxG.camera.shake(0.025f,0.35f) ;
	}
}
