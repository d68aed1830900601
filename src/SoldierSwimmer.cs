/*
 * Swimmer soldier that spawns inside a random water zone on the swimmer list, is held inside that
 * zone, and has a drag applied against its own motion every frame. reset leaves it hidden: while
 * immortal it is tinted, faded and shrunk, and showTimer reveals it once it passes HIDE_TIME +
 * 0.5. A nearby ground enemy that is not a soldier hides it again. Only a visible, on-screen
 * swimmer takes part in the static shootTimer/shootCount volley clock. warn and warnOthers set
 * isEscapingAfterWarned.
 */
using UnityEngine;

public class SoldierSwimmer : SoldierBase
{
	protected FlxTypedGroupSoldierSwimmer dg;
	public SwimmerMoveLogic swimmerMoveLogic;
	public bool isEscapingAfterWarned;
	private float escapeTimer;
	protected float FOLLOW_DISTANCE = 400;
	protected float RUNAWAY_DISTANCE = 70;
	const float HIDE_TIME = 5.5f;
	private float showTimer;
	protected float timePassedSinceSpawn;
	
	public void Construct()
	{
		base.Construct();
		loadGraphic(Data.instance.SpriteEnemySoldierSwimmer, false, false, 0, 0);
		loadShadowSprite(Data.instance.SpriteEnemySoldierSwimmerShadow);
		maskScale = 0.5f;
		
		swimmerMoveLogic = FlxNew.Create<SwimmerMoveLogic>(false);
		swimmerMoveLogic.Construct();
		movementLogic = swimmerMoveLogic;
		
		dg = game.soldierSwimmers;
	}
	
	/// <summary>
	/// Scans the swimmer pool and warns at most three other swimmers that are visible, not already
	/// escaping and closer than distance.
	/// </summary>
	private void warnOthers(float distance = 30, float time = 0.3f)
	{
		int warned = 0;
		for (int i = 0; i < game.soldierSwimmers.members.Count; i++)
		{
			var s = game.soldierSwimmers.members[i];
			if (s != null && s.exists)
			{
				if (s != this && !s.immortal && !s.isEscapingAfterWarned && distanceTo(s._x, s._y) < distance)
				{
					s.warn();
					warned++;
					if (warned == 3)
					{
						break;
					}
				}
			}
		}
	}
	
	public void warn()
	{
		if (!isEscapingAfterWarned)
		{
			isEscapingAfterWarned = true;
			escapeTimer = 0.5f;
		}
	}
	
	public override void kill()
	{
		base.kill();
	}
	
	protected override void setSpawnPosition()
	{
		waterZone = null;
		// Draws random indexes from the swimmer zone list until one matches the zoneIndex of a
		// loaded water zone.
		while (waterZone == null)
		{
			var ind = WaterZone.zonesSwimmerSoldiersIndexes.getRndElement(true, false);
			waterZone = null;
			for (int i = 0; i < game.waterZones.members.Count; i++)
			{
				var wz = game.waterZones.members[i];
				if (wz != null && ind == wz.zoneIndex)
				{
					waterZone = wz;
					break;
				}
			}
		}
		// Picks a random spot inset 5 units from the zone's left and top edges.
		x = waterZone.x + 5 + UMath.random() * (waterZone.width - height - 10);
		y = waterZone.y + 5 + UMath.random() * (waterZone.height - height - 10);
		swimmerMoveLogic.setWaterZone(waterZone);
	}
	
	protected static bool areEscaping = false;
	private static float shootDelay = 0;
	

	public static float shootTimer = 0;
	public static int shootCount = 0;


	public override void reset()
	{
		base.reset();
		targetOffsetX = targetOffsetY = offsetX = offsetY = 0;
		targetPoint = null;
		velocity.x = velocity.y = 0;
		dir = angleTowards(player._x, player._y);
		hide();
		timePassedSinceSpawn = 0;
		isEscapingAfterWarned = false;
		escapeTimer = 0;
		// Set after hide, which zeroes it, so a fresh swimmer is revealed once showTimer passes
		// 6.0, that is after 0.5 seconds.
		showTimer = HIDE_TIME;
	}
	
	protected static float hideTimer = 0;
	protected void hide()
	{
		immortal = true;
		color = 0;
		alpha = 0.4f;
		scaleX = scaleY = 0.8f;
		showTimer = 0;
	}
	
	protected virtual SoldierBullet spawnBullet()
	{
		var bullet = SoldierSwimmerBullet.group.recycleFromThis(0) as SoldierSwimmerBullet;
		if (!bullet._constructed)
			bullet.Construct();
		return bullet;
	}
	
	float targetOffsetX, targetOffsetY;
	
	public bool retreat;

