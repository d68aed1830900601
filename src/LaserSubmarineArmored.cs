/*
 * Armored variant that swaps in its own sprites, turret, charge overlay and turret offset, and may
 * carry a shield that makes it immune to bullets. The level's addShieldsToEnemies flag decides the
 * shield, both at Construct and on every reset, because base reset clears it.
 */
using Rewired;
using UnityEngine;
using System.Xml.Serialization;
using DG.Tweening;

public class LaserSubmarineArmored : LaserSubmarine {
	/// <summary>
	/// Static shared pool, built by CreateGroup.
	/// </summary>
	public static FlxTypedGroupLaserSubmarineArmored group;

	public LaserSubmarineArmored () {
	}

	public void Construct () {
		base.Construct();
		if (level.addShieldsToEnemies) {
			this.addShield();
		}
	}

	public override void addShield () {
		this.shield = FlxNew.Create<FlxSprite>(false);
		this.shield.Construct(0f, 0f, null, false);
		this.shield.loadGraphic(Data.instance.SpriteArmoredSubmarineShield, false, false, 0, 0);
		this.immortalToBullets = true;
	}

	public override void reset () {
		base.reset();
		// Base reset already nulled the shield and immunity, so the shield is added again only
		// when the flag is set.
		if (!this.level.addShieldsToEnemies) {
			this.shield = null;
			this.immortalToBullets = false;
		} else if (this.shield == null) {
			this.addShield();
		}
	}

	public override void draw () {
		if (this.shield != null) {
			this.shield.alpha = this.alpha;
		}

		base.draw();
	}

	protected override void setupTurret () {
		this.laserTurret = FlxNew.Create<LaserSubmarineArmoredTurret>(false);
		((object) this.laserTurret as LaserSubmarineArmoredTurret).Construct(this);
		this.laserTurret.reset();
		this.laserTurret.onDequip();
		this.chargeOverlay = FlxNew.Create<ChargeOverlay>(false);
		this.chargeOverlay.Construct(Data.instance.SpriteEnemyLaserSubmarineArmoredTurret, 6f);
	}

	public static void CreateGroup () {
		LaserSubmarineArmored.group = FlxNew.Create<FlxTypedGroupLaserSubmarineArmored>(false);
		LaserSubmarineArmored.group.Construct(0);
	}

	protected override void iniSetup () {
		// Base setup runs first and calls the overridden setupTurret; the sprites and offset are
		// then replaced.
		base.iniSetup();
		this.loadGraphic(Data.instance.SpriteEnemyLaserSubmarineArmored, false, false, 0, 0);
		this.loadShadowSprite(Data.instance.SpriteEnemyLaserSubmarineArmoredShadow);
		this.damageOverlay = FlxNew.Create<FlxSprite>(false);
		this.damageOverlay.Construct(0f, 0f, Data.instance.SpriteEnemyLaserSubmarineArmoredDamaged, false);
		this.deathName = "SUBMARINE";
		this.laserSubmarineOffset = new Point (4f, 16f, 0f, 0);
	}
}
