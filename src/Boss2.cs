using System.Collections.Generic;

/// <summary>
/// Body shared by EnemyBoss2 and FinalEnemyBoss2, each made of its own part family (TPart). The boss
/// itself is an unseen, immortal centre: it drifts after the player and turns its formation toward
/// them, while the parts laid out by the shape matrix ride around it. Killing the heart ends the
/// shape and NextShape brings the next one; past the last shape the boss dies.
/// </summary>
public class Boss2<TPart> : Enemy where TPart : EnemyBoss2Part
{
	public static string PART_TYPE_EMPTY = ".";

	public static string PART_TYPE_NORMAL = "N";

	public static string PART_TYPE_HEART = "H";

	public static string PART_TYPE_HEART_REGENERATES = "R";

	public static string PART_TYPE_GUN = "G";

	public static string PART_TYPE_SHIELD = "S";

	public static string PART_TYPE_COUNTER_BULLET = "B";

	public static string PART_TYPE_COUNTER_STAR = "X";

	public static string PART_TYPE_COUNTER_POISON = "P";

	public static string PART_TYPE_COUNTER_SHOOT_TRIGGER = "T";

	// Rows are split by '|', one PART_TYPE character per cell. The heart's cell is the centre the
	// formation turns around; column order runs along the boss's facing.
	public static string SHAPE_FIRST_REGENERATES = ".NNN.|NNNNN|NNRNN|NNNNN|.NNN.";

	public static string SHAPE_FIRST_GUNS = "G.G.G|.NNN.|GNHNG|.NNN.|G.G.G";

	public static string SHAPE_FIRST_GUNS2 = "..G..|.SNS.|GNHNG|.SNS.|..G..";

	public static string SHAPE_SMALL_ALLSHIELD = "SSS|SHS|SSS";

	public static string SHAPE_GUN1 = ".NGN.|NGNGN|TNHNT|NGNGN|.NGN.";

	public static string SHAPE_BASIC_LONG = "NNNNNNNNN|NNNNHNNNN|NNNNNNNNN";

	public static string SHAPE_BASIC_LONG_SHIELDS = "SSSSSSSSS|NNNNHNNNN|SSSSSSSSS";

	public static string SHAPE_CUBE = "XNNNX|NNNNN|NNHNN|NNNNN|XNNNX";

	public static string SHAPE_FIRST_COUNTER_BULLETS = ".BBB.|BNNNB|BNHNB|BNNNB|.BBB.";

	public static string SHAPE_SKULL = ".NNNNN.|NNNNNNN|NG.N.GN|NNNHNNN|.NNNNN.|.N.N.N.";

	public static string SHAPE_POISON1 = ".PPP.|PNNNP|PNHNP|PNNNP|.PPP.";

	public static string SHAPE_POISON2 = "P.P.P|.NNN.|PNHNP|.NNN.|P.P.P";

	public static string SHAPE_POISON3 = "..P..|.PNP.|PNHNP|.PNP.|..P..";

	public static string SHAPE_POISON4 = "PPPPPPP|NNNHNNN|PPPPPPP";

	public static string SHAPE_POISON5 = ".S.S.|SPPPS|.PHP.|SPPPS|.S.S.";

	public static float CELL_SIZE = 30f;

	protected List<Boss2Shape> shapes;

	protected int shapeState;

	protected List<List<string>> matrix;

	public List<List<TPart>> partsGroup;

	public TPart heart;

	public Level levelBoss2;

	public bool realBoss;

	protected Boss2Shape currentShape;

	protected bool changeLevelSpawningSpeedBasedOnShape = true;

	/// <summary>
	/// Cells per second in the build-up after Spawn: a part waits its distance from the heart, in
	/// cells, divided by this.
	/// </summary>
	protected float respawnPartsSpeed = 4f;

	/// <summary>
	/// Lost parts a regenerating heart rebuilds per second.
	/// </summary>
	protected float regenPartsSpeed = 1f;

	protected float regenTimer;

	protected int heartCellX;

	protected int heartCellY;

