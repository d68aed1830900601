using UnityEngine;

/// <summary>
/// One cell of a Boss2 formation. It rides its boss at a fixed offset that turns with the boss's
/// angle and appears after its spawn delay. Its partType (set by each kind) decides the rest: guns
/// shoot at the player, shields shrug off everything but propellers, counter parts strike back
/// when destroyed or shot, and the heart holds the shape together and may regenerate.
/// </summary>
public class EnemyBoss2Part : Enemy
{
	/// <summary>
	/// The group every part joins for updates and hits, set by the kinds' AddTo.
	/// </summary>
	protected static FlxTypedGroup<Enemy> enemiesGroup;

	public Enemy parentBoss;

	public string partType;

	public bool isHeart;

	public bool regenerates;

	public bool spawningFinished;

	public float formationX;

	public float formationY;

	public float spawnSpeed = 1f;

	public float regenSpeed = 1f;

	protected float startDistance;

	protected float startAngle;

	protected float spawnDelay;

	protected float shootTimer;

	protected float counterShootTimer;

	public new void Construct()
	{
		base.Construct();
		loadPart();
		isFlying = true;
		damage = 10f;
		difficulty = 0f;
		killPoints = 0.25f;
		killValue = 0.1f;
		explosionSize = 1;
		deathName = "ALIEN LIMB";
		if (isHeart)
		{
			killPoints = 5f;
			killValue = 0f;
			explosionSize = 4;
		}
		game.enemiesDrawGroupFlyingBossUnits.add(this);
		enemiesGroup.add(this);
		addedToEnemies = true;
	}

	protected virtual void loadPart()
	{
	}

	protected void setPart(string type, Sprite graphic, Sprite damaged)
	{
		partType = type;
		isHeart = type == EnemyBoss2.PART_TYPE_HEART || type == EnemyBoss2.PART_TYPE_HEART_REGENERATES;
		// Shields take bullets before the cells behind them.
		overlapPriority = type == EnemyBoss2.PART_TYPE_SHIELD;
		loadGraphic(graphic);
		damageOverlay = FlxNew.Create<FlxSprite>(false);
		damageOverlay.Construct(0f, 0f, damaged, false);
	}

	public override void reset()
	{
		base.reset();
		spawned = true;
		regenerates = partType == EnemyBoss2.PART_TYPE_HEART_REGENERATES;
		shootTimer = -UMath.random();
		counterShootTimer = 0f;
	}

	protected override void setSpawnPosition()
	{
		startSpawnMarkerTimer = -1f;
	}

	protected override void setStartMovement(float speed)
	{
	}

	protected override void drawSpawnMarker()
	{
	}

	/// <summary>
	/// Turns the cell offset into a distance and angle around the boss and shows the part at once.
	/// </summary>
	public void InitFormation()
	{
		startDistance = UMath.sqrt(formationX * formationX + formationY * formationY);
		startAngle = PH.angleTowards(formationX, formationY, 0f, 0f);
		spawningFinished = true;
		visible = true;
		immortal = false;
	}

	public void followParent()
	{
		_x = parentBoss._x + lengthdir_x(startDistance, startAngle + parentBoss.angle);
		_y = parentBoss._y + lengthdir_y(startDistance, startAngle + parentBoss.angle);
		angle = parentBoss.angle;
	}

	/// <summary>
	/// Hides the part until the build-up reaches it: farther cells come later.
	/// </summary>
	public void SetSpawnDelay()
	{
		spawnDelay = startDistance / EnemyBoss2.CELL_SIZE / spawnSpeed;
		spawningFinished = false;
		visible = false;
		immortal = true;
	}

	/// <summary>
	/// Removed by its boss (shape over or boss dead): bursts without score or counter-attack.
	/// </summary>
	public void killWithParent()
	{
		if (spawningFinished)
		{
			createExplosionEffect();
		}
		exists = false;
	}

