/*
 * Boss variant that builds a one-entry gun shape list on each reset and parses it through
 * NextShape; any NextShape past the end of the list kills the boss. Spawn turns a non-empty matrix
 * cell into a part in partsGroup. A static typed group, filled in by CreateGroup, holds the
 * instances.
 */
using System;
using System.Collections.Generic;

public class EnemyBoss2ExtGuns : EnemyBoss2
{
	public static FlxTypedGroupEnemyBoss2ExtGuns group;

	public EnemyBoss2ExtGuns()
	{
	}

	public void Construct()
	{
		this.Construct(null);
		this.changeLevelSpawningSpeedBasedOnShape = false;
		this.respawnPartsSpeed = 2f;
	}

	protected virtual void setShapes()
	{
		float single = UMath.random();
		this.shapes.Add(new Boss2Shape(EnemyBoss2.SHAPE_FIRST_GUNS, 20f, 1f, 2, 40f, 80f, 40f, 1f, 1f));
	}

	public static void CreateGroup()
	{
		// group stays null until CreateGroup runs, and a second call replaces the existing group.
		EnemyBoss2ExtGuns.group = FlxNew.Create<FlxTypedGroupEnemyBoss2ExtGuns>(false);
		EnemyBoss2ExtGuns.group.Construct(0);
	}

	public override void reset()
	{
		base.reset();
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
		// A null part still counts as spawned: the cell is left null and true is returned, but no
		// formation setup runs.
		if (enemyBoss2Part != null)
		{
			enemyBoss2Part.InitFormation();
			enemyBoss2Part.followParent();
			// Heart parts skip the spawn delay; every other part gets one.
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
