/*
 * A ground tank enemy that repeats a three-state cycle: it drives with TankMoveLogic, stops to
 * turn its turret toward the player, fires one volley, then drives again. A water trail is taken
 * from game.waterTrails in Construct and is snapped to the tank's position and angle on every
 * draw. The trail's animation is paused and resumed together with the tank's own animation.
 * Construct must run before reset, because reset uses both the weapon and the trail. kill kills
 * the weapon and the trail, and reset revives the trail.
 */
using System.Collections.Generic;

public class PoisonTank : Enemy
{
	protected BasicTankWaterTrail waterTrail;
	protected FlxSprite damageOverlayCache;
	
	/// <summary>
	/// Left at its default of zero, so the two numbered states are 1 and 2.
	/// </summary>
	protected static int STATE_MOVING;
	protected static int STATE_AIMING = 1;
	protected static int STATE_SHOOTING = 2;
	protected float aimingTimer;
	/// <summary>
	/// Compared against aimingTimer, which gains 1.6 per second, so aiming lasts about 0.625
	/// seconds.
	/// </summary>
	protected float aimingLength = 1f;
	
	public void Construct()
	{
		base.Construct();
		
		explosionSize = 6;
		
		loadGraphic(Data.instance.SpritePoisonTank, true);
		animation.add("moving", new List<int> { 0, 1 }, 10, true);
		animation.play("moving");
		
		loadShadowSprite(Data.instance.SpriteBasicTankShadow);
		
		damageOverlay = FlxNew.Create<FlxSprite>();
		damageOverlay.Construct(0, 0, Data.instance.SpriteBasicTankDamage);
		
		isFlying = false;
		
		enemySpawnMarkerTimerMulti = 1;
		damage = BIG_DAMAGE_50;
		difficulty = 0.01f;
		killPoints = 1.5f;
		
		movementLogic = FlxNew.Create<TankMoveLogic>();
		movementLogic.Construct();
		
		setStartHealth(9);
		deathName = "TANK";
		
		// The turret keeps a reference to this tank, both through Construct and through parent, so
		// that it can fire from the tank's position.
		weapon = FlxNew.Create<PoisonTankTurret>();
		(weapon as PoisonTankTurret).Construct(this);
		weapon.parent = this;
		
		partsScale = 0.8f;
		spawnDist = 0.52f;
		waterTrail = game.waterTrails.recycleFromThis();
		if (!waterTrail._constructed)
		{
			waterTrail.Construct();
		}
		waterTrail.reset();
		// The trail is scaled to the tank's size plus a 0.24 margin. For example, a 32-wide tank
		// with a 64-wide trail gives a scaleX of 0.24 + 0.5 = 0.74.
		waterTrail.scaleX = 0.24f + width/waterTrail.width;
		waterTrail.scaleY = 0.24f + height/waterTrail.height;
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
		
		velocity.x = velocity.y = 0;
		// The body heading, the move direction and the turret all start aligned, so the first
		// aiming turn begins from the tank's heading.
		direction = weapon.angle = angle;
		resumeAnimation();
		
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
			// Accelerates by 300 per second up to the cap of 140, reaching full speed after about
			// 0.47 seconds of driving.
			speed += 300 * timeElapsed;
			if (speed > 140)
			{
				speed = 140;
			}
			
			if (tankMoveLogic != null)
			{
				tankMoveLogic.moveObject();
			}
			
			// While driving, the turret swings back to the hull's heading.
			weapon.angle = rotateTowardAngle(weapon.angle, angle, 200);
			
			// Aiming begins once 90% of the move length has passed. Stopping velocity and pausing
			// both animations makes the tank and its trail look parked.
			if (tankMoveLogic.moveTimer >= tankMoveLogic.moveLength * 0.9f)
			{
				cs = STATE_AIMING;
				
				aimingTimer = 0;
				
				velocity.x = velocity.y = 0;
				
				pauseAnimation();
				waterTrail.pauseAnimation();
			}
		}
		else if (cs == STATE_AIMING)
		{
			aimingTimer += 1.6f * timeElapsed;
			
			weapon.angle = weapon.rotateTowardAngle(weapon.angle, weapon.angleTowards(player._x, player._y), 240);
			
			if (aimingTimer >= aimingLength)
			{
				cs = STATE_SHOOTING;
			}
		}
		else if (cs == STATE_SHOOTING)
		{
			// The shooting state lasts exactly one update. It fires once and returns straight to
			// moving.
			weapon.shootBullets();
			
			cs = STATE_MOVING;
			
			// Zeroing moveTimer gives the next drive phase its full length before the tank aims
			// again.
			tankMoveLogic.moveTimer = 0;
			
			resumeAnimation();
			animation.play("moving");
			waterTrail.resumeAnimation();
			waterTrail.animation.play("0");
			
			// Speed restarts from zero, so the tank accelerates out of each volley.
			speed = 0;
		}
		
		base.update();
	}
	
	protected override void explodeIntoParts()
	{
		//do nothing
	}
	
	public override void draw()
	{
		// The trail is re-synced here, after update has moved the tank, so it never lags a frame
		// behind.
		updateWaterTrail();
		base.draw();
		// The weapon is drawn after the body, so the turret appears on top.
		weapon.draw();
	}
	
	public override void destroy()
	{
		if (weapon != null)
		{
			weapon.destroy();
		}
		
		weapon = null;
		
		base.destroy();
	}
}
