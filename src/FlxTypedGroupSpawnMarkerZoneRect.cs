/*
 * Gives the pool of spawn-zone rectangles a concrete, non-generic group type.
 */
using System.Xml.XPath;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using Rewired;
using UnityEngine;


public class FlxTypedGroupSpawnMarkerZoneRect : FlxTypedGroup<SpawnMarkerZoneRect>
{
}
