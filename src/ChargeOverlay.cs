/*
 * Sprite that shows one frame of a sprite array at a time. Each frame gets its own single-frame
 * animation named by its index, so callers switch frames by playing that name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Rewired;
using DG.Tweening;
public class ChargeOverlay : FlxSprite
{
        public int animationLength = 1;

        public void Construct(UnityEngine.Sprite[] graphic, float originX)
        {
            Construct(0, 0, null, false);
            loadGraphic(graphic, false, false, 0, 0);
            int frame = 0;
            while (frame < graphic.Length)
            {
                animation.add(Convert.ToString(frame), new List<int> { frame }, 0, true);
                frame++;
            }
            // animationLength holds the last valid index, not the count, e.g. 4 for a five-sprite
            // array.
            animationLength = graphic.Length - 1;
            animation.play("0", false, 0);
            this.originX = originX;
        }
}
