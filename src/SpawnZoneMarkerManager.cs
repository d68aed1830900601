/*
 * Collects spawn points each frame through addSpawningPoint and renders them in draw. A point with
 * a water zone becomes a narrowed red rectangle with a marker at its centre, a point inside the
 * arena draws a marker, and a point on an arena edge shows an edge banner. Construct must run
 * first; it creates the marker and rectangle pools and the four edge sprites. draw consumes the
 * frame's points, then clears them and rewinds the SpawnMarker, SpawnMarkerZoneRect and
 * SpawnPointX pools, so points must be added again every frame.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using System.IO;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using Rewired;
using UnityEngine;


public class SpawnZoneMarkerManager : FlxGroup
{
	public void Construct()
	{
		Construct(0);
		SpawnMarker.CreateGroup();
		SpawnMarkerZoneRect.CreateGroup();
		drawingRects = new List<FlxRect>();
		leftEdgeSprite = FlxNew.Create<FlxSprite>(false);
		leftEdgeSprite.Construct(0f, 0f, null, false);
		leftEdgeSprite.loadGraphic(Data.instance.SpriteSpawningZoneVertical, false, false, 0, 0);
		rightEdgeSprite = FlxNew.Create<FlxSprite>(false);
		rightEdgeSprite.Construct(0f, 0f, null, false);
		rightEdgeSprite.loadGraphic(Data.instance.SpriteSpawningZoneVertical, false, false, 0, 0);
		rightEdgeSprite.scaleX = -1f;
		topEdgeSprite = FlxNew.Create<FlxSprite>(false);
		topEdgeSprite.Construct(0f, 0f, null, false);
		topEdgeSprite.loadGraphic(Data.instance.SpriteSpawningZoneHorizontalTop, false, false, 0, 0);
		bottomEdgeSprite = FlxNew.Create<FlxSprite>(false);
		bottomEdgeSprite.Construct(0f, 0f, null, false);
		bottomEdgeSprite.loadGraphic(Data.instance.SpriteSpawningZoneHorizontalBottom, false, false, 0, 0);
		leftEdgeSprite.shakesOpposite = (rightEdgeSprite.shakesOpposite = (topEdgeSprite.shakesOpposite = (bottomEdgeSprite.shakesOpposite = false)));

		return;
	}

	public override void draw()
	{
		// edgeMargin is how close to the border a marker must be to count as touching an edge.
		// bottomEdgeOffset puts the bottom banner 23 pixels above FlxG.height.
		float edgeMargin = 1f;
		float bottomEdgeOffset = 15f+8f;
		// These flags are declared outside the loop, so an edge found for one point stays set
		// while later points are processed.
		bool showLeftEdge = false;
		bool showRightEdge = false;
		bool showTopEdge = false;
		bool showBottomEdge = false;
		bool insideArena = false;
		for (int i = 0; i < 1; i++)
		{
			foreach (SpawnPointX spawnPoint in spawningPoints)
			{
				// Each point gets its own pooled marker; the point's z carries the direction that
				// is later compared with 0, 90, 180 and 270.
				SpawnMarker spawnMarker = SpawnMarker.recycle();
				spawnMarker._x = spawnPoint.x;
				spawnMarker._y = spawnPoint.y;
				spawnMarker.zoneWidthAdd = spawnPoint.zoneWidth;
				spawnMarker.zoneHeightAdd = spawnPoint.zoneHeight;
				spawnMarker.direction = spawnPoint.z;
				spawnMarker.groupIndex = spawnPoint.index;
				spawnMarker.alpha = spawnPoint.alpha;
				if (spawnPoint.waterZone != null)
				{
					FlxRect rect;
					float zoneShrink=0.5f;
					// The rectangle keeps the zone's longer side, halves the shorter side and
					// shifts it by an eighth of that side. Example: a 200 by 40 zone gives a 200
					// by 20 rectangle starting 5 below the zone's top.
					if (spawnPoint.waterZone.width > spawnPoint.waterZone.height)
					{
						rect = FlxRect.recycle(spawnPoint.waterZone.x, spawnPoint.waterZone.y + spawnPoint.waterZone.height * zoneShrink * 0.25f, spawnPoint.waterZone.width, spawnPoint.waterZone.height * zoneShrink);
					}
					else
					{
						rect = FlxRect.recycle(spawnPoint.waterZone.x + spawnPoint.waterZone.width * zoneShrink * 0.25f, spawnPoint.waterZone.y, spawnPoint.waterZone.width * zoneShrink, spawnPoint.waterZone.height);
					}
					this.drawingRects.push(rect);
				}
				else
				{
					// A normal point turns on an edge whenever its marker touches the border.
					if (!spawnPoint.isBulletZone)
					{

						if (spawnMarker.x < edgeMargin)
						{
							showLeftEdge = true;
						}
						else if (spawnMarker.x + spawnMarker.width > FlxG.height - edgeMargin)
						{
							showRightEdge = true;
						}

						if (spawnMarker.y < edgeMargin)
						{
							showTopEdge = true;
						}
						else if (spawnMarker.y + spawnMarker.height > FlxG.height - edgeMargin)
						{
							showBottomEdge = true;
						}
					}
					else
					{
						// A bullet-zone point turns on an edge only when its direction matches
						// that edge within 0.001: 0 for left, 180 for right, 90 for top and 270
						// for bottom.
						if (spawnMarker.x < edgeMargin)
						{
							if (UMath.floatsEqual(spawnMarker.direction, 0f, 0.001f))
							{
								showLeftEdge = true;
							}
						}
						else if (spawnMarker.x + spawnMarker.width > FlxG.height - edgeMargin && UMath.floatsEqual(spawnMarker.direction, 180f, 0.001f))
						{
							showRightEdge = true;
						}
						if (spawnMarker.y < edgeMargin)
						{
							if (UMath.floatsEqual(spawnMarker.direction, 90f, 0.001f))
							{
								showTopEdge = true;
							}
						}
						else if (spawnMarker.y + spawnMarker.height > FlxG.height - edgeMargin && UMath.floatsEqual(spawnMarker.direction, 270f, 0.001f))
						{
							showBottomEdge = true;
						}
					}
					// A normal point that has not set any edge flag counts as inside the arena.
					if (!spawnPoint.isBulletZone && !showLeftEdge && !showRightEdge && !showTopEdge && !showBottomEdge)
					{
						insideArena = true;
					}
					// When a normal point touches two edges at a corner, only the edge whose angle
					// is closer to the point's direction is kept. On a tie the left or right edge
					// is dropped.
					if (!insideArena)
					{
						if (showLeftEdge && showTopEdge && !spawnPoint.isBulletZone)
						{
							float leftDifference = PH.getSmallerAngleDifference(spawnMarker.direction, 0f);
							float topDifference = PH.getSmallerAngleDifference(spawnMarker.direction, 90f);
							if (leftDifference < topDifference)
							{
								showTopEdge = false;
							}
							else
							{
								showLeftEdge = false;
							}
						}
						if (showLeftEdge && showBottomEdge && !spawnPoint.isBulletZone)
						{
							float leftDifference = PH.getSmallerAngleDifference(spawnMarker.direction, 0f);
							float bottomDifference = PH.getSmallerAngleDifference(spawnMarker.direction, 270f);
							if (leftDifference < bottomDifference)
							{
								showBottomEdge = false;
							}
							else
							{
								showLeftEdge = false;
							}
						}
						if (showRightEdge && showTopEdge && !spawnPoint.isBulletZone)
						{
							float rightDifference = PH.getSmallerAngleDifference(spawnMarker.direction, 180f);
							float topDifference = PH.getSmallerAngleDifference(spawnMarker.direction, 90f);
							if (rightDifference < topDifference)
							{
								showTopEdge = false;
							}
							else
							{
								showRightEdge = false;
							}
						}
						if (showRightEdge && showBottomEdge && !spawnPoint.isBulletZone)
						{
							float rightDifference = PH.getSmallerAngleDifference(spawnMarker.direction, 180f);
							float bottomDifference = PH.getSmallerAngleDifference(spawnMarker.direction, 270f);
							if (rightDifference < bottomDifference)
							{
								showBottomEdge = false;
							}
							else
							{
								showRightEdge = false;
							}
						}
					}
					// Inside-arena points clear all edge flags and draw their marker directly.
					// Edge points draw no marker, only the banner below.
					if (insideArena)
					{
						bool noEdge = (showBottomEdge = false);
						showTopEdge = noEdge;
						showLeftEdge = noEdge;
						showRightEdge = noEdge;
						spawnMarker.draw();
					}
				}
			}
		}
		// Water-zone rectangles are drawn after all points. Each gets a pooled marker at its
		// centre, worked out from scale times graphic size to match how createRect stretched it.
		foreach (FlxRect zoneRect in this.drawingRects)
		{
			SpawnMarkerZoneRect spawnMarkerZoneRect = SpawnMarkerZoneRect.recycle();
			spawnMarkerZoneRect.createRect(zoneRect.x, zoneRect.y, zoneRect.width, zoneRect.height);
			spawnMarkerZoneRect.draw();
			SpawnMarker zoneMarker = SpawnMarker.recycle();
			zoneMarker._x = spawnMarkerZoneRect.x + spawnMarkerZoneRect.scaleX * spawnMarkerZoneRect.width * 0.5f;
			zoneMarker._y = spawnMarkerZoneRect.y + spawnMarkerZoneRect.scaleY * spawnMarkerZoneRect.height * 0.5f;
			zoneMarker.draw();
		}
		// Each banner is drawn at most once per frame, after every point is processed, at a fixed
		// offset: the left banner at x = -15 and the top banner at y = -1.
		if (showLeftEdge)
		{
			leftEdgeSprite.x = -15f;
			leftEdgeSprite.draw();
		}
		if (showRightEdge)
		{
			// With scaleX at -1 this works out to FlxG.height + width + 15; the flip mirrors the
			// vertical graphic used on the left.
			rightEdgeSprite.x = FlxG.height - rightEdgeSprite.width * rightEdgeSprite.scaleX + 15f;
			rightEdgeSprite.draw();
		}
		if (showTopEdge)
		{
			topEdgeSprite.y = -1f;
			topEdgeSprite.draw();
		}
		if (showBottomEdge)
		{
			bottomEdgeSprite.y = FlxG.height - bottomEdgeOffset;
			bottomEdgeSprite.draw();
		}
		base.draw();

		// Discards everything collected this frame and rewinds the pools. Markers, rectangles and
		// points handed out this frame are reused next frame.
		spawningPoints.Clear();
		this.spawningGroupIndexes.Clear();
		this.drawingRects.Clear();
		SpawnMarker.resetPoolIndex();
		SpawnMarkerZoneRect.resetPoolIndex();
		SpawnPointX.resetPoolIndex();

		return;
	}

	/// <summary>
	/// The stored SpawnPointX belongs to the pool and stays valid only until the next draw clears
	/// the list and rewinds the pool.
	/// </summary>
	public void addSpawningPoint(float x, float y, float direction, int groupIndex, float zoneWidth, float zoneHeight, bool isBulletZone, WaterZone waterZone, float alpha = 1f)
	{
		SpawnPointX spawnPointX = SpawnPointX.recycle(x, y, direction, groupIndex, zoneWidth, zoneHeight, isBulletZone, waterZone, alpha);
		this.spawningPoints.Add(spawnPointX);
		return;
	}

	private static float NOT_INITED_VALUE = FlxG.center;

	private List<SpawnPointX> spawningPoints = new List<SpawnPointX>();

	private List<FlxRect> drawingRects;

	private List<int> spawningGroupIndexes = new List<int>();

	private FlxSprite leftEdgeSprite;

	private FlxSprite rightEdgeSprite;

	private FlxSprite topEdgeSprite;

	private FlxSprite bottomEdgeSprite;
}
