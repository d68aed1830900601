/*
 * Runs a ground tank enemy that loops through three states: moving, aiming its turret at the
 * player, and firing one volley. A pooled water-trail sprite follows the hull. Construct fills in
 * shared stats and a TankMoveLogic, then calls the virtual iniSetup for graphics, health and
 * turret, takes a trail from the pool and joins a draw group. Subclasses override iniSetup and
 * addToDrawingGroup to change these. The turret and trail are used by kill, reset, update and
 * draw, so Construct must run first.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class BasicTank : Enemy
{
	public BasicTank()
	{
	}

	protected BasicTankWaterTrail waterTrail;
	
	private static Point bulletPos = new Point(0, 0);
	private static Point bulletOff = new Point(0, 0);
	
	protected FlxSprite damageOverlayCache;
	
	protected float aimingTimer;
	
	protected float aimingLength = 1;
	
	protected static int STATE_MOVING = 0;
	protected static int STATE_AIMING = 1;
	protected static int STATE_SHOOTING = 2;
	
	public void Construct()
	{
		base.Construct();
		
		this.explosionSize = 6;
		this.isTank = true;
		this.enemySpawnMarkerTimerMulti = 1;
		
		this.isFlying = false;
		this.movementLogic = FlxNew.Create<TankMoveLogic>();
		(this.movementLogic as TankMoveLogic).Construct();
	
		iniSetup();
		
		// The trail is built only on its first use from the pool. Its scale is 0.24 plus the hull
		// size over the trail size, so a 32-wide tank on a 64-wide trail gets a scaleX of 0.74.
		this.waterTrail = game.waterTrails.recycleFromThis(0);
		if (!this.waterTrail._constructed)
			this.waterTrail.Construct();
		this.waterTrail.reset();
		this.waterTrail.scaleX = 0.24f + width / this.waterTrail.width;
		this.waterTrail.scaleY = 0.24f + height / this.waterTrail.height;
	
		addToDrawingGroup();
	}
	
	protected virtual void addToDrawingGroup()
	{
		game.enemiesDrawGroupGroundUnits.add(this);
	}
	
	protected virtual void iniSetup()
	{
		this.loadGraphic(Data.instance.SpriteBasicTank, true);
		this.animation.add("moving", new List<int>(new int[]{0, 1}), 10, true);
		this.animation.play("moving");
		
		this.loadShadowSprite(Data.instance.SpriteBasicTankShadow);
		
		if (this.damageOverlayCache == null)
		{
			this.damageOverlayCache = FlxNew.Create<FlxSprite>();
			this.damageOverlayCache.Construct(0, 0, Data.instance.SpriteBasicTankDamage);
		}
		
		damageOverlay = damageOverlayCache;
		
		this.name = "Basic Tank";
		this.damage = BIG_DAMAGE_50;
		this.difficulty = 1.25f;
		this.killPoints = 1.5f;
		// Health scales with the level: a tank multiplier of 2 gives 14.
		setStartHealth(7 * level.tankHealthMulti);
		this.deathName = "TANK";
		weapon = FlxNew.Create<TankTurret>();
		(weapon as TankTurret).Construct(this);
		weapon.parent = this;
		this.partsScale = 0.8f;
		
		spawnDist = 0.52f;
	}
	
	public override void destroy()
	{
		if (weapon != null)
		weapon.destroy();
		weapon = null;
		if (waterTrail != null)
		waterTrail.destroy();
		waterTrail = null;
		
		base.destroy();
	}
	
	public override void onHit(FlxSprite _object)
	{
		base.onHit(_object);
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
			// Speed climbs by 300 per second up to 140, so the tank reaches full speed from rest
			// in about 0.47 s.
			speed += 300 * timeElapsed;
			if (speed > 140)
			{
				speed = 140;
			}
			if (tankMoveLogic != null)
			{
				tankMoveLogic.moveObject();
			}
			
			weapon.angle = rotateTowardAngle(weapon.angle, angle, 200);
			
			// The tank leaves the moving state at 90% of the move length times the rebalance
			// constant. In rage mode it switches on the next update.
			float m = tankMoveLogic.moveLength * 0.9f * Const.REBALANCE_ATTACKING_VALUE;
			
			if (inRageMode) m *= 0.2f;
			if (tankMoveLogic.moveTimer >= m || inRageMode)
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
			float aimingLengthRageMulti =  1;
			
			if (inRageMode)
			{
				aimingLengthRageMulti = 1;
			}
			
			// Aim time builds only while the player check passes, at 1.6 times the level's shoot
			// speed per second. With both multipliers at 1, the tank fires after about 0.63 s of
			// clear aim. The turret keeps turning either way.
			if (player.CheckCanIShootAtPlayer(this, 150))
				aimingTimer += aimingLengthRageMulti * level.shootSpeedMulti * 1.6f * timeElapsed;
			weapon.angle = weapon.rotateTowardAngle(weapon.angle, weapon.angleTowards(player._x, player._y), aimingLengthRageMulti * 240);
			if (aimingTimer >= aimingLength * Const.REBALANCE_ATTACKING_VALUE)
			{
				cs = STATE_SHOOTING;
			}
		}
		else
		if (cs == STATE_SHOOTING)
		{
			// Shooting lasts one frame. After the volley, the move timer and speed go back to
			// zero, so the next move starts from rest, and rage mode is cleared.
			weapon.shootBullets();
			cs = STATE_MOVING;
			tankMoveLogic.moveTimer = 0;
			this.resumeAnimation();
			animation.play("moving");
			waterTrail.resumeAnimation();
			waterTrail.animation.play("0");
			speed = 0;
			
			inRageMode = false;
		}
		
		base.update();
	}
	
	protected override void explodeIntoParts()
	{
	
	}
	
	public override void draw()
	{
		// The trail is placed before drawing, and the turret is drawn after the hull so it sits on
		// top.
		updateWaterTrail();
		base.draw();
		weapon.draw();
	}
}
