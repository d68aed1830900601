/*
 * Two-frame sprite that shows frame 0 while empty and frame 1 after unlock. Passing wasUnlocked
 * starts it done.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelButtonTrophy : FlxSprite
{
	public void Construct(Sprite[] gfx, bool wasUnlocked, bool isUnlocked)
	{
		Construct(0, 0);
		loadGraphic(gfx, true);
		animation.add("empty", new List<int> { 0 }, 30, true);
		animation.add("done", new List<int> { 1 }, 30, true);
		animation.play("empty");

		if (wasUnlocked) unlock();
	}

	public void unlock()
	{
		animation.play("done");
	}
}
