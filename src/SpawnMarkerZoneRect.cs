/*
 * A half-transparent red rectangle drawn by stretching a dot sprite. It is pooled per frame in the
 * same way as SpawnMarker: CreateGroup first, recycle during a frame, then resetPoolIndex.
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


public class SpawnMarkerZoneRect : FlxSprite
{
	public void Construct()
	{
		Construct(0f, 0f, null, false);
		loadGraphic(Data.instance.SpriteDotFF0000, false, false, 0, 0);
		// Putting the origin at the top-left makes scaling stretch right and down from x, y
		// instead of around the centre.
		originX = (originY = 0f);
		alpha = 0.5f;
		shakesOpposite = false;
		
		return;
	}

	/// <summary>
	/// Width and height are stored as scale, so the drawn size is the dot graphic's size multiplied
	/// by these values.
	/// </summary>
	public void createRect(float x, float y, float width, float height)
	{
		this.x = x;
		this.y = y;
		scaleX = width;
		scaleY = height;
		return;
	}

	public static void CreateGroup()
	{
		SpawnMarkerZoneRect.group = FlxNew.Create<FlxTypedGroupSpawnMarkerZoneRect>(false);
		SpawnMarkerZoneRect.group.Construct(0);
		SpawnMarkerZoneRect._weakPoints = new List<SpawnMarkerZoneRect>();
		return;
	}

	public static SpawnMarkerZoneRect recycle()
	{
		// The pool grows from the group only when every cached rectangle has already been handed
		// out this frame.
		if (SpawnMarkerZoneRect._pointI >= SpawnMarkerZoneRect._weakPoints.Count)
		{
			SpawnMarkerZoneRect spawnMarkerZoneRect = group.recycleFromThis(0);
			if (!spawnMarkerZoneRect._constructed)
			{
				spawnMarkerZoneRect.Construct();
			}
			_weakPoints.push(spawnMarkerZoneRect);
		}
		SpawnMarkerZoneRect._pointI++;
		return _weakPoints[SpawnMarkerZoneRect._pointI - 1];
	}

	public static void resetPoolIndex()
	{
		SpawnMarkerZoneRect._pointI = 0;
		return;
	}

	private static int _pointI;

	private static List<SpawnMarkerZoneRect> _weakPoints;

	public static FlxTypedGroupSpawnMarkerZoneRect group = null;
}
