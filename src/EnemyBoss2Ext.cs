/*
 * Boss variant that rebuilds a one-entry shape list on every reset and applies it through
 * NextShape, which parses shapes[shapeState] and then advances the counter. Once the list is used
 * up, the next NextShape kills the boss instead. Spawn places the part for one non-empty matrix
 * cell into partsGroup, sets up its formation and, unless it is the heart, its spawn delay.
 */
using System;
using System.Collections.Generic;

public class EnemyBoss2Ext : EnemyBoss2
{
	public EnemyBoss2Ext()
	{
	}

	public void Construct()
	{
		this.Construct(null);
		this.changeLevelSpawningSpeedBasedOnShape = false;
		this.respawnPartsSpeed = 8f;
	}

	protected virtual void setShapes()
	{
		float single = UMath.random();
		// With a single shape, shapeState reaches shapes.Count after the first NextShape, so the
		// second call kills the boss.
		this.shapes.Add(new Boss2Shape(EnemyBoss2.SHAPE_FIRST_REGENERATES, 10f, 1f, 2, 80f, 150f, 100f, 1f, 1f));
	}

	public override void reset()
	{
		base.reset();
		// The counter is cleared and the list rebuilt before NextShape, so shape 0 is parsed and
		// shapeState ends at 1.
		this.shapeState = 0;
		this.shapes = new List<Boss2Shape>();
		this.setShapes();
		this.NextShape();
	}

	protected override void setBaseShape()
	{
	}

	protected override void setStartPos()
	{
	}

	protected override void reduceAmmoFromPlayer()
	{
	}

	public override void NextShape()
	{
		if (this.shapeState >= this.shapes.Count)
		{
			if (this.exists)
			{
				this.kill();
			}
		}
		else
		{
			this.ParseShape(this.shapes[this.shapeState]);
		}
		this.shapeState = this.shapeState + 1;
	}

	public override void update()
	{
		if (!this.exists)
		{
			return;
		}
		base.update();
		if (!this.exists)
		{
			return;
		}
	}

	public override void draw()
	{
		base.draw();
	}

	protected override bool Spawn(float i, float j)
	{
		string partType = this.matrix[(int)j][(int)i];
		if (partType == EnemyBoss2.PART_TYPE_EMPTY)
		{
			return false;
		}
		EnemyBoss2Part enemyBoss2Part = this.createPart(partType, i, j);
		this.partsGroup[(int)j][(int)i] = null;
		this.partsGroup[(int)j][(int)i] = enemyBoss2Part;
		if (enemyBoss2Part != null)
		{
			enemyBoss2Part.InitFormation();
			enemyBoss2Part.followParent();
			if (partType != EnemyBoss2.PART_TYPE_HEART)
			{
				enemyBoss2Part.SetSpawnDelay();
			}
		}
		return true;
	}

	public override void kill()
	{
		base.kill();
	}
}