	protected static Point bulletPos = new Point(0, 0);
	protected static Point bulletOff = new Point(0, 0);
	
	protected void shootBullets()
	{
		var subjects = game.swimmerSoldiersCount;
		// Each swimmer adds its share of the scaled frame time, so the shared clock moves at about
		// soldiersShootSpeedMulti per second for any swimmer count.
		shootTimer += level.soldiersShootSpeedMulti * timeElapsed / subjects;
		if (shootTimer > 0.7f)
		{
		}
		else
		{
			// Before 0.7 the draw offsets drift toward their targets at 10 units per second. When
			// both arrive within 0.001, new targets are picked as 5 × randomRange(2, -2).
			var turnSpeed = 10 * timeElapsed;
			offsetX = PH.towardValue(offsetX, targetOffsetX, turnSpeed);
			offsetY = PH.towardValue(offsetY, targetOffsetY, turnSpeed);
			if (UMath.floatsEqual(targetOffsetX, offsetX, 0.001f) && UMath.floatsEqual(targetOffsetY, offsetY, 0.001f))
			{
				targetOffsetX = 5 * randomRange(2, -2);
				targetOffsetY = 5 * randomRange(2, -2);
			}
		}
		if (shootTimer > 1.2f)
		{
			// Cooldown between -2.2 and -1.6 gives 2.8 to 3.4 seconds between volleys at
			// multiplier 1.
			shootTimer = -(1.6f + UMath.random() * 0.6f);
			shootCount = subjects;
			shootSFXFlag = true;
		}
		
		// Only swimmers that pass the player's shot check use up one of the volley's shots.
		if (shootCount > 0 && player.CheckCanIShootAtPlayer(this, 150))
		{
			shootCount--;
			SoldierBullet bullet = spawnBullet();
			bullet.reset();
			bulletPos.setTo(_x, _y, 0, 0);
			bullet.setPositionRelativeToParent(bulletPos, 0, bulletOff, this);
			// Aim spreads within ±15 degrees of the bearing to the player.
			bullet.direction = angleTowardsPlayer() - 15 + UMath.random() * 30;
			bullet.setVelocity(bullet.speed, bullet.direction);
			playShootSound();
		}
	}
	
	public override void update()
	{
		speed = 40;
		var turnSpeed = 100 * timeElapsed;
		float d = distanceTo(player._x, player._y);
		
		timePassedSinceSpawn += timeElapsed;
		// After 2 seconds alive, with fewer than six swimmers living, the swimmer is marked as
		// escaping.
		retreat = timePassedSinceSpawn > 2 && dg.countLiving() < 6;
		if (level.isTutorial)
			RUNAWAY_DISTANCE = 100;
		// A push opposite the heading every frame acts as water drag.
		motion_add(turnSpeed, getDirection() + 180);
		if (retreat)
		{
			if (!isEscapingAfterWarned)
			{
				isEscapingAfterWarned = true;
			}
		}
		if (immortal)
		{
			showTimer += timeElapsed;
			// Reveal check: after reset, showTimer runs from 5.5 to past 6.0; after an enemy comes
			// near it restarts from 5.66, so the swimmer reappears about 0.34 seconds after no
			// enemy is close.
			if (showTimer > HIDE_TIME + 0.5f)
			{
				immortal = false;
				color = 0xffffff;
				alpha = 1;
				scaleX = scaleY = 1;
				showTimer = 0;
			}
		}
		foreach (Enemy e in game.enemies.members)
		{

			// Any non-flying, non-soldier enemy within 60 units hides the swimmer and restarts its
			// reveal wait.
			if (!immortal && e != null && e.exists && !e.isFlying && !e.isSoldier && e.distanceTo(_x, _y) < 60)
			{
				hide();
				showTimer = HIDE_TIME + 0.16f;
			}
		}
		// Hidden or off-screen swimmers neither shoot nor advance the volley clock.
		if (!immortal && onScreen(null, 10))
		{
			shootBullets();
		}
		base.update();

		// Runs after base.update so movement this frame can never leave the swimmer closer than 12
		// units to the zone edge.
		if (waterZone != null)
		{
			var off = 12;
			if (_x < waterZone.x + off)
				_x = waterZone.x + off;
			if (_x > waterZone.x + waterZone.width - off)
				_x = waterZone.x + waterZone.width - off;
			if (_y < waterZone.y + off)
				_y = waterZone.y + off;
			if (_y > waterZone.y + waterZone.height - off)
				_y = waterZone.y + waterZone.height - off;
		}
	}
	
	public override void draw()
	{
		// The sprite always faces the player.
		angle = angleTowards(player._x, player._y);
		
		base.draw();
	}
}
