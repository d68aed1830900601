/*
 * Holds an enemy Type and its maximum count; Construct sets both and returns itself.
 */
using System;
using UnityEngine;

public class EnemyLimit : FlxBasic
{
	public Type type;
	public int maxLimit;
	
	public EnemyLimit Construct(Type type, int maxLimit)
	{
		Construct();
		
		this.type = type;
		this.maxLimit = maxLimit;
		
		return this;
	}
}
