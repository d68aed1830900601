/*
 * Base for camera enemies that steer toward the player each frame and always face them. Construct
 * sets shared stats and adds the camera to the camera list and the ground draw group. Propeller
 * hits skip the base hit handling and only apply damage. While immortal after reset, a camera
 * touching the propeller calls onHit on the first propeller piece.
 */
using UnityEngine;

public class CameraEnemyBase : Enemy
{
	public CameraEnemyBase()
	{
	}

	public void Construct()
	{
		base.Construct();
		
		this.enemySpawnMarkerTimerMulti = 1;
		this.killPoints = 1;
		setStartHealth(2);
		this.deathName = "SPY CAMERA";
		this.difficulty = 1.0f;
		
		this.damage = MEDIUM_DAMAGE_40;
		
		this.partsScale = 1.2f;
		
		spawnDist = 0.8f;
		
		game.allCameraEnemies.add(this);
		game.enemiesDrawGroupGroundUnits.add(this);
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
		// Each reset gives half a second of immortality and clears the movement tuning.
		immortalTimer = 0.5f;
		immortal = true;
		
		avoidMulti = 1;
		avoidDistMulti = 1;
		
		directMovement = false;
		
		life = 0;
	}
	
	public override void destroy()
	{
		base.destroy();
	}
	
	public void faceTowardsPlayer()
	{
		angle = angleTowards(player._x, player._y);
	}
	
	private bool huntingPlayer;
	
	private bool wasOnScreen;
	
	public float avoidMulti = 1;
	public float avoidDistMulti = 1;
	
	public bool directMovement;
	
	private float life;
	
	public bool avoidsPlayer = true;
	
	public override void update()
	{
		startSpawnMarkerTimer = -1;
	
		// The camera speeds up toward the player at 400 per second, with velocity capped at 140.
		motion_add(400 * timeElapsed, angleTowardsPlayer());

		limitVelocity(140);
	
		base.update();
		
		faceTowardsPlayer();
		
		// The camera passes itself to the first propeller piece's onHit while overlapping it.
		if (immortal && player.propeler.exists)
		{
			if (player.propeler.checkPieceOverlap(this))
			{
				game.propelerPieces.members[0].onHit(this);
			}
		}
	}
	
	public override void draw()
	{
		base.draw();
	}
}
