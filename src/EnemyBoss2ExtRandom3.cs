/*
 * Extension boss that picks one shape per reset from a four-entry static pool of shield, gun and
 * skull shapes. The parent reset reaches this setShapes through virtual dispatch. After every
 * update the heart, if present, is set to regenerate, and a static typed group created by
 * CreateGroup holds the instances.
 */
using System.Collections.Generic;

public class EnemyBoss2ExtRandom3 : EnemyBoss2Ext
{
	protected static Chance<string> randomShapes;

	public static FlxTypedGroupEnemyBoss2ExtRandom3 group;

	public EnemyBoss2ExtRandom3()
	{
	}

	static EnemyBoss2ExtRandom3()
	{
		List<string> strs = new List<string>();
		strs.Add(EnemyBoss2.SHAPE_SMALL_ALLSHIELD);
		strs.Add(EnemyBoss2.SHAPE_FIRST_GUNS2);
		strs.Add(EnemyBoss2.SHAPE_BASIC_LONG_SHIELDS);
		strs.Add(EnemyBoss2.SHAPE_SKULL);
		EnemyBoss2ExtRandom3.randomShapes = new Chance<string>(strs, true);
	}

	public void Construct()
	{
		this.Construct(null);
		this.changeLevelSpawningSpeedBasedOnShape = false;
		this.regenPartsSpeed = 2f;
	}

	protected override Boss2Shape defineShape(string shape, float health, float spawnSpeed, int enemySetIndex, float followSpeed, float maxSpeed, float rotateSpeed, float regenSpeed = 1, float propelerDamageMulti = 1)
	{
		// Only maxSpeed (50) and rotateSpeed (0) are overridden; the other arguments pass through.
		return new Boss2Shape(shape, health, spawnSpeed, enemySetIndex, followSpeed, 50f, 0f, regenSpeed, propelerDamageMulti);
	}

	public static void CreateGroup()
	{
		EnemyBoss2ExtRandom3.group = FlxNew.Create<FlxTypedGroupEnemyBoss2ExtRandom3>(false);
		EnemyBoss2ExtRandom3.group.Construct(0);
	}

	protected override void setShapes()
	{
		// In defineShape's parameter order this is health 12, spawnSpeed 1, enemySetIndex 2,
		// followSpeed 80, maxSpeed 70 and rotateSpeed 30.
		string rndElement = EnemyBoss2ExtRandom3.randomShapes.getRndElement(true, false);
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
