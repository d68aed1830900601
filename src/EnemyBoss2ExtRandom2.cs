/*
 * Extension boss that takes one shape from its static pool on each reset, because the parent reset
 * calls this setShapes. It forces its heart to regenerate after each update and keeps its
 * instances in a static typed group built by CreateGroup.
 */
using System.Collections.Generic;

public class EnemyBoss2ExtRandom2 : EnemyBoss2Ext
{
	protected static Chance<string> randomShapes;

	public static FlxTypedGroupEnemyBoss2ExtRandom2 group;

	public EnemyBoss2ExtRandom2()
	{
	}

	static EnemyBoss2ExtRandom2()
	{
		List<string> strs = new List<string>();
		strs.Add(EnemyBoss2.SHAPE_SMALL_ALLSHIELD);
		strs.Add(EnemyBoss2.SHAPE_BASIC_LONG);
		strs.Add(EnemyBoss2.SHAPE_CUBE);
		strs.Add(EnemyBoss2.SHAPE_BASIC_LONG);
		EnemyBoss2ExtRandom2.randomShapes = new Chance<string>(strs, true);
	}

	public void Construct()
	{
		this.Construct(null);
		this.changeLevelSpawningSpeedBasedOnShape = false;
		// These are assigned after the base Construct(null), so they win over anything that call
		// sets.
		this.regenPartsSpeed = 2f;
	}

	public static void CreateGroup()
	{
		// group is null until CreateGroup runs, and calling it again replaces the group.
		EnemyBoss2ExtRandom2.group = FlxNew.Create<FlxTypedGroupEnemyBoss2ExtRandom2>(false);
		EnemyBoss2ExtRandom2.group.Construct(0);
	}

	protected override Boss2Shape defineShape(string shape, float health, float spawnSpeed, int enemySetIndex, float followSpeed, float maxSpeed, float rotateSpeed, float regenSpeed = 1, float propelerDamageMulti = 1)
	{
		// Whatever maxSpeed and rotateSpeed the caller passes, the shape gets 50 and 0.
		return new Boss2Shape(shape, health, spawnSpeed, enemySetIndex, followSpeed, 50f, 0f, regenSpeed, propelerDamageMulti);
	}

	protected override void setShapes()
	{
		string rndElement = EnemyBoss2ExtRandom2.randomShapes.getRndElement(true, false);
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
			this.heart.regenerates = true;
		}
	}
}