	public override void update()
	{
		if (!parentBoss.exists)
		{
			killWithParent();
			return;
		}
		if (!spawningFinished)
		{
			spawnDelay -= timeElapsed;
			if (spawnDelay <= 0f)
			{
				spawningFinished = true;
				visible = true;
				immortal = false;
			}
		}
		followParent();
		if (spawningFinished)
		{
			if (partType == EnemyBoss2.PART_TYPE_GUN)
			{
				// Guns share one fire rate: the more guns alive, the slower each one.
				shootTimer += timeElapsed / game.enemyboss2PartGunCount;
				if (shootTimer > 0.8f && onScreen())
				{
					shootTimer = -0.4f * UMath.random();
					shoot();
				}
			}
			if (regenerates && health < startHealth)
			{
				health += 0.1f * regenSpeed * startHealth * timeElapsed;
				if (health > startHealth)
				{
					health = startHealth;
				}
				setHealthbarAmount();
			}
			counterShootTimer -= timeElapsed;
		}
		base.update();
	}

	public void shoot()
	{
		EnemyGunBullet bullet = game.enemyGunBullets.recycleFromThis(0);
		if (!bullet._constructed)
		{
			bullet.Construct();
		}
		fireBullet(bullet, angleTowardsPlayer());
	}

	protected void fireBullet(EnemyGunBullet bullet, float direction)
	{
		bullet.reset();
		bullet._x = _x;
		bullet._y = _y;
		bullet.direction = direction;
		bullet.setVelocity(bullet.speed, bullet.direction);
	}

	public override void onHit(FlxSprite _object)
	{
		if (partType == EnemyBoss2.PART_TYPE_SHIELD && _object.tag != Tags.PROPELER)
		{
			if (_object.isPlayerBullet)
			{
				SFX.AlienShieldPartDestroyingBulletsOnTouch();
				damageOverlayTurnON();
			}
			return;
		}
		if (partType == EnemyBoss2.PART_TYPE_COUNTER_SHOOT_TRIGGER && _object.isPlayerBullet && counterShootTimer <= 0f)
		{
			counterShootTimer = 0.3f;
			shoot();
		}
		base.onHit(_object);
	}

	public override void kill()
	{
		if (!exists)
		{
			return;
		}
		if (partType == EnemyBoss2.PART_TYPE_COUNTER_BULLET)
		{
			float direction = 360f * UMath.random();
			for (int i = 0; i < 6; i++)
			{
				EnemyGunBullet bullet = game.enemyGunBullets.recycleFromThis(0);
				if (!bullet._constructed)
				{
					bullet.Construct();
				}
				fireBullet(bullet, direction + 60 * i);
			}
			SFX.AlienPartExplodesIntoBulletsWhenDestroyed();
		}
		else if (partType == EnemyBoss2.PART_TYPE_COUNTER_STAR)
		{
			float direction = 360f * UMath.random();
			for (int i = 0; i < 8; i++)
			{
				EnemyGunStarBullet star = game.enemyGunStarBullets.recycleFromThis(0);
				if (!star._constructed)
				{
					star.Construct();
				}
				fireBullet(star, direction + 45 * i);
			}
			SFX.AlienPartExplodesIntoBulletsWhenDestroyed();
		}
		else if (partType == EnemyBoss2.PART_TYPE_COUNTER_POISON)
		{
			for (int i = 0; i < 2; i++)
			{
				GasPoison gas = game.gasBullets.recycleFromThis(0);
				if (!gas._constructed)
				{
					gas.Construct();
				}
				gas.reset();
				gas._x = _x;
				gas._y = _y;
			}
			SFX.AlienPartReleasesGasWhenDestroyed();
		}
		base.kill();
	}

	protected override void createExplosionSound()
	{
		if (isHeart)
		{
			SFX.AlienHeartDestroyed();
		}
		else
		{
			SFX.AlienPartDestroyed();
		}
	}

	protected override void createShake()
	{
		if (isHeart)
		{
			base.createShake();
		}
		else
		{
			FlxG.camera.shake(0.02f, 0.3f, null, true);
		}
	}

	/// <summary>
	/// Only the heart drops ammo.
	/// </summary>
	protected override void spawnAmmoManager()
	{
		if (isHeart)
		{
			base.spawnAmmoManager();
		}
	}
}
