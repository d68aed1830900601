/*
 * Typed pool for armored swimmer soldiers; it adds nothing to the generic group.
 */
using UnityEngine;

public class FlxTypedGroupSoldierSwimmerArmored : FlxTypedGroup<SoldierSwimmerArmored>
{
}
