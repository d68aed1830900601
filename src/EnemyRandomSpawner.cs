using System;
using System.Collections.Generic;

/// <summary>
/// Spawner base like EnemyBaseSpawner that sends out a random kind of foot soldier each time.
/// </summary>
public class EnemyRandomSpawner : EnemyBaseSpawner
{
	protected static List<Type> soldierTypes = new List<Type>
	{
		typeof(Soldier), typeof(SoldierKamikazeBasic), typeof(SoldierDoesntShoot), typeof(SoldierArmored), typeof(PoisonSoldier)
	};

	protected override void spawnEnemy()
	{
		Enemy soldier = level.spawnEnemy(PH.choose(soldierTypes), true);
		soldier._x = _x;
		soldier._y = _y;
	}
}
