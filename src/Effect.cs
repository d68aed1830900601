/*
 * Gives effect sprites a global switch that kills every effect on its next update, and a trail
 * helper that redraws the sprite at its recent positions. drawBlurTrail is meant to be called from
 * a draw override: it records a position on a fixed time step and then repeatedly calls base.draw
 * with temporarily changed fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class Effect : FlxSprite {
    public static bool AUTO_KILL = false;

    public new void Construct() {
        Construct(0, 0, null, false);
    }

    public float life;

    public override void update() {
        if (AUTO_KILL) {
            kill();
        }
        base.update();
    }

    protected float takeNewPositionTimer;

	protected List<List<float>> oldPositions;

	/// <summary>
	/// The number of ghosts is set by however many entries oldPositions holds, and entries whose
	/// length is not 3 are skipped. Ghost i gets alpha startAlpha minus (i+1) times reduceAlpha, so
	/// the defaults give 0.5, 0.4, and so on, and the sixth ghost stops the loop. Scale shrinks by
	/// compounding, so a reduceScaleX of 0.1 gives 0.9, then 0.81. Every field the loop changes is
	/// restored at the end.
	/// </summary>
	protected void drawBlurTrail(int precision=1, float startAlpha=0.6f, float reduceScaleX=0.0f, float reduceScaleY=0.0f, float reduceAlpha=0.1f, BlendModes.BlendMode blur=BlendModes.BlendMode.Normal) {
		takeNewPositionTimer -= timeElapsed;
		if (takeNewPositionTimer < 0) {
			// Adding to the timer rather than setting it keeps the sampling rate steady when a
			// frame overshoots; precision 2 samples every 0.032 s.
			takeNewPositionTimer += 0.016f * precision;
            oldPositions.pop();
            oldPositions.unshift(new List<float>() {_x, _y, angle });
		}

        float oldScaleX = scaleX;
        float oldScaleY = scaleY;
        float oldAlpha = alpha;
        float oldAngle = angle;
        float oldX = x;
        float oldY = y;

        for (int i = 0; i < oldPositions.Count; i++) {
            List<float> p = oldPositions[i];
            if (p.Count == 3) {
                _x = p[0];
                _y = p[1];
                angle = p[2];
                alpha = startAlpha - (i + 1) * reduceAlpha;
                scaleX = scaleX - (reduceScaleX) * scaleX;
                scaleY = scaleY - (reduceScaleY) * scaleY;
                if (scaleX < 0) {
                    scaleX = 0;
                }
                if (scaleY < 0) {
                    scaleY = 0;
                }

                if (equal(scaleX, 0, 0.0001f) || equal(scaleY, 0, 0.0001f) || equal(alpha, 0, 0.0001f)) {
                    break;
                }

                blend = blur;
                base.draw();
            }
        }

        blend = BlendModes.BlendMode.Normal;
        scaleX = oldScaleX;
        scaleY = oldScaleY;
        alpha = oldAlpha;
        angle = oldAngle;
        x = oldX;
        y = oldY;
	}

}
