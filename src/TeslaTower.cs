/*
 * Stationary ground enemy that takes a tesla or fire-container skin from a level flag and
 * registers itself with the game's tower and ground-unit draw groups. After reset it is immortal
 * and shows a spawn marker until update's timer passes half a second. findTower links it to
 * another live tower within CONNECT_DISTANCE. While unlinked, spawnConnectTower builds up a timer
 * that asks the level to spawn another tower. setSpawnPosition places it just inside a random
 * arena edge.
 */
using System.Collections.Generic;

public class TeslaTower : Enemy
{
	/// <summary>
	/// The overlay is created only while this cache is empty. A later Construct under the other
	/// skin flag keeps the first overlay.
	/// </summary>
	protected FlxSprite damageOverlayCache;

	protected static int CONNECT_DISTANCE;

	/// <summary>
	/// Set by findTower and cleared by reset. spawnConnectTower acts while this is null or no
	/// longer exists.
	/// </summary>
	protected TeslaTower connectedTeslaTower;

	public float canShootTimer;

	protected bool onSurface;

	protected float teleportingInTimer;

	protected float spawnConnectTowerTimer;

	protected static Point bulletPos;

	protected static Point bulletOff;

	public static ChanceStruct<int> spawnAngles;

	public TeslaTower()
	{
	}

	static TeslaTower()
	{
		TeslaTower.CONNECT_DISTANCE = 240;
		TeslaTower.bulletPos = new Point(0f, 0f, 0f, 0);
		TeslaTower.bulletOff = new Point(0f, 0f, 0f, 0);
		List<int> angles = new List<int>();
		angles.Add(0);
		angles.Add(45);
		angles.Add(90);
		angles.Add(135);
		angles.Add(180);
		angles.Add(225);
		angles.Add(275);
		angles.Add(315);
		TeslaTower.spawnAngles = new ChanceStruct<int>(angles, true);
	}

	public void Construct()
	{
		base.Construct();
		this.damage = 0f;
		if (!this.level.setFireSkinToAlarmTower)
		{
			this.loadGraphic(Data.instance.SpriteTeslaTower, false, false, 0, 0);
			this.loadShadowSprite(Data.instance.SpriteTeslaTowerShadow);
			if (this.damageOverlayCache == null)
			{
				this.damageOverlayCache = FlxNew.Create<FlxSprite>(false);
				this.damageOverlayCache.Construct(0f, 0f, Data.instance.SpriteDamageAlarmTower, false);
			}
		}
		else
		{
			this.loadGraphic(Data.instance.SpriteFireTower, false, false, 0, 0);
			this.loadShadowSprite(Data.instance.SpriteFireTowerShadow);
			if (this.damageOverlayCache == null)
			{
				this.damageOverlayCache = FlxNew.Create<FlxSprite>(false);
				this.damageOverlayCache.Construct(0f, 0f, Data.instance.SpriteFireTowerDamaged, false);
			}
		}
		this.damageOverlay = this.damageOverlayCache;
		this.isFlying = false;
		this.damage = 0f;
		this.difficulty = 0f;
		this.killPoints = 0.5f;
		this.setStartHealth(1f);
		this.deathName = "TESLA TOWER";
		this.partsScale = 0.7f;
		this.game.teslaTowers.add(this);
		this.game.enemiesDrawGroupGroundUnits.add(this);
		this.tag = "TESLA TOWER";
		this.antialiasing = true;
	}

	protected override void onSpawned()
	{
		// Spawn and kill sounds follow the same skin flag as Construct.
		if (!this.level.setFireSkinToAlarmTower)
		{
			SFX.SignalTowerSpawnedInArena();
		}
		else
		{
			SFX.FireContainerSpawnedInArena();
		}
	}

	public override void reset()
	{
		base.reset();
		this.onSurface = false;
		this.teleportingInTimer = 0f;
		// The tower stays immortal from reset until update's timer reaches 0.5 s.
		this.immortal = true;
		this.connectedTeslaTower = null;
		this.canShootTimer = 0f;
	}

	public override void onHit(FlxSprite _object)
	{
		base.onHit(_object);
	}

	public override void kill()
	{
		if (this.level.setFireSkinToAlarmTower)
		{
			SFX.FireGasContainerExplodingIntoFire();
		}
		base.kill();
	}

