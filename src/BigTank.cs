/*
 * Large boss tank with the same move, aim and shoot loop as the basic tank, but with fixed values.
 * All setup sits in Construct: 36 health, a top speed of 120, and one second of aim per shot with
 * no level or rage multipliers. The turret, move logic and pooled water trail made in Construct
 * are used by reset, update, kill and draw, so Construct must run first. The trail follows the
 * hull on each draw.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class BigTank : Enemy
{
	public BigTank()
	{
	}

	protected FlxSprite damageOverlayCache;

	protected BasicTankWaterTrail waterTrail;
	
	protected static int STATE_MOVING = 0;
	
	protected float aimingTimer;
	
	protected float aimingLength = 1;
	
	protected static int STATE_AIMING = 1;
	protected static int STATE_SHOOTING = 2;
	
	public void Construct()
	{
		base.Construct();
		
		this.isBoss = true;
		this.explosionSize = 8;
		this.smokeSpawnCount = 4;
		this.enemySpawnMarkerTimerMulti = 1;
		
		this.loadGraphic(Data.instance.SpriteBlastTank, true);
		this.animation.add("moving", new List<int>(new int[]{0, 1}), 10, true);
		this.animation.play("moving");
		
		this.loadShadowSprite(Data.instance.SpriteBasicTankShadow);

		if (this.damageOverlayCache == null)
		{
			this.damageOverlayCache = FlxNew.Create<FlxSprite>();
			this.damageOverlayCache.Construct(0, 0, Data.instance.SpriteDamageTankOrange);
		}
		
		damageOverlay = damageOverlayCache;
		
		this.isFlying = false;
		this.damage = BIG_DAMAGE_50;
		this.difficulty = 1.25f;
		this.killPoints = 1.5f;
		
		this.movementLogic = FlxNew.Create<TankMoveLogic>();
		this.movementLogic.Construct();
		
		// Health is fixed and does not scale with the level's tank multiplier.
		setStartHealth(36);
		this.deathName = "TANK";
		weapon = FlxNew.Create<BigTankTurret>();
		(weapon as BigTankTurret).Construct(this);
		weapon.parent = this;
		this.partsScale = 1.15f;
		
		spawnDist = 0.52f;
		
		// The trail scale is 0.24 plus hull size over trail size, so a 48-wide hull on a 64-wide
		// trail gives 0.99.
		this.waterTrail = game.waterTrails.recycleFromThis(0);
		if (!this.waterTrail._constructed)
			this.waterTrail.Construct();
		this.waterTrail.reset();
		this.waterTrail.scaleX = 0.24f + width / this.waterTrail.width;
		this.waterTrail.scaleY = 0.24f + height / this.waterTrail.height;
		
		game.enemiesDrawGroupGroundUnits.add(this);
	}
	
	protected void updateWaterTrail()
	{
		waterTrail._x = _x;
		waterTrail._y = _y;
		waterTrail.angle = angle;
	}
	
	public override void kill()
	{
		base.kill();
		weapon.kill();
		waterTrail.kill();
	}
	
	public override void reset()
	{
		base.reset();
		cs = 0;
		weapon.reset();
		
		aimingTimer = 0;
		
		velocity.y = velocity.x = 0;
		// Chained assignment: the turret angle and the direction both take the hull's angle.
		weapon.angle = angle = direction = angle;
		
		this.resumeAnimation();
		waterTrail.revive();
		updateWaterTrail();
		waterTrail.resumeAnimation();
		waterTrail.animation.play("0");
		
		cs = STATE_MOVING;
		animation.play("moving");
	}
	
	public override void update()
	{
		TankMoveLogic tankMoveLogic = movementLogic as TankMoveLogic;
	
		if (cs == STATE_MOVING)
		{
			// At 300 per second the speed reaches its cap of 120 in 0.4 s.
			speed += 300 * timeElapsed;
			if (speed > 120)
			{
				speed = 120;
			}
			if (tankMoveLogic != null)
			{
				tankMoveLogic.moveObject();
			}
			
			weapon.angle = rotateTowardAngle(weapon.angle, angle, 200);
			
			// Aiming starts after the full move length, with no scaling.
			if (tankMoveLogic.moveTimer >= tankMoveLogic.moveLength)
			{
				cs = STATE_AIMING;
				aimingTimer = 0;
				
				velocity.x = velocity.y = 0;
				pauseAnimation();
				waterTrail.pauseAnimation();
			}
		}
		else
		if (cs == STATE_AIMING)
		{
			// Aim time builds at one second per second, and only while the player can be shot at.
			if (player.CheckCanIShootAtPlayer(this, 150))
				aimingTimer += timeElapsed;
			weapon.angle = weapon.rotateTowardAngle(weapon.angle, weapon.angleTowards(player._x, player._y), 200);
			if (aimingTimer >= aimingLength)
			{
				cs = STATE_SHOOTING;
			}
		}
		else
		if (cs == STATE_SHOOTING)
		{
			// Shooting lasts one frame. After the volley, speed and move timer reset to zero so
			// the tank moves again from rest.
			weapon.shootBullets();
			cs = STATE_MOVING;
			tankMoveLogic.moveTimer = 0;
			this.resumeAnimation();
			animation.play("moving");
			waterTrail.resumeAnimation();
			waterTrail.animation.play("0");
			speed = 0;
		}
		
		base.update();
	}
	
	public override void destroy()
	{
		// Only the turret is released here before the base destroy.
		if (weapon != null)
		weapon.destroy();
		weapon = null;
		base.destroy();
	}
	
	protected override void explodeIntoParts()
	{
	
	}
	
	public override void draw()
	{
		updateWaterTrail();
		base.draw();
		weapon.draw();
	}
}
