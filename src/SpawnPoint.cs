/*
 * A pooled 40 by 40 spawn point whose _x and _y refer to its centre. draw does not render it; it
 * passes the point's data to the game's spawn marker manager, which collects points for the
 * current frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using Rewired;
using UnityEngine;


public class SpawnPoint : Point
{
	public SpawnPoint() : base(0f, 0f, 0f, 0)
	{
	}

	public void Construct()
	{

		return;
	}

	public virtual float _x
	{
		get
		{
			// x and y hold the top-left corner. With width 40, setting _x to 100 stores x = 80.
			return x + width * 0.5f;
		}
		set
		{
			x = value - width * 0.5f;
		}
	}

	public virtual float _y
	{
		get
		{
			return y + height * 0.5f;
		}
		set
		{
			y = value - height * 0.5f;
		}
	}

	public override float distanceTo(float x, float y)
	{
		return PH.distance(x, y, _x, _y);
	}

	public void reset()
	{
		zoneWidthAdd = zoneHeightAdd = 0f;
		waterZone = null;
		isBulletZone = false;
		alpha = 1f;

		return;
	}

	public void draw()
	{
		FlxG.state.game.spawnMarkerManager.addSpawningPoint(_x, _y, direction, groupIndex, zoneWidthAdd, zoneHeightAdd, isBulletZone, waterZone, alpha);

		return;
	}

	public static Point recycle(float x = 0, float y = 0)
	{
		// Reuses pooled points, resetting their zone data and alpha. It sets the top-left x and y
		// as given, not the centre. Points are reused after resetPoolIndex.
		if (_pointI >= _weakPoints.Count)
		{
			_weakPoints.push(new SpawnPoint());
		}
		_weakPoints[_pointI].reset();
		_weakPoints[_pointI].x = x;
		_weakPoints[_pointI].y = y;
		_pointI++;
		return _weakPoints[_pointI - 1];
	}

	public static void resetPoolIndex()
	{
		_pointI = 0;
		return;
	}

	private static int _pointI = 0;

	private static List<SpawnPoint> _weakPoints = new List<SpawnPoint>();

	public float direction;

	public float zoneWidthAdd;

	public float zoneHeightAdd;

	public bool isBulletZone;

	public WaterZone waterZone;

	public float alpha = 1f;

	public float width = 40f;

	public float height = 40f;

	public int groupIndex = -1;
}