	protected void findTower()
	{
		// A search runs when there is no link, the link is dead, or it is beyond 240, and more
		// than one tower is living. Candidates are tried in list order after the shuffle, and the
		// first match wins. A tower already linked to this one is skipped, so two towers do not
		// point at each other.
		if ((this.connectedTeslaTower == null || (this.connectedTeslaTower != null && (!this.connectedTeslaTower.exists || this.distanceTo(this.connectedTeslaTower._x, this.connectedTeslaTower._y) > (float)TeslaTower.CONNECT_DISTANCE))) && this.game.teslaTowers.countLiving() > 1)
		{
			List<TeslaTower> members = this.game.teslaTowers.members;
			ListExtension.Shuffle<TeslaTower>(members, 1);
			for (int i = 0; i < members.Count; i++)
			{
				TeslaTower tower = members[i];
				if (tower != null && tower.exists && tower != this && tower.connectedTeslaTower != this && this.distanceTo(tower._x, tower._y) <= (float)TeslaTower.CONNECT_DISTANCE)
				{
					this.connectedTeslaTower = null;
					this.connectedTeslaTower = tower;
					break;
				}
			}
		}
	}

	protected void spawnConnectTower()
	{
		if (this.connectedTeslaTower == null || (this.connectedTeslaTower != null && !this.connectedTeslaTower.exists))
		{
			// The timer grows at a rate from scaleclamp over the living tower count, with inputs 1
			// to 4 and outputs 1 to 0. Past 0.8 it restarts and the level spawns a new TeslaTower.
			this.spawnConnectTowerTimer = this.spawnConnectTowerTimer + scaleclamp((float)this.game.teslaTowers.countLiving(), 1f, 4f, 1f, 0f) * this.timeElapsed;
			if (this.spawnConnectTowerTimer > 0.8f)
			{
				this.spawnConnectTowerTimer = 0f;
				this.level.spawnEnemy(typeof(TeslaTower), true);
			}
		}
	}

	public override void update()
	{
		base.update();
		this.teleportingInTimer = this.teleportingInTimer + this.timeElapsed;
		// From half a second onward the tower is fully opaque, hittable and onSurface; these
		// assignments repeat every frame after that.
		if (this.teleportingInTimer >= 0.5f)
		{
			this.alpha = 1f;
			this.immortal = false;
			this.onSurface = true;
		}
	}

	public override void draw()
	{
		base.draw();
		this.drawSpawnMarker();
	}

	protected override void setSpawnPosition()
	{
		// edgeOffset is between -20 and -40, so leftX..bottomY sit 20 to 40 units inside each arena
		// edge.
		float edgeOffset = -20f - 20f * UMath.random();
		int leftX = (int)(0f - edgeOffset);
		int rightX = (int)(this.gameSize.x + edgeOffset);
		int topY = (int)(0f - edgeOffset);
		int bottomY = (int)(edgeOffset + this.gameSize.y);
		this.side = Enemy.spawnSides.getRndElement(true, false);
		this.angle = 0f;
		// Side 0 is left, 1 right, 2 top and 3 bottom, at a random point along that edge.
		if (this.side == 0)
		{
			this._x = (float)leftX;
			this._y = this.gameSize.y * UMath.random();
			this.angle = 90f;
		}
		else if (this.side == 1)
		{
			this._x = (float)rightX;
			this._y = this.gameSize.y * UMath.random();
			this.angle = 90f;
		}
		else if (this.side == 2)
		{
			this._x = this.gameSize.x * UMath.random();
			this._y = (float)topY;
		}
		else if (this.side == 3)
		{
			this._x = this.gameSize.x * UMath.random();
			this._y = (float)bottomY;
		}
		int margin = 30;
		// The clamp keeps the box 30 inside each border of a 580 area; with width 20, an x of 560
		// moves to 530.
		if (this.x < (float)margin)
		{
			this.x = (float)margin;
		}
		if (this.y < (float)margin)
		{
			this.y = (float)margin;
		}
		if (this.x + this.width > (float)(580 - margin))
		{
			this.x = 580 - margin - this.width;
		}
		if (this.y + this.height > (float)(580 - margin))
		{
			this.y = 580 - margin - this.height;
		}
		this.angle = 0f;
	}

	protected override void drawSpawnMarker()
	{
		// The marker is drawn only until onSurface turns true.
		if (!this.onSurface)
		{
			this.spawnPoint._x = this._x;
			this.spawnPoint._y = this._y;
			this.spawnPoint.draw();
		}
	}

	protected override void setStartMovement(float speed)
	{
		// Velocity is zeroed whatever speed is passed.
		this.velocity.x = (this.velocity.y = 0f);
	}
}
