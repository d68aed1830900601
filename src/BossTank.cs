/*
 * Boss tank built on BasicTank. Movement, aiming and firing come from BasicTank.update, while
 * setup, draw group, kill and damage handling change. A typed group class gives the boss a shared
 * pool. onHit saves the hitting sprite so hurt can cut explosion damage to a tenth. hurt also pays
 * score for each whole point of damage.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class FlxTypedGroupBossTank : FlxTypedGroup<BossTank>
{
	public FlxTypedGroupBossTank()
	{
	}
}

public class BossTank : BasicTank
{
	public static FlxTypedGroupBossTank group;
	
	private static Point bulletPos = new Point(0, 0);
	private static Point bulletOff = new Point(0, 0);
	
	float totalDamageReceived;
	FlxSprite hitBy;

	public BossTank()
	{
	}

	public static void CreateGroup()
	{
		group = FlxNew.Create<FlxTypedGroupBossTank>();
		group.Construct(0);
	}

	protected override void iniSetup()
	{
		isBoss = true;
	
	
		this.loadGraphic(Data.instance.SpriteEnemyTankBoss1, true);
		this.animation.add("moving", new List<int>(new int[]{0, 1}), 10, true);
		this.animation.play("moving");
		
		this.loadShadowSprite(Data.instance.SpriteEnemyTankBoss1Shadow);

		// Unlike BasicTank, this builds a new overlay on every iniSetup call.
		damageOverlayCache = FlxNew.Create<FlxSprite>();
		damageOverlayCache.Construct(0, 0, Data.instance.SpriteEnemyTankBoss1Damaged);
		
		damageOverlay = damageOverlayCache;
		
		setStartHealth(120);
		propelerDamageMulti = 0.25f;
		killPoints = 5;
		deathName = "MAMOOTH TANK";
		partsScale = 1.2f;
		
		damage = SMALL_DAMAGE_30;
		
		weapon = FlxNew.Create<TankBossTurret>();
		(weapon as TankBossTurret).Construct(this);
		weapon.parent = this;
		
		spawnDist = 0.52f;
		
		healthBar.offY = -80;
	}

	public override void kill()
	{
		base.kill();
		Achievements.SendAchievement(Achievements.ACHIEVEMENT_ZHANG);
	}
	
	protected override void addToDrawingGroup()
	{
		// The boss goes in the ground-boss draw group instead of the ordinary ground group.
		game.enemiesDrawGroupGroundBossUnits.add(this);
	}
	
	public override void hurt(float amount)
	{
		if (hitBy != null && hitBy.tag == Tags.EXPLOSION)
		{
			// A 5-point explosion hit deals 0.5 here.
			amount *= 0.1f;
		}
		base.hurt(amount);
		
		totalDamageReceived += amount;
		// One unit is paid per call, and the rest carries over: a tally of 2.2 pays once and
		// leaves 1.2.
		if (totalDamageReceived > 1)
		{
			totalDamageReceived--;
			if (level.survivalLevel == 2)
			level.addScore(level.calculateScore(1), _x, _y + 50);
			else
			level.addScore(level.calculateScore(1), _x, _y + 50);
		}
	}
	
	public override void onHit(FlxSprite obj)
	{
		hitBy = obj;
		base.onHit(obj);
	}
	
	public override void update()
	{
		base.update();
	}
}
