/*
 * Adds a ChangeColor extension to GameObject, taking a start color and an end color.
 */
using UnityEngine;

public static class GameObjectExtension
{
	public static void ChangeColor(this GameObject go, Color startColor, Color endColor)
	{
	}
}
