/*
 * Select-text sprite rotated 90 degrees, scaled fivefold, starting fully transparent.
 */
using UnityEngine;
using DG.Tweening;

public class MissionPlayIcon : FlxSprite
{
	private Sequence tween;

	public void Construct()
	{
		Construct(0,0);
		loadGraphic(Data.instance.SpriteTextSelect);
		angle  = 90;
		
		scaleX = scaleY = 5;
		alpha = 0;
	}
}
