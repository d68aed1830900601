/*
 * A bullet that remembers the last enemy it hit, cleared on reset.
 */
using UnityEngine;

public class EnemyHitBullet : Bullet
{
	public Enemy lastHitEnemy;
	public bool destroysGasOnHit;
	
	
	public void Construct()
	{
		base.Construct();
	}
	
	public override void reset()
	{
		base.reset();
		lastHitEnemy = null;
	}
}
