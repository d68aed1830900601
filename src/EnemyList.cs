/*
 * Wraps a list of objects in a FlxBasic object.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyList : FlxBasic
{
	public List<object> list;

	/// <summary>
	/// Stores the caller's list itself, not a copy, and returns this.
	/// </summary>
	public EnemyList Construct(List<object> list)
	{
		this.list = list;
		return this;
	}
}
