/*
 * Extension boss whose single shape is drawn from a static pool each time reset runs. reset only
 * defers to the parent, whose setShapes call dispatches here. Its heart is flagged to regenerate
 * after every update.
 */
using System.Collections.Generic;

public class EnemyBoss2ExtRandom : EnemyBoss2Ext
{
	protected static Chance<string> randomShapes;

	public EnemyBoss2ExtRandom()
	{
	}

	static EnemyBoss2ExtRandom()
	{
		List<string> strs = new List<string>();
		strs.Add(EnemyBoss2.SHAPE_SMALL_ALLSHIELD);
		strs.Add(EnemyBoss2.SHAPE_GUN1);
		strs.Add(EnemyBoss2.SHAPE_BASIC_LONG);
		strs.Add(EnemyBoss2.SHAPE_CUBE);
		strs.Add(EnemyBoss2.SHAPE_GUN1);
		strs.Add(EnemyBoss2.SHAPE_FIRST_COUNTER_BULLETS);
		strs.Add(EnemyBoss2.SHAPE_FIRST_COUNTER_BULLETS);
		strs.Add(EnemyBoss2.SHAPE_BASIC_LONG);
		EnemyBoss2ExtRandom.randomShapes = new Chance<string>(strs, true);
	}

	public void Construct()
	{
		this.Construct(null);
		this.changeLevelSpawningSpeedBasedOnShape = false;
		this.regenPartsSpeed = 2f;
	}

	protected override Boss2Shape defineShape(string shape, float health, float spawnSpeed, int enemySetIndex, float followSpeed, float maxSpeed, float rotateSpeed, float regenSpeed = 1, float propelerDamageMulti = 1)
	{
		// maxSpeed and rotateSpeed are replaced by 50 and 0. setShapes builds its Boss2Shape
		// directly, so its 70 and 30 are not altered by this override.
		return new Boss2Shape(shape, health, spawnSpeed, enemySetIndex, followSpeed, 50f, 0f, regenSpeed, propelerDamageMulti);
	}

	protected override void setShapes()
	{
		string rndElement = EnemyBoss2ExtRandom.randomShapes.getRndElement(true, false);
		this.shapes.Add(new Boss2Shape(rndElement, 12f, 1f, 2, 80f, 70f, 30f, 1f, 1f));
	}

	public override void reset()
	{
		base.reset();
	}

	public override void update()
	{
		base.update();
		if (this.heart != null)
		{
			// The flag is set after base.update on each frame, so a heart assigned during that
			// update is flagged as well.
			this.heart.regenerates = true;
		}
	}
}
