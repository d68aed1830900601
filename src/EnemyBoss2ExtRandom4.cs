/*
 * Extension boss whose reset draws one of five SHAPE_POISON entries from a static pool and parses
 * it. The heart, when present, is set to regenerate after each update. Instances live in a static
 * typed group that CreateGroup must build before use.
 */
using System.Collections.Generic;

public class EnemyBoss2ExtRandom4 : EnemyBoss2Ext
{
	protected static Chance<string> randomShapes;

	public static FlxTypedGroupEnemyBoss2ExtRandom4 group;

	public EnemyBoss2ExtRandom4()
	{
	}

	static EnemyBoss2ExtRandom4()
	{
		List<string> strs = new List<string>();
		strs.Add(EnemyBoss2.SHAPE_POISON2);
		strs.Add(EnemyBoss2.SHAPE_POISON1);
		strs.Add(EnemyBoss2.SHAPE_POISON3);
		strs.Add(EnemyBoss2.SHAPE_POISON4);
		strs.Add(EnemyBoss2.SHAPE_POISON5);
		EnemyBoss2ExtRandom4.randomShapes = new Chance<string>(strs, true);
	}

	public void Construct()
	{
		this.Construct(null);
		this.changeLevelSpawningSpeedBasedOnShape = false;
		this.regenPartsSpeed = 2f;
	}

	protected override Boss2Shape defineShape(string shape, float health, float spawnSpeed, int enemySetIndex, float followSpeed, float maxSpeed, float rotateSpeed, float regenSpeed = 1, float propelerDamageMulti = 1)
	{
		// The caller's maxSpeed and rotateSpeed are dropped in favour of 50 and 0.
		return new Boss2Shape(shape, health, spawnSpeed, enemySetIndex, followSpeed, 50f, 0f, regenSpeed, propelerDamageMulti);
	}

	public static void CreateGroup()
	{
		EnemyBoss2ExtRandom4.group = FlxNew.Create<FlxTypedGroupEnemyBoss2ExtRandom4>(false);
		// Replaces group on every call; before the first call it is null.
		EnemyBoss2ExtRandom4.group.Construct(0);
	}

	protected override void setShapes()
	{
		string rndElement = EnemyBoss2ExtRandom4.randomShapes.getRndElement(true, false);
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
			// The null check is needed because heart can be null here, and the flag is reapplied
			// after each base update.
			this.heart.regenerates = true;
		}
	}
}
