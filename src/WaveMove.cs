/*
 * Adds a cosine wobble to y after each base update.
 */
using UnityEngine;

public class WaveMove : FlxMover
{
	private float time;

    public WaveMove()
    {
    }
		
	public override void update ()
	{
		base.update ();

		time += 20 * Time.deltaTime;
		y += 3 * Mathf.Cos(time);
	}
}
