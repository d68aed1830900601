/*
 * A spawn marker sprite plus a per-frame pool of markers. CreateGroup must run before recycle.
 * recycle hands out markers in order and draws a new one from the group only when every cached
 * marker is in use this frame. resetPoolIndex makes them all reusable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;
using System.IO;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using Rewired;
using UnityEngine;


public class SpawnMarker : FlxSprite
{
	public void Construct()
	{
		Construct(0f, 0f, null, false);
		loadGraphic(Data.instance.SpriteSpawnPoint, false, false, 0, 0);
		shakesOpposite = false;


		return;
	}

	public static void CreateGroup()
	{
		SpawnMarker.group = FlxNew.Create<FlxTypedGroupSpawnMarker>(false);
		SpawnMarker.group.Construct(0);
		SpawnMarker._weakPoints = new List<SpawnMarker>();
		return;
	}

	public override void reset()
	{
		base.reset();
		groupIndex = 1;
		zoneWidthAdd = (zoneHeightAdd = 0f);
		return;
	}

	public static SpawnMarker recycle()
	{
		// Example: with three cached markers and _pointI at 3, a fourth marker is taken from the
		// group. After resetPoolIndex the same four are handed out again. Reused markers are
		// returned without calling reset.
		if (SpawnMarker._pointI >= SpawnMarker._weakPoints.Count)
		{
			SpawnMarker spawnMarker = group.recycleFromThis(0);
			if (!spawnMarker._constructed)
			{
				spawnMarker.Construct();
			}
			_weakPoints.push(spawnMarker);
		}
		SpawnMarker._pointI++;
		return _weakPoints[SpawnMarker._pointI - 1];
	}

	public static void resetPoolIndex()
	{
		SpawnMarker._pointI = 0;
		return;
	}

	private static int _pointI;

	private static List<SpawnMarker> _weakPoints;

	public static FlxTypedGroupSpawnMarker group = null;

	public float zoneWidthAdd;

	public float zoneHeightAdd;

	public int groupIndex = -1;
}
