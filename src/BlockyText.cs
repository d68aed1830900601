/*
 * Game text that does the standard GameText setup with the given arguments unchanged, then adds
 * one filter that draws an outline.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Flixel;

public class BlockyText : GameText
{
	public override void Construct(float x = 0, float y = 0, float width = 1, string text = "", int size = 24, string alignment = "left", uint color = 0xE19602u, string font = "", BlendModes.BlendMode blend = BlendModes.BlendMode.None)
	{
		base.Construct(x, y, width, text, size, alignment, color, font, blend);
		
		// outline
		addFilter(4, 90f, 0u, 1, 0, 0, 1f);
	}
}
