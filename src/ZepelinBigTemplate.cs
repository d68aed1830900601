/*
 * Holds a static group that CreateGroup builds. The lookup handles only the
 * BigLaserSubmarineArmored type: it recycles an instance from that class's own group, constructs
 * it on first use and resets it. Any other type returns null.
 */
using UnityEngine;

public class _EnemyCreationFullTemplate {

	public static FlxTypedGroupBigLaserSubmarineArmored group;

	public void Construct() {
	}

	public static void CreateGroup() {
		_EnemyCreationFullTemplate.group = FlxNew.Create<FlxTypedGroupBigLaserSubmarineArmored>(false);
		_EnemyCreationFullTemplate.group.Construct();
	}

	public BigLaserSubmarineArmored lol(System.Type enemyType = null) {
		if(enemyType == typeof(BigLaserSubmarineArmored)) {
			BigLaserSubmarineArmored enemy = BigLaserSubmarineArmored.group.recycleFromThis(0);
			if(!enemy._constructed) enemy.Construct();
			enemy.reset();

			return enemy;
		}
		return null;
	}
}

public class FlxTypedGroupEnemyTemplate : FlxTypedGroup<BigLaserSubmarine> {
}
