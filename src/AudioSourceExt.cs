/*
 * Lowercase AudioSource helpers; finished compares the playback time with the fraction am of the
 * clip length.
 */
using UnityEngine;

public static class AudioSourceExt
{
	public static void stop(this AudioSource go)
	{
		go.Stop();
	}

	public static bool finished(this AudioSource go, float am = 1f)
	{
		return go.time >= go.clip.length * am;
	}
}
