/*
 * Spawns a set of enemies together at one point chosen just outside the player's view. reset makes
 * a new enemiesInFormation group and picks the side and position. spawnEnemy and setLeader then
 * recycle enemies of a given Type at that point. Members report through enemyDestroyedSignal, and
 * once none are alive the formation kills itself and the leftover members, and frees the leader.
 */
using System;
using System.Reflection;

using UnityEngine;

public class EnemyFormation : FlxMover
{
	protected Enemy leader;
	protected Type enemyType;

	protected FlxGroup enemiesInFormation;
	
	protected int side;
	protected float spawnDist = 1;


	public void Construct()
	{
		Construct(0, 0);
		width = 1;
		height = 1;
	}

	public void enemyDestroyedSignal(Enemy enemy)
	{
		for (int i = 0; i < enemiesInFormation.members.Count; i ++)
		{
			if (enemy == enemiesInFormation.members[i])
			{
				enemiesInFormation.members[i] = null;
			}
		}

		if (enemiesInFormation.countLiving() == 0)
		{
			kill();
		}

	}

	protected void setLeader(Type enemyType)
	{
		leader = null;

		// recycle is generic, so reflection builds recycle for the runtime Type and calls it on
		// enemies. The leader is kept immortal and invisible and is not added to
		// enemiesInFormation.
		var miConstructed = typeof(FlxTypedGroup<Enemy>).GetMethod("recycle").MakeGenericMethod(enemyType);
		leader = miConstructed.Invoke(enemies, null) as Enemy;

		
		leader._x = _x;
		leader._y = _y;
		leader.side = side;
		leader.reset();
		leader.enemyFormation = null;
		leader.immortal = true;
		leader.visible = false;
	}

	protected Enemy spawnEnemy(Type enemyType)
	{
		var miConstructed = typeof(FlxTypedGroup<Enemy>).GetMethod("recycle").MakeGenericMethod(enemyType);
		Enemy enemy = miConstructed.Invoke(enemies, null) as Enemy;


		enemy._x = _x;
		enemy._y = _y;
		enemy.side = side;
		enemy.reset();
		enemy.enemyFormation = null;
		enemy.enemyFormation = this;		
		enemiesInFormation.add(enemy);

		return enemy;
	}

	public override void reset()
	{
		base.reset();

		enemiesInFormation = FlxNew.Create<FlxGroup>(false);
		enemiesInFormation.Construct(0);

		setSpawnPosition();
	}

	public override void kill()
	{
		base.kill();

		for (int i = 0; i < enemiesInFormation.members.Count; i ++)
		{
			Enemy e = enemiesInFormation.members[i] as Enemy;
			if (e != null && e.exists)
			{
				e.kill();
				enemiesInFormation.members[i] = null;
			}
		}
		
		// leader is used here without a null check, so setLeader must have run before kill.
		leader.immortal = false;
		leader.visible = true;
		leader.exists = false;
	}

	protected void setSpawnPosition()
	{
		// With spawnDist 1 these bounds are one screen from the player: player x 500 and
		// gameSize.x 320 give xx1 180 and xx2 820. Because rand is 0, the coordinate is exactly
		// that bound, and if it is still on screen it is moved just past the camera edge.
		int xx1 = (int)(player._x - spawnDist * gameSize.x);
		int xx2 = (int)(player._x  + spawnDist * gameSize.x);
		int yy1 = (int)(player._y  - spawnDist * gameSize.y);
		int yy2 = (int)(player._y  + spawnDist * gameSize.y);
		int rand = 0;

		side = Enemy.spawnSides.getRndElement(true, false);
		if (side == 0)
		{ // random spawn point on left
			_x = xx1 + rand * UMath.random();
			_y = roomSize.y * UMath.random();
			if (onScreen())
				_x = FlxG.camera.scrollX - width;
		}
		else if (side == 1)
		{ // random spawn point on right
			_x = xx2 - rand * UMath.random();
			_y = roomSize.y * UMath.random();
			if (onScreen())
				_x = FlxG.camera.scrollX + gameSize.x + width;
		}
		else if (side == 2)
		{ // random spawn point on top
			_x = roomSize.x * UMath.random();
			_y = yy1 + rand * UMath.random();
			if (onScreen())
				_y = FlxG.camera.scrollY - width;
		}
		else if (side == 3)
		{ // random spawn point on bottom
			_x = roomSize.x * UMath.random();
			_y = yy2 - rand * UMath.random();
			if (onScreen())
				_y = FlxG.camera.scrollY + gameSize.y + width;
		}
	}

	public Point setPositionRelativeToParent(Point position, float dir, Point posOffset, FlxSprite parent, Point pos = null)
	{
		// The passed position is changed in place. The offset becomes a distance and an angle in
		// degrees, rotated by dir, so offset (10, 0) with dir 90 ends about 10 units along y.
		position.x -= parent.width/2 - parent.originX ;
		position.y -= parent.height/2 - parent.originY ;
		
		float dist = UMath.sqrt(UMath.pow(posOffset.x, 2) + UMath.pow(posOffset.y, 2));
		float dif = (360*UMath.atan2(posOffset.y, posOffset.x)/(2*UMath.PI));
		
		if (pos == null)
			pos = Point.recycle(0,0);
		
		pos.x = position.x + dist*UMath.cos(2*UMath.PI*(dir + dif)/360);
		pos.y = position.y + dist*UMath.sin(2*UMath.PI*(dir + dif)/360);
		
		return pos;
	}

}