	public void Construct(LevelSnowFinalBoss levelSnowFinalBoss)
	{
		base.Construct();
		loadGraphic(Data.instance.SpriteBoss2);
		levelBoss2 = levelSnowFinalBoss;
		visible = false;
		immortal = true;
		isFlying = true;
		startHealth = health = 1f;
		killPoints = 10f;
		explosionSize = 8;
		game.enemiesDrawGroupFlyingBossUnits2.add(this);
	}

	public override void reset()
	{
		base.reset();
		regenTimer = 0f;
		difficulty = 2f;
		if (level.setEnemyBoss2DifficultyToZero)
		{
			difficulty = 0f;
		}
		setStartPos();
		reduceAmmoFromPlayer();
		setBaseShape();
	}

	/// <summary>
	/// The full boss: seven shapes, their hearts growing from 10 to 30 health.
	/// </summary>
	protected virtual void setBaseShape()
	{
		shapeState = 0;
		shapes = new List<Boss2Shape>();
		shapes.Add(defineShape(SHAPE_FIRST_REGENERATES, 10f, 0.5f, 0, 80f, 100f, 60f));
		shapes.Add(defineShape(SHAPE_FIRST_GUNS, 16f, 0.6f, 0, 40f, 80f, 40f));
		shapes.Add(defineShape(SHAPE_FIRST_COUNTER_BULLETS, 16f, 0.7f, 1, 80f, 100f, 60f));
		shapes.Add(defineShape(SHAPE_SMALL_ALLSHIELD, 24f, 0.8f, 1, 80f, 150f, 250f, 1f, 5f));
		shapes.Add(defineShape(SHAPE_POISON5, 20f, 0.9f, 2, 60f, 90f, 60f));
		shapes.Add(defineShape(SHAPE_GUN1, 20f, 0.9f, 2, 40f, 80f, 40f));
		shapes.Add(defineShape(SHAPE_SKULL, 30f, 1f, 2, 60f, 100f, 30f));
		NextShape();
	}

	protected virtual Boss2Shape defineShape(string shape, float health, float spawnSpeed, int enemySetIndex, float followSpeed, float maxSpeed, float rotateSpeed, float regenSpeed = 1, float propelerDamageMulti = 1)
	{
		return new Boss2Shape(shape, health, spawnSpeed, enemySetIndex, followSpeed, maxSpeed, rotateSpeed, regenSpeed, propelerDamageMulti);
	}

	/// <summary>
	/// Enters from above the middle of the field.
	/// </summary>
	protected virtual void setStartPos()
	{
		_x = gameSize.x * 0.5f;
		_y = -100f;
	}

	/// <summary>
	/// The boss arrives taking half the player's ammo.
	/// </summary>
	protected virtual void reduceAmmoFromPlayer()
	{
		player.ammo *= 0.5f;
	}

	public virtual void NextShape()
	{
		if (shapeState >= shapes.Count)
		{
			if (exists)
			{
				kill();
			}
		}
		else
		{
			if (shapeState > 0)
			{
				SFX.OldBoss2RespawnsNewParts();
			}
			ParseShape(shapes[shapeState]);
		}
		shapeState++;
	}

	/// <summary>
	/// Drops what is left of the old formation, reads the shape's matrix and spawns its parts.
	/// </summary>
	protected void ParseShape(Boss2Shape shape)
	{
		killAllParts();
		currentShape = shape;
		heart = null;
		if (changeLevelSpawningSpeedBasedOnShape)
		{
			level.extraSpawnSpeedMulti = shape.spawnSpeed;
			level.SetEnemySetIndex(shape.enemySetIndex);
		}
		matrix = new List<List<string>>();
		partsGroup = new List<List<TPart>>();
		string[] rows = shape.shape.Split('|');
		for (int j = 0; j < rows.Length; j++)
		{
			List<string> row = new List<string>();
			List<TPart> parts = new List<TPart>();
			for (int i = 0; i < rows[j].Length; i++)
			{
				string item = rows[j][i].ToString();
				if (item == PART_TYPE_HEART || item == PART_TYPE_HEART_REGENERATES)
				{
					heartCellX = i;
					heartCellY = j;
				}
				row.Add(item);
				parts.Add(null);
			}
			matrix.Add(row);
			partsGroup.Add(parts);
		}
		for (int j = 0; j < matrix.Count; j++)
		{
			for (int i = 0; i < matrix[j].Count; i++)
			{
				Spawn(i, j);
			}
		}
	}

