/*
 * A left-aligned 16-point label for one event row, with no underlay. It starts at the camera's
 * horizontal offset and is six screen heights wide.
 */
using System.Xml.XPath;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using Rewired;
using UnityEngine;
using Flixel;


public class TimelineEventText : GameText
{
	public void Construct(string eventName)
	{
		base.Construct(FlxG.camera.realCamera.upscaledX, 0f, FlxG.height * 6f, string.Empty, 16, "left", 0u, Data.FontBombard, (BlendModes.BlendMode)0);
		this.text = eventName;
		this.disableUnderlay();

		return;
	}
}
