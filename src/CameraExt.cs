/*
 * Camera extension methods. width and height convert the camera's pixel size to world units
 * through Camera.main, the scroll getters report zero, and the shake constants name the axis
 * choices.
 */
using System;
using UnityEngine;

public static class CameraExt
{
	/// <summary>
	/// Codes for the Direction parameter of shake; the default of 0 matches SHAKE_BOTH_AXES.
	/// </summary>
	public static int SHAKE_BOTH_AXES = 0;

	public static int SHAKE_HORIZONTAL_ONLY = 1;

	public static int SHAKE_VERTICAL_ONLY = 2;

	public static float width(this Camera go)
	{
		return Camera.main.ScreenToWorldPoint(new Vector3(go.pixelWidth, go.pixelHeight, 0f)).x;
	}

	public static float height(this Camera go)
	{
		return Camera.main.ScreenToWorldPoint(new Vector3(go.pixelWidth, go.pixelHeight, 0f)).y;
	}

	public static float scrollX(this Camera go)
	{
		return 0f;
	}

	public static float scrollY(this Camera go)
	{
		return 0f;
	}

	public static void setBounds(this Camera go, float x, float y, float w, float h)
	{
	}

	public static void shake(this Camera go, float Intensity = 0.05f, float Duration = 0.5f, Action OnComplete = null, bool Force = true, int Direction = 0)
	{
	}
}