	protected virtual bool Spawn(float i, float j)
	{
		string item = matrix[(int)j][(int)i];
		if (item == PART_TYPE_EMPTY)
		{
			return false;
		}
		TPart part = createPart(item, i, j);
		partsGroup[(int)j][(int)i] = part;
		if (part != null)
		{
			part.InitFormation();
			part.followParent();
			if (item != PART_TYPE_HEART)
			{
				part.SetSpawnDelay();
			}
		}
		return true;
	}

	/// <summary>
	/// Takes a part of the given type from its pool and fits it into the current shape at cell
	/// (i, j). Unknown types give null.
	/// </summary>
	protected TPart createPart(string type, float i, float j)
	{
		TPart part = recyclePart(type);
		if (part == null)
		{
			return null;
		}
		if (!part._constructed)
		{
			part.Construct();
		}
		if (part.isHeart)
		{
			part.setStartHealth(currentShape.health);
			heart = part;
		}
		else
		{
			part.setStartHealth(0.1f * currentShape.health);
		}
		part.reset();
		part.parentBoss = this;
		part.formationX = (i - heartCellX) * CELL_SIZE;
		part.formationY = (j - heartCellY) * CELL_SIZE;
		part.spawnSpeed = respawnPartsSpeed;
		part.regenSpeed = currentShape.regenSpeed;
		part.propelerDamageMulti = currentShape.propelerDamageMulti;
		return part;
	}

	protected virtual TPart recyclePart(string type)
	{
		return null;
	}

	protected bool isPartLost(int i, int j)
	{
		TPart part = partsGroup[j][i];
		return part == null || !part.exists || part.parentBoss != this;
	}

	public override void update()
	{
		if (currentShape != null)
		{
			motion_add(currentShape.followSpeed * timeElapsed, angleTowardsPlayer());
			limitVelocity(currentShape.maxSpeed);
			angle = rotateTowardAngle(angle, angleTowardsPlayer(), currentShape.rotateSpeed);
		}
		base.update();
		// A pooled heart may already serve another boss, so ownership is checked too.
		if (heart != null && (!heart.exists || heart.parentBoss != this))
		{
			heart = null;
			NextShape();
		}
		if (!exists || heart == null)
		{
			return;
		}
		if (heart.regenerates)
		{
			regenerateParts();
		}
		if (realBoss && levelBoss2 != null)
		{
			levelBoss2.bossDestroyedPercentage = (shapeState - heart.health / heart.startHealth) / shapes.Count;
		}
	}

	/// <summary>
	/// Rebuilds one lost part each time the timer fills.
	/// </summary>
	protected void regenerateParts()
	{
		regenTimer += regenPartsSpeed * timeElapsed;
		if (regenTimer < 1f)
		{
			return;
		}
		regenTimer = 0f;
		for (int j = 0; j < matrix.Count; j++)
		{
			for (int i = 0; i < matrix[j].Count; i++)
			{
				if (isPartLost(i, j) && Spawn(i, j))
				{
					SFX.AlienRespawnedPart();
					return;
				}
			}
		}
	}

	protected void killAllParts()
	{
		if (partsGroup == null)
		{
			return;
		}
		for (int j = 0; j < partsGroup.Count; j++)
		{
			for (int i = 0; i < partsGroup[j].Count; i++)
			{
				if (!isPartLost(i, j))
				{
					partsGroup[j][i].killWithParent();
				}
			}
		}
	}

	public override void kill()
	{
		killAllParts();
		if (realBoss && levelBoss2 != null)
		{
			levelBoss2.bossDestroyedPercentage = 1f;
		}
		base.kill();
	}
}
