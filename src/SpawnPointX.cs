/*
 * A plain record of one spawn point for a single frame: position, direction in z, group index,
 * zone size, bullet-zone flag, water zone and alpha. set and setTo behave the same way and return
 * this for chaining.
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


public class SpawnPointX
{
	public SpawnPointX(float px = 0, float py = 0, float pz = 0, int pindex = 0)
	{
		this.x = px;
		this.y = py;
		this.z = pz;
		this.index = pindex;
		return;
	}

	public SpawnPointX set(float xa = 0, float ya = 0, float z = 0, int index = 0)
	{
		this.x = xa;
		this.y = ya;
		this.z = z;
		this.index = index;
		return this;
	}

	public SpawnPointX setTo(float xa = 0, float ya = 0, float z = 0, int index = 0)
	{
		this.x = xa;
		this.y = ya;
		this.z = z;
		this.index = index;
		return this;
	}

	public SpawnPointX clone()
	{
		// Copies only x, y, z and index; the zone fields and alpha keep their defaults.
		return new SpawnPointX(x, y, z, index);
	}

	public virtual float distanceTo(float x, float y)
	{
		return PH.distance(x, y, this.x, this.y);
	}

	/// <summary>
	/// Each call overwrites all nine fields of the next pooled instance, so no data from an earlier
	/// frame carries over. The returned object stays owned by the pool and is overwritten after
	/// resetPoolIndex, so callers must not keep it across frames.
	/// </summary>
	public static SpawnPointX recycle(float x = 0, float y = 0, float z = 0, int index = 0, float zoneWidth = 0, float zoneHeight = 0, bool isBulletZone = false, WaterZone waterZone = null, float alpha = 1f)
	{
		if (_pointI >= _weakPoints.Count)
		{
			_weakPoints.push(new SpawnPointX(0f, 0f, 0f, 0));
		}
		_weakPoints[_pointI].x = x;
		_weakPoints[_pointI].y = y;
		_weakPoints[_pointI].z = z;
		_weakPoints[_pointI].index = index;
		_weakPoints[_pointI].zoneWidth = zoneWidth;
		_weakPoints[_pointI].zoneHeight = zoneHeight;
		_weakPoints[_pointI].isBulletZone = isBulletZone;
		_weakPoints[_pointI].waterZone = waterZone;
		_weakPoints[_pointI].alpha = alpha;
		_pointI++;
		return _weakPoints[_pointI - 1];
	}

	public static void resetPoolIndex()
	{
		_pointI = 0;
		return;
	}

	private static int _pointI = 0;

	private static List<SpawnPointX> _weakPoints = new List<SpawnPointX>();

	public float x;

	public float y;

	public float z;

	public int index;

	public float zoneWidth;

	public float zoneHeight;

	public bool isBulletZone;

	public WaterZone waterZone;

	public float alpha = 1f;
}
