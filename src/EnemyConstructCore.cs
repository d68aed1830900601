/*
 * Boss1-derived core that draws a random phase on each reset and sizes its shield radius from it.
 * It spawns shield bubbles on a timer into 30-degree slots around itself, detaches bubbles that
 * lose contact with the core, and on each shootAction flings all attached bubbles outward. Each
 * update also pushes the core away from any other core whose bubbles touch its own. Bubbles are
 * tied to the core through parentBoss, which kill uses to remove them.
 */
using System;
using System.Collections.Generic;

public class EnemyConstructCore : Boss1
{
	/// <summary>
	/// Once the slot distance exceeds this, spawnBubble removes a clashing bubble instead of moving
	/// the slot outward; reset replaces the value per phase.
	/// </summary>
	protected float maxShieldRadius = 40f;

	/// <summary>
	/// minShieldCount and maxShieldCount are the living-bubble input range passed to scaleclamp in
	/// spawnBubble.
	/// </summary>
	protected float minShieldCount = 2f;

	protected float maxShieldCount = 10f;

	protected float shieldSpawnSpeedMulti = 0.3f;

	/// <summary>
	/// Drawn from randomPhases on reset and copied into phase by determinePhase.
	/// </summary>
	protected int randomPhase;

	protected static ChanceStruct<int> randomPhases;

	public static int SEPARATE_DISTANCE;

	static EnemyConstructCore()
	{
		List<int> phases = new List<int>();
		phases.Add(Boss1.PHASE_1);
		phases.Add(Boss1.PHASE_2);
		phases.Add(Boss1.PHASE_3);
		EnemyConstructCore.randomPhases = new ChanceStruct<int>(phases, true);
		EnemyConstructCore.SEPARATE_DISTANCE = 60;
	}

	public EnemyConstructCore()
	{
	}

	public void Construct()
	{
		base.Construct();
		this.loadGraphic(Data.instance.SpriteEnemyBoss2PartNormal, false, false, 0, 0);
		this.setStartHealth(20f);
		this.immovable = true;
		this.maxVelocity.x = (this.maxVelocity.y = this.maxSpeed);
		this.deathName = "MANTICORE";
		this.damageOverlay = FlxNew.Create<FlxSprite>(false);
		this.damageOverlay.Construct(0f, 0f, Data.instance.SpriteEnemyBoss2PartNormalDamage, false);
		this.killPoints = 10f;
		this.movesOnBubbleKill = true;
	}

	protected override void updateShooting()
	{
	}

	protected override void determinePhase()
	{
		this.phase = this.randomPhase;
	}

	public override void reset()
	{
		base.reset();
		this.setDestination();
		this.setVelocity(100f, this.angleTowards(280f, 280f));
		this.killForReal = true;
		this.randomPhase = EnemyConstructCore.randomPhases.getRndElement(true, false);
		// A randomPhase of 0 gives radius 40, 2 gives 16, and any other value gives 20.
		if (this.randomPhase == 0)
		{
			this.maxShieldRadius = 40f;
		}
		else if (this.randomPhase == 2)
		{
			this.maxShieldRadius = 16f;
		}
		else
		{
			this.maxShieldRadius = 20f;
		}
		this.shootActionTimer = 1f + UMath.random();
	}

	protected override void addScoreWhenHit(float dmg)
	{
	}

	public override void kill()
	{
		base.kill();
		// Runs after base.kill and only kills bubbles whose parentBoss is this core, leaving
		// others in the list alone.
		for (int i = 0; i < this.bubbles.members.Count; i++)
		{
			Boss1Bubble bubble = this.bubbles.members[i];
			if (bubble != null && bubble.exists && bubble.parentBoss == this)
			{
				bubble.kill();
			}
		}
	}

	public override void hurt(float dmg)
	{
		float remainingHealth = this.health - dmg;
		if (remainingHealth < 0f)
		{
			remainingHealth = this.health;
		}
		base.hurt(dmg);
	}

