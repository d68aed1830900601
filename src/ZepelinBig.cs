/*
 * Implements a stationary boss zeppelin on top of the regular zeppelin. onHit records the hitting
 * object so that hurt can reduce explosion damage, and every hurt is capped. Accumulated damage
 * periodically awards score and releases gas poison clouds behind the boss. Missiles are replaced
 * with homing boss missiles that are pushed onto the screen, and death scatters a full ring of gas
 * clouds. While the boss is immortal to bullets, update adds a shield and a weak spot, and reset
 * clears both so they are added again.
 */
using UnityEngine;

public class ZepelinBig : Zepelin {

	/// <summary>
	/// Static scratch point shared by all instances; fireBullet reads it right after
	/// PH.attachToPart to place the missile.
	/// </summary>
	static protected Point pos = new Point(0, 0);

	private float totalDamageReceived = 0;
	private float damageToReleaseGas = 0;
	private FlxSprite hitBy = null;

	public void Construct() {
		this.isBoss = true;
		base.Construct();

		this.loadGraphic(Data.instance.SpriteEnemyZepelinBoss3);
		this.loadShadowSprite(Data.instance.SpriteEnemyZepelinBoss3Shadow);
		this.damageOverlay = FlxNew.Create<FlxSprite>(false);
		this.damageOverlay.Construct(0f, 0f, Data.instance.SpriteEnemyZepelinBoss3Damaged);

		this.killPoints = 5f;
		this.setStartHealth(200f);
		this.deathName = TXT.ENEMY_DEATH_ZEPPELIN_BOS;
		this.difficulty = 1f;
		this.damage = BIG_DAMAGE_50;
		this.partsScale = 1;
		this.maskScale = 0.94f;
		this.isFlying = true;
		
		this.zepelinTurret = FlxNew.Create<FlxMover>(false);
		this.zepelinTurret.Construct();
		this.zepelinTurret.makeRect(32, 26);
		this.zepelinTurret.originX = 9;

		game.zepelins.add(this);

		this.propelerDamageMulti = 0.25f;
	}

	protected override void addToDrawingOrderGroup() {
		this.game.enemiesDrawGroupFlyingBossUnits.add(this);
	}
	
	protected override void shootBullets () {
		base.shootBullets();
	}

	public override void draw() {
		base.draw ();
	}

	public override void update() {
		if(immortalToBullets) {
			if(this.shield == null) {
				this.addShield();
			}
			if(this.weakSpot == null) {
				this.addWeakSpot();
			}
		}
		base.update ();
	}

	protected override void setStartMovement(float speed) {
		velocity.x = velocity.y = 0;
	}

	protected override void setTurretTowardsPlayerWhenSpawned() {
		this.zepelinTurret.angle = this.angle = angleTowards(FlxG.center, FlxG.center);
	}

	public override void hurt(float amount) {
		// Explosion hits count for a tenth, and any single hurt is then capped at 0.5, e.g. 8
		// explosion damage becomes 0.8, then 0.5.
		if(hitBy != null && hitBy.tag == Tags.EXPLOSION) {
			amount *= 0.1f;
		} 
		if(amount > 0.5f) {
			amount = 0.5f;
		}
		base.hurt(amount);

		// Each full point of damage awards score 50 units below the boss, and the surplus carries
		// over; since amount is at most 0.5, one call gives at most one award.
		totalDamageReceived += amount;
		if(totalDamageReceived > 1) {
			totalDamageReceived -= 1;
			level.addScore(level.calculateScore(1f), _x, _y + 50f, true, false, false);
		}

		// Every 3.5 damage (at least seven capped hits) recycles four gas clouds, each placed 30
		// units behind the boss at angle + 180, so all four share one position.
		damageToReleaseGas += amount;
		float offset = 30;
		if(damageToReleaseGas > 3.5f) {
			damageToReleaseGas -= 3.5f;
			for(int i = 0; i < 4; i++) {
				GasPoison poison = game.gasBullets.recycleFromThis(0);
				if(!poison._constructed) poison.Construct();
				poison.reset();
				float dist = offset;
				float dir = angle + 180;
				poison._x = _x + lengthdir_x(dist, dir);
				poison._y = _y + lengthdir_y(dist, dir);
			}
		}
	}

	public override void onHit(FlxSprite obj) {
		hitBy = obj;
		base.onHit(obj);
	}

	protected override ZepelinMissile fireBullet(float direction = 0f, Point offset = null, float damageMulti = 1f) {
		ZepelinBossMissile zMiss = level.spawnEnemy(typeof(ZepelinBossMissile), true) as ZepelinBossMissile;
		
		PH.attachToPart(zMiss, this, offset, angle, pos);
		// Shifts the missile 4 units along the boss angle, with the sign taken separately from
		// each velocity axis.
		zMiss.x = pos.x + 4 * sign(velocity.x) * UMath.cos(angle * PH.DEG_TO_RAD);
		zMiss.y = pos.y + 4 * sign(velocity.y) * UMath.sin(angle * PH.DEG_TO_RAD);
		// Moves the missile one unit per step toward the point (280, 280) until onScreen reports
		// true.
		float cAngle = PH.angleTowards(280, 280, zMiss._x, zMiss._y);
		while(!zMiss.onScreen()) {
			zMiss._x += 1f * UMath.cos(cAngle * PH.DEG_TO_RAD);
			zMiss._y += 1f * UMath.sin(cAngle * PH.DEG_TO_RAD);
		}
		// The missile then homes, starting aimed at the player.
		zMiss.isHoming = true;
		zMiss.angle = PH.angleTowards(game.player._x, game.player._y, zMiss._x, zMiss._y);
		zMiss.direction = zMiss.angle;
		return zMiss;
	}

	public override void reset() {
		base.reset();
		// Restores the 1.5 fire-rate multiplier and drops the shield and weak spot so that update
		// adds them again while the boss is immortal to bullets.
		this.shootSpeedMulti = 1.5f;
		this.shield = null;
		this.weakSpot = null;
	}

	public override void kill() {
		// Releases 24 gas clouds from the centre, spaced 15 degrees apart starting at angle − 30,
		// which covers the full 360 degrees; each gets a speed of 40 plus a random part scaled by
		// 40.
		for(int i = 0; i < 24; i++) {
			GasPoison poison = game.gasBullets.recycleFromThis(0);
			if(!poison._constructed) poison.Construct();
			poison.reset();
			poison._x = _x;
			poison._y = _y;
			poison.setVelocity(40f + UMath.random() * 40, angle - 30 + 15 * i);
		}
		zepelinMiss1 = null;
		zepelinMiss2 = null;
		base.kill();
		Achievements.SendAchievement(Achievements.ACHIEVEMENT_COLONEL);
	}
		
}
