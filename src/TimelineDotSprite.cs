/*
 * A black dot scaled eightfold with its origin at the top-left, so it grows right and down from
 * its x, y position.
 */
using System.Xml.XPath;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using Rewired;
using UnityEngine;


public class TimelineDotSprite : FlxSprite
{
	public void Construct()
	{
		Construct(0f, 0f, null, false);
		loadGraphic(Data.instance.SpriteDotBlack, false, false, 0, 0);
		float scale = 8f;
		scaleY = scale;
		scaleX = scale;
		scale = 0f;
		originY = scale;
		originX = scale;

		return;
	}
}
