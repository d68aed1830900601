/*
 * Weapon pickup. On reset it draws a weapon name from the shared pool and shows the matching
 * animation. On activate it plays a pickup cue, gives the weapon or mines, adds ammo and then
 * kills itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponBox : PickUp {
	public static Chance<string>			weaponNames = new Chance<string>(new List<string>(), true);

	/// <summary>
	/// Starts at 0, so the pickup voices, played at 6 times this value, have volume 0 until it is
	/// raised.
	/// </summary>
	public static float						voiceVolumeMulti = 0;
	protected string						weaponName = string.Empty;

	protected static int					AMMO_AMOUNT = 15;

	public void Construct() {
		base.Construct();
		loadGraphic(Data.instance.SpritePowerUpsNew, true, false, 0, 0);
		animation.add(Weapon.MINIGUN, new List<int> {0, 1}, 2, true);
		animation.add(Weapon.LASER, new List<int> {2, 3}, 2, true);
		animation.add(Weapon.MISSILES, new List<int> {8, 9}, 2, true);
		animation.add(Weapon.SHOTGUN, new List<int> {16, 17}, 2, true);
		attractDist = 100;
		attractStrength = 20;
		game.weaponBoxes.add(this);
	}

	public override void reset() {
		base.reset();
		weaponName = weaponNames.getRndElement(true);
		// Rerolls while the pick matches the player's current main weapon; with only one name in
		// the pool, the first pick is kept.
		while (player.mainWeapon.tag == weaponName && weaponNames.getMaxLength() > 1) {
			weaponName = weaponNames.getRndElement(true);
		}
		animation.play(weaponName);
	}

	protected override void activate() {
		level.powerupsCollected++;
		if (weaponName == Weapon.GRENADES) {
			addInfoText("+FLAK CANNON");
		} else if (weaponName == Weapon.MINIGUN) {
			SoundManager.playSound(SFX.SndWeaponMinigunPick, 6f * voiceVolumeMulti);
		} else if (weaponName == Weapon.LASER) {
			SoundManager.playSound(SFX.SndWeaponLasergunPick, 6f * voiceVolumeMulti);
		} else if (weaponName == Weapon.MISSILES) {
			SoundManager.playSound(SFX.SndWeaponMissilesPick, 6f * voiceVolumeMulti);
		} else if (weaponName == Weapon.SHOTGUN) {
			SoundManager.playSound(SFX.SndWeaponShotgunPick, 6f * voiceVolumeMulti);
		} else if (weaponName == Weapon.LIGHTNING) {
			addInfoText("+LIGHTNING CANNON");
		} else if (weaponName == Weapon.MINES) {
			SoundManager.playSound(SFX.SndWeaponMinesPick, 6f * voiceVolumeMulti);
		}
		SFX.PlayerCollectedWeaponPowerUp();

		if (weaponName != Weapon.MINES) {
			player.switchWeapon(weaponName, -1);
		} else {
			// Mines do not switch the main weapon; they set mine ammo to 30.
			player.mineAmmo = 30;
		}

		float amountToAdd = AMMO_AMOUNT;
		// On level index 13 the top-up shrinks as ammo rises, e.g. ammo 5 gets 4; every other
		// level gets AMMO_AMOUNT, which is 15.
		if (Level.index != 13) {
			amountToAdd = AMMO_AMOUNT;
		} else if (player.ammo < 3) {
			amountToAdd = 6;
		} else if (player.ammo < 6) {
			amountToAdd = 4;
		} else if (player.ammo < 9) {
			amountToAdd = 3;
		} else {
			amountToAdd = 2;
		}

		player.ammo += amountToAdd;

		kill();
	}
}