	public override void onHit(FlxSprite _object)
	{
		// Player contact is scaled by timeElapsed, so it deals 20 per second while touching. Tags
		// are tested before isLaser, so a tagged laser takes its tag's multiplier. For example, a
		// missile with damage 10 deals 5.6, and an untagged laser with damage 10 deals 5.
		if (_object.isPlayer)
		{
			this.hurt(20f * this.timeElapsed);
		}
		else if (_object.tag == Tags.PROPELER)
		{
			this.hurt(_object.damage * 0.25f);
		}
		else if (_object.tag == Tags.EXPLOSION)
		{
			this.hurt(_object.damage * 0.12f);
		}
		else if (_object.tag == Tags.SHOTGUN)
		{
			this.hurt(_object.damage * 0.65f);
		}
		else if (_object.tag == Tags.MISSILE)
		{
			this.hurt(_object.damage * 0.56f);
		}
		else if (!_object.isLaser)
		{
			this.hurt(_object.damage);
		}
		else
		{
			this.hurt(_object.damage * 0.5f);
		}
	}

	protected override void move()
	{
		// This is the base pull toward the destination; hunting adds five times more, six times in
		// total.
		this.motion_add(this.a * this.timeElapsed, this.angleTowards(this.destX, this.destY));
		if (this.isHunting)
		{
			this.motion_add(5f * this.a * this.timeElapsed, this.angleTowards(this.destX, this.destY));
		}
		// Within 100 of an edge, outward velocity shrinks by 240 per second, about 4 per frame at
		// 60 fps. Motion back toward the centre is not braked.
		float edgeBrake = 240f * this.timeElapsed;
		if (this._x < 100f)
		{
			if (this.velocity.x < 0f)
			{
				this.velocity.x = this.velocity.x + edgeBrake;
			}
		}
		else if (this._x > this.gameSize.x - 100f && this.velocity.x > 0f)
		{
			this.velocity.x = this.velocity.x - edgeBrake;
		}
		if (this._y < 100f)
		{
			if (this.velocity.y < 0f)
			{
				this.velocity.y = this.velocity.y + edgeBrake;
			}
		}
		else if (this._y > this.gameSize.y - 100f && this.velocity.y > 0f)
		{
			this.velocity.y = this.velocity.y - edgeBrake;
		}
		this.limitVelocity(this.maxSpeed);
	}

	protected override void setDestination()
	{
		base.setDestination();
	}

