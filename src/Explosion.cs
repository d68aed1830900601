/*
 * Base explosion sprite. onHit picks the damage for the target kind, can hide the target's kill
 * points, and then passes the hit on. Overlap is a circle test. kill can also remove every enemy
 * and enemy bullet.
 */
using UnityEngine;

public class Explosion : FlxSprite {

	public bool				killAllAtEndOfExplosion;
	public bool				endExplosion;
	protected float			standardDamage = 20f;

	public bool				dealsDamage = true;
	public bool				giveScore = true;

	public void Construct() {
		Construct(0, 0);
		tag = Tags.EXPLOSION;
	}

	public override void reset() {
		base.reset();
		killAllAtEndOfExplosion = false;
		dealsDamage = true;
		giveScore = true;

	}

	public override void kill() {
		if (killAllAtEndOfExplosion) {
			// Scoring is off only while the wipe runs, so these kills add no score.
			game.scoringEnabled = false;
			game.enemies.killAllMembers();
			game.eBullets.killAllMembers();
			game.scoringEnabled = true;
		}
		base.kill();
	}

	public override void onHit(FlxSprite _object) {
		if (!dealsDamage) {
			return;
		}
		base.onHit(_object);
		setDamage(_object);
		// Kill points are saved before they are zeroed so they can be restored after the target's
		// onHit has read them.
		float killPtsBuffer = _object.killPoints;

		if (!giveScore) {
			_object.killPoints = 0;
		}
		_object.onHit(this);
		_object.killPoints = killPtsBuffer;
	}

	protected virtual void setDamage(FlxSprite _object) {
		if (_object.isEnemy) {
			Enemy curEnemy = _object as Enemy;
			damage = 20;
		} else if (_object.tag == Tags.PLAYER) {
			damage = standardDamage;
		}
	}

	public override bool SATOverlap(FlxMover _object) {
		// The radius is half the scaled width, e.g. width 100 at scaleX 0.5 gives 25; height and
		// scaleY play no part.
		return UMath.CircleOverlaps(x + width * 0.5f, y + height * 0.5f, width * scaleX * 0.5f, _object.x + _object.width * 0.5f, _object.y + _object.height * 0.5f, _object.width * _object.scaleX * 0.5f);
	}
}
