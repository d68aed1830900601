/*
 * Extension boss fixed to SHAPE_SMALL_ALLSHIELD, with its heart set to regenerate after every
 * update.
 */
using System.Collections.Generic;

public class EnemyBoss2ExtShields : EnemyBoss2Ext
{
	public EnemyBoss2ExtShields()
	{
	}

	public void Construct()
	{
		this.Construct(null);
		this.changeLevelSpawningSpeedBasedOnShape = false;
		this.regenPartsSpeed = 2f;
	}

	protected override void setShapes()
	{
		float single = UMath.random();
		// In defineShape's order this is health 24, followSpeed 80, maxSpeed 150, rotateSpeed 250
		// and propelerDamageMulti 5.
		this.shapes.Add(new Boss2Shape(EnemyBoss2.SHAPE_SMALL_ALLSHIELD, 24f, 1f, 2, 80f, 150f, 250f, 1f, 5f));
	}

	public override void reset()
	{
		base.reset();
		this.shapeState = 0;
		this.shapes = new List<Boss2Shape>();
		this.setShapes();
		this.NextShape();
	}

	public override void update()
	{
		base.update();
		if (this.heart != null)
		{
			this.heart.regenerates = true;
		}
	}
}
