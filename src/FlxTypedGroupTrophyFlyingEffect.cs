/*
 * Typed group that pools TrophyFlyingEffect sprites for recycling.
 */
using UnityEngine;

public class FlxTypedGroupTrophyFlyingEffect : FlxTypedGroup<TrophyFlyingEffect> {
	public FlxTypedGroupTrophyFlyingEffect() {
		
	}
}