	protected override void spawnBubble()
	{
		float single = 1f;
		if (this.phase == Boss1.PHASE_3)
		{
			single = 2f;
		}
		// Hard mode subtracts the same amount again, so the timer drains twice as fast.
		this.spawnTimer = this.spawnTimer - this.spawnBubblesSpeed * this.timeElapsed;
		if (Level.isHardMode)
		{
			this.spawnTimer = this.spawnTimer - this.spawnBubblesSpeed * this.timeElapsed;
		}
		if (this.spawnTimer <= 0f)
		{
			// The timer is added to rather than set, so any overshoot below zero carries into the
			// next interval.
			this.spawnTimer = this.spawnTimer + this.scaleclamp((float)this.bubbles.countLiving(), this.minShieldCount, this.maxShieldCount, this.shieldSpawnSpeedMulti, this.shieldSpawnSpeedMulti);
			int num = 1;
			int num1 = 0;
			Boss1Bubble newBubble = this.basicBubbles.recycleFromThis(0);
			if (!newBubble._constructed)
			{
				(newBubble as Boss1BubbleNormal).Construct();
			}
			(newBubble as Boss1BubbleNormal).reset();
			float slotAngle = Boss1.spawnAngles.getRndElement(true, false) + 0f * this.randomRange(10f, -10f);
			// Rounds the angle toward zero to a multiple of 30, so 47 becomes 30. The random term
			// above is multiplied by 0.
			slotAngle = slotAngle - slotAngle % 30f;
			float slotDistance = 60f;
			bool keepSearching = true;
			// The search starts at distance 60 and moves 30 further whenever a live bubble sits
			// within 20 of the slot. Once the distance exceeds maxShieldRadius, the clashing
			// bubble is set non-existent instead. Since 60 already exceeds every radius that reset
			// assigns, the first clash ends in removal.
			while (keepSearching)
			{
				keepSearching = false;
				int bubbleIndex = 0;
				while (bubbleIndex < this.bubbles.members.Count)
				{
					Boss1Bubble otherBubble = this.bubbles.members[bubbleIndex];
					float slotX = this._x + this.lengthdir_x(slotDistance, slotAngle + this.formationAngle);
					float slotY = this._y + this.lengthdir_y(slotDistance, slotAngle + this.formationAngle);
					if (otherBubble == null || !otherBubble.exists || otherBubble == newBubble || otherBubble.distanceTo(slotX, slotY) >= 20f)
					{
						bubbleIndex++;
					}
					else if (slotDistance > this.maxShieldRadius)
					{
						otherBubble.exists = false;
						break;
					}
					else
					{
						slotDistance = slotDistance + 30f;
						keepSearching = true;
						break;
					}
				}
			}
			newBubble._x = this._x + this.lengthdir_x(slotDistance, slotAngle + this.formationAngle);
			newBubble._y = this._y + this.lengthdir_y(slotDistance, slotAngle + this.formationAngle);
			newBubble.startAngle = slotAngle;
			newBubble.startDistance = slotDistance;
			// parentBoss links the bubble to this core for kill; the bubble joins both the core's
			// bubbles and the game's enemies.
			newBubble.parentBoss = this;
			this.bubbles.add(newBubble);
			this.game.enemies.add(newBubble);
			if (num1 == num)
			{
				newBubble.direction = slotAngle;
				newBubble.angle = -90f + newBubble.direction;
			}
			newBubble.update();
		}
	}

	/// <summary>
	/// A bubble stays attached if it is closer to the core than width, or if an attached neighbour
	/// within 28 lies toward the core within 5 by PH.isAngleInZone. All bubbles are checked in one
	/// pass in list order. A bubble relying on a neighbour that is marked separated later in the
	/// same pass drops only on the next call, so chains detach over several calls.
	/// </summary>
	protected override void CheckIsBubbleSeparated()
	{
		for (int i = 0; i < this.bubbles.members.Count; i++)
		{
			Boss1Bubble bubble = this.bubbles.members[i];
			if (bubble != null && bubble.exists && !bubble.separated)
			{
				bool staysAttached = false;
				if (bubble.distanceTo(this._x, this._y) < this.width)
				{
					staysAttached = true;
				}
				else
				{
					int neighbourIndex = 0;
					while (neighbourIndex < this.bubbles.members.Count)
					{
						Boss1Bubble neighbour = this.bubbles.members[neighbourIndex];
						if (neighbour != null && neighbour.exists && bubble != neighbour && !neighbour.separated && bubble.distanceTo(neighbour._x, neighbour._y) < 28f)
						{
							float angleToCore = bubble.angleTowards(this._x, this._y);
							float angleToNeighbour = bubble.angleTowards(neighbour._x, neighbour._y);
							if (PH.isAngleInZone(angleToNeighbour, angleToCore, 5f))
							{
								staysAttached = true;
								break;
							}
						}
						neighbourIndex++;
					}
					if (!staysAttached)
					{
						bubble.separated = true;
					}
				}
			}
		}
	}

