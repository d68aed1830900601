/*
 * Rectangular water area. Each Construct takes the next number from a static counter as zoneIndex
 * and adds it to two shared random-choice pools, so zones are numbered 0, 1, 2 in the order they
 * are constructed. resetStatics empties both pools and restarts the counter. It must run before a
 * new set of zones is built, or the numbers keep rising.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaterZone : FlxMover {
	public static ChanceStruct<int>		zonesIndexes = new ChanceStruct<int>(new List<int>(), true);
	public static ChanceStruct<int>		zonesSwimmerSoldiersIndexes = new ChanceStruct<int>(new List<int>(), true);

	public static int					waterZonesCounter = 0;
	public float						enemiesAngle;
	// ใช้ใน EnemyAmphibious ดูว่า ตัวของตัวเองอยู่ตรงตำแหน่งไหนของ zones  -ส่วนใน EnemySwimmerSoldier เขาจะใช้ zonesSwimmerSoldiersIndexes
	public int							zoneIndex;
	// important for point enemy in the right direction
	public Enemy						enemy;

	public void Construct() {
		Construct(0, 0);
		zoneIndex = waterZonesCounter;
		zonesIndexes.addChance(zoneIndex);
		zonesSwimmerSoldiersIndexes.addChance(zoneIndex);
		waterZonesCounter++;
		shakesOpposite = true;
	}

	public static void resetStatics() {
		zonesIndexes = new ChanceStruct<int>(new List<int>(), true);
		zonesSwimmerSoldiersIndexes = new ChanceStruct<int>(new List<int>(), true);
		waterZonesCounter = 0;
	}

	public void setGraphicsAndSize(int width, int height) {
		makeRect(width, height);
	}
}
