/*
 * Extension boss whose random pool holds a single entry, SHAPE_FIRST_GUNS, so the per-reset draw
 * has one candidate. Like the other pool variants, it regenerates its heart after each update and
 * keeps its instances in a static typed group made by CreateGroup.
 */
using System.Collections.Generic;

public class EnemyBoss2ExtRandom5 : EnemyBoss2Ext
{
	protected static Chance<string> randomShapes;

	public static FlxTypedGroupEnemyBoss2ExtRandom5 group;

	public EnemyBoss2ExtRandom5()
	{
	}

	static EnemyBoss2ExtRandom5()
	{
		List<string> strs = new List<string>();
		strs.Add(EnemyBoss2.SHAPE_FIRST_GUNS);
		EnemyBoss2ExtRandom5.randomShapes = new Chance<string>(strs, true);
	}

	public void Construct()
	{
		this.Construct(null);
		this.changeLevelSpawningSpeedBasedOnShape = false;
		this.regenPartsSpeed = 2f;
	}

	protected override Boss2Shape defineShape(string shape, float health, float spawnSpeed, int enemySetIndex, float followSpeed, float maxSpeed, float rotateSpeed, float regenSpeed = 1, float propelerDamageMulti = 1)
	{
		// maxSpeed becomes 50 and rotateSpeed 0 for any shape built through this method.
		return new Boss2Shape(shape, health, spawnSpeed, enemySetIndex, followSpeed, 50f, 0f, regenSpeed, propelerDamageMulti);
	}

	public static void CreateGroup()
	{
		EnemyBoss2ExtRandom5.group = FlxNew.Create<FlxTypedGroupEnemyBoss2ExtRandom5>(false);
		// group must be created here before other code reads it.
		EnemyBoss2ExtRandom5.group.Construct(0);
	}

	protected override void setShapes()
	{
		string rndElement = EnemyBoss2ExtRandom5.randomShapes.getRndElement(true, false);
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
