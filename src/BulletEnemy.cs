/*
 * Sets up a flying enemy that acts as a bullet: scoring, ammo drops, start movement, spawn
 * position and spawn markers are overridden as empty, and it gets a small, fast-fading health bar.
 */
using UnityEngine;

public class BulletEnemy : Enemy {

	public void Construct() {
		base.Construct();
		this.explosionSize = 5;
		this.isBulletEnemy = true;
		this.isFlying = true;
	}

	public override void update () {
		base.update ();
	}

	protected override void addScoreToPlayer() { }
	protected override void spawnAmmoManager() { }

	protected override void createWaterSplash(float size = 1) {
		// The size argument is ignored: the splash is always created at 0.8, and its endScale is
		// cut by a further 10% when isFlying is set.
		WaterSplash waterSplash = game.createWaterSplash(this, 0.8f);
		if(isFlying) waterSplash.endScale *= 0.9f;
	}
	public override void setStartHealth(float amount) {
		// Current and starting health are set together so the bar starts full.
		startHealth = health = amount;
		healthBar = FlxNew.Create<HealthBar>(false);
		healthBar.Construct(this, 10, startHealth, startHealth);
		healthBar.fadeSpeed = 5f;
	}

	protected override void setStartMovement(float speed) { }
	protected override void setSpawnPosition() { }
	protected override void drawSpawnMarker() { }
}