	protected override void SetFormationRotationSpeed()
	{
		List<int> rotationDirections = new List<int>();
		rotationDirections.Add(1);
		rotationDirections.Add(-1);
		this.rotDir = PH.choose<int>(rotationDirections);
		if (this.phase == Boss1.PHASE_1)
		{
			this.formationRotationSpeed = 10f;
		}
		else if (this.phase == Boss1.PHASE_2)
		{
			this.formationRotationSpeed = 30f;
		}
		else if (this.phase == Boss1.PHASE_3)
		{
			this.formationRotationSpeed = 60f;
		}
		// Beyond PHASE_1 a rotation state is drawn. State 0 keeps the phase speed for 4 to 5 s.
		// State 1 spins at 180 for 0.5 to 1 s, or 0.75 to 1.15 s in PHASE_3. Any other state
		// doubles the speed for 2.4 to 3.9 s.
		if (this.phase > Boss1.PHASE_1)
		{
			this.formationRotationState = Boss1.formationRotationStateChances.getRndElement(true, false);
			if (this.formationRotationState == 0)
			{
				this.formationStateTimer = 4f + UMath.random();
			}
			else if (this.formationRotationState == 1)
			{
				this.formationStateTimer = 0.5f + UMath.random() * 0.5f;
				if (this.phase == Boss1.PHASE_3)
				{
					this.formationStateTimer = 0.75f + UMath.random() * 0.4f;
				}
				this.formationRotationSpeed = 180f;
			}
			else
			{
				this.formationRotationSpeed = this.formationRotationSpeed * 2f;
				this.formationStateTimer = 2.4f + UMath.random() * 1.5f;
			}
		}
	}

	protected override void SetSpawningAlgorithm()
	{
		this.spawningAlgorithm = Boss1.spawnAlgorithmsChances.getRndElement(true, false);
		List<int> spawnStateDurations = new List<int>();
		spawnStateDurations.Add(5);
		spawnStateDurations.Add(6);
		spawnStateDurations.Add(7);
		this.spawnStateTimer = PH.choose<int>(spawnStateDurations);
		if (this.spawningAlgorithm == SPAWNING_IN_DIRECTION)
		{
			this.spawnDirection = UMath.random() * 360f;
		}
	}

	protected override void shootAction()
	{
		// The random term is multiplied by 0, so the next shootAction comes 3 after this one.
		this.shootActionTimer = 3f + UMath.random() * 0f;
		this.separateAllBubbles();
	}

	protected override void separateAllBubbles()
	{
		for (int i = 0; i < this.bubbles.members.Count; i++)
		{
			Boss1Bubble bubble = this.bubbles.members[i];
			if (bubble != null && bubble.exists && !bubble.separated)
			{
				bubble.separated = true;
				bubble.follows = false;
				bubble.flies = true;
				// Adding 180 to the angle toward the core sends each bubble straight away from it
				// at speed 120.
				bubble.setVelocity(120f, bubble.angleTowards(this._x, this._y) + 180f);
			}
		}
	}

	public override void update()
	{
		// Below 30% health, for example under 6 when the start is 20, both phase and randomPhase
		// are set to PHASE_3 before base.update, so determinePhase keeps that phase.
		if (this.health < this.startHealth * 0.3f)
		{
			this.randomPhase = (this.phase = Boss1.PHASE_3);
		}
		base.update();
		// Angle is zeroed after the base update, so the core is left unrotated after each update.
		this.angle = 0f;
		for (int i = 0; i < this.bubbles.members.Count; i++)
		{
			Boss1Bubble bubble = this.bubbles.members[i];
			if (bubble != null && bubble.exists)
			{
				for (int j = 0; j < this.game.enemyConstructCores.members.Count; j++)
				{
					EnemyConstructCore otherCore = this.game.enemyConstructCores.members[j];
					if (otherCore != null && otherCore.exists && otherCore != this)
					{
						for (int k = 0; k < otherCore.bubbles.members.Count; k++)
						{
							Boss1Bubble otherBubble = otherCore.bubbles.members[k];
							if (otherBubble != null && otherBubble.exists)
							{
								float bubbleDistance = otherBubble.distanceTo(bubble._x, bubble._y);
								// Each own bubble within 30 of another core's bubble pushes this
								// core 500 per second directly away from that core. The break only
								// leaves the innermost loop, so pushes add up per own bubble and
								// per other core; three touching bubbles give 1500 per second.
								if (bubbleDistance < 30f)
								{
									float angleToOtherCore = this.angleTowards(otherCore._x, otherCore._y);
									this.motion_add(500f * this.timeElapsed, angleToOtherCore + 180f);
									break;
								}
							}
						}
					}
				}
			}
		}
	}
}
