/*
 * Times startup with one shared static Stopwatch, created on first start. Stop logs milliseconds,
 * which add up across start and stop pairs.
 */
using System.Diagnostics;
using UnityEngine;
using AssemblyCSharp;

public class UOpt
{
    public static Stopwatch stopwatch = null;

	public static Stopwatch startStopwatch()
    {
		if (stopwatch == null)
			stopwatch = new Stopwatch();

		stopwatch.Start();

		return stopwatch;
    }

	public static Stopwatch stopStopwatch()
    {
		stopwatch.Stop();
		UnityEngine.Debug.Log("Time to initialize: " + stopwatch.ElapsedMilliseconds);

		return stopwatch;
    }
}
