/*
 * Variant that stays passive until shot: checkIsPlayerInLine does nothing until wasHit, which the
 * first hit sets and reset clears.
 */
using Rewired;
using UnityEngine;
using System.Xml.Serialization;
using DG.Tweening;

public class LaserSubmarineOnlyAttacksAfterShot : LaserSubmarine {
	public LaserSubmarineOnlyAttacksAfterShot ()
	{
	}

	protected virtual void iniSetup ()
	{
	}

	public override void onHit (FlxSprite _object)
	{
		base.onHit(_object);
		if (!this.wasHit) {
			this.showNoticedEffect();
		}
		this.wasHit = true;
	}

	public override void reset ()
	{
		base.reset();
		this.wasHit = false;
	}

	protected override void checkIsPlayerInLine ()
	{
		if (!this.wasHit) {
			return;
		}
		base.checkIsPlayerInLine();
	}
}
