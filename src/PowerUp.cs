/*
 * A collectible pickup that shows a power-up icon drawn over a background for its level. Construct
 * must run first, because it registers the animations and creates the background sprite.
 * setPowerUp chooses which power-up this is and sets both animations. setTargetPosition and then
 * startFlyingToArena make update move it into place before it can be picked up. On activation it
 * either grants a life or hands the power-up to the player, plays the matching sound and removes
 * the pickup.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;
using System.IO;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using Rewired;
using UnityEngine;
using Flixel;


public class PowerUp : PickUp
{
	public void Construct()
	{
		base.Construct();
		loadGraphic(Data.instance.SpritePowerUpsNew, true, false, 0, 0);
		int i;
		// Registers twelve looping two-frame animations named "0" to "11". Animation i uses frames
		// 2i and 2i+1, so "5" uses frames 10 and 11; the static name fields below refer to these.
		for (i = 0; i < 12; i++)
		{
			FlxAnimationController flxAnimation = animation;
			string name =  Convert.ToString(i);
			List<int> frames = new List<int>();
			frames.Add(i * 2);
			frames.Add(i * 2 + 1);
			flxAnimation.add(name, frames, 2, true);

        }
		lifeReduceMulti = 1f;
		levelSprite = FlxNew.Create<FlxSprite>(false);
		levelSprite.Construct(0f, 0f, null, false);
		levelSprite.loadGraphic(Data.instance.SpritePowerUpsBackgrounds, true, false, 0, 0);
		// Registers four level backgrounds named "0" to "3", also two frames each. The frame rate
		// is 0 because draw copies the icon's current frame onto them.
		for (int j = 0; j < 4; j++)
        {
			FlxAnimationController flxAnimation2 = levelSprite.animation;
			string name2 =  Convert.ToString(j);
			List<int> frames2 = new List<int>();
			frames2.Add(j * 2);
			frames2.Add(j * 2 + 1);
			flxAnimation2.add(name2, frames2, 0, true);
		}
		return;
	}

	public void addUnlockNotificationText()
	{
		newMarkerText = FlxNew.CreateText<GameText>(false);
		newMarkerText.Construct(0f, 0f, 500f, TXT.Get(TXT.HUD_NEW) + "!", 20, "center", 14784002u, string.Empty, (BlendModes.BlendMode)0);
		newMarkerText.color = Const.COLOR_HIGHSCORE_TITLE_TEXT;
		newMarkerText.setBorderStyle(FlxText.OUTLINE, 0u, 0f, 0f);
		newMarkerText.setUnderlay(0u, 90f, 0.5f, 0f);

		return;
	}

	public void setPowerUp(HelicopterData wantedPowerUp = null)
	{
		bool isNewUnlockedPowerUp = false;
		if (wantedPowerUp == null)
		{
			// Pending newly unlocked power-ups take precedence over the player's random selection
			// and get the unlock notification label.
			if (player.newUnlockedPowerUpsChances != null)
			{
				selectedPowerUp = player.newUnlockedPowerUpsChances.getRndElement(true, false);
				isNewUnlockedPowerUp = true;
				addUnlockNotificationText();
				// A newly unlocked power-up leaves the unlock pool once it has been collected at
				// least twice. When the pool is empty it is set to null, so later calls fall back
				// to random selection.
				if (selectedPowerUp.collectedCount >= 2)
				{
					player.newUnlockedPowerUpsChances.removeChance(selectedPowerUp);
					if (player.newUnlockedPowerUpsChances.getMaxLength() <= 0)
					{
						player.newUnlockedPowerUpsChances = null;
					}
				}
			}
			else
			{
				selectedPowerUp = player.selectRandomPowerup();
			}
		}
		else
		{
			selectedPowerUp = wantedPowerUp;
		}
		// Maps the power-up type to an animation name. MINIGUN plays the SPREAD animation "10",
		// not the MINIGUN name "0".
		if (selectedPowerUp.powerUpType == "MINIGUN")
		{
			animation.play(PowerUp.SPREAD, false, 0);
		}
		else if (selectedPowerUp.powerUpType == "LASER")
		{
			animation.play(PowerUp.LASER, false, 0);
		}
		else if (selectedPowerUp.powerUpType == "MISSILES")
		{
			animation.play(PowerUp.MISSILE, false, 0);
		}
		else if (selectedPowerUp.powerUpType == "SHOTGUN")
		{
			animation.play(PowerUp.SHOTGUN, false, 0);
		}
		else if (selectedPowerUp.powerUpType == "NUKE")
		{
			animation.play(PowerUp.NUKE, false, 0);
		}
		else if (selectedPowerUp.powerUpType == "RANDOM")
		{
			animation.play(PowerUp.RANDOM, false, 0);
		}
		else if (selectedPowerUp.powerUpType == "FULLSPECIAL")
		{
			animation.play(PowerUp.OVERDRIVE_FULL, false, 0);
		}
		else if (selectedPowerUp.powerUpType == "MINIGUNNUKE")
		{
			animation.play(PowerUp.SPREADWITHNUKE, false, 0);
		}
		else
		{
			log(new object[]
			{
				"wrong animation bug",
				selectedPowerUp.name
			});
			animation.play("424242424242", false, 0);
		}
		// Levels count from 1 while the background animations count from 0, so level 1 plays "0"
		// and level 3 plays "2". Levels below 1 use "0".
		powerLevel = selectedPowerUp.level - 1;
		if (powerLevel < 0)
		{
			powerLevel = 0;
		}
		levelSprite.animation.play(powerLevel.ToString(), false, 0);
		// This tests the animation name that was just chosen, so only the FULLSPECIAL type reaches
		// it.
		if ((animation.name == PowerUp.OVERDRIVE_FULL))
		{
			unlimitedLife = true;
		}

		return;
	}

	/// <summary>
	/// Stores the current position as the start and the given point as the end of the flight. The
	/// pickup stays unpickable, and update does not move it until startFlyingToArena sets
	/// isFlyingToTargetPosition.
	/// </summary>
	public void setTargetPosition(float x, float y)
	{
		startX = _x;
		startY = _y;
		targetX = x;
		targetY = y;
		canBePicked = false;

		return;
	}

	/// <summary>
	/// Clears the player's pending next power-up and removes this from the menu's preview group. It
	/// then spawns a grow effect that copies this icon, level background, position and scale, with
	/// the icon paused.
	/// </summary>
	public void startFlyingToArena()
	{
		player.nextPowerUp = null;
		isFlyingToTargetPosition = true;
		animation.resume();
		game.menu.nextPowerUpGroup.remove(this, false);
		PowerUpGrowEffect powerUpGrowEffect = PowerUpGrowEffect.group.recycleFromThis(0);
		// Pooled effects are constructed only the first time they are handed out; reset runs every
		// time.
		if (!powerUpGrowEffect._constructed)
		{
			powerUpGrowEffect.Construct();
		}
		powerUpGrowEffect.reset();
		powerUpGrowEffect.animation.play(animation.name, true, 0);
		powerUpGrowEffect.animation.pause();
		powerUpGrowEffect.levelSprite.animation.play(levelSprite.animation.name, false, 0);
		powerUpGrowEffect._x = _x;
		powerUpGrowEffect._y = _y;
		PowerUpGrowEffect growEffect = powerUpGrowEffect;
		float scale = scaleX;
		powerUpGrowEffect.scaleY = scale;
		powerUpGrowEffect.scaleX = scale;
		growEffect.startScale = scale;

		return;
	}

	public override void reset()
	{
		base.reset();
		shakesOpposite = false;
		isFlyingToTargetPosition = false;
		timeSinceCreated = 0f;
		// The attraction radius grows by 20 for each point of magnet strength above 1: strength 1
		// gives 240 and strength 3 gives 280.
		attractDist = 240f + 20f * (player.MAGNET_STRENGTH - 1f);
		attractStrength = 11f;

		return;
	}

	public override void update()
	{
		base.update();
		// scaleclamp maps the elapsed time in the range 0 to 0.4 s onto the start-to-target
		// position and a scale from 1.5 to 1. Once 0.4 s have passed the pickup becomes pickable
		// and shakesOpposite is switched on.
		if (!canBePicked && isFlyingToTargetPosition)
		{
			timeSinceCreated += timeElapsed;
			float time = 0.4f;
			_x = scaleclamp(timeSinceCreated, 0f, time, startX, targetX);
			_y = scaleclamp(timeSinceCreated, 0f, time, startY, targetY);
			scaleX = scaleY = scaleclamp(timeSinceCreated, 0f, time, 1.5f, 1f);
			if (timeSinceCreated > time)
			{
				canBePicked = true;
				shakesOpposite = true;
			}
		}

		return;
	}

	public override void draw()
	{
		// Keeps the background on the same frame as the icon, so both two-frame animations blink
		// together. The null checks cover sprites that have no animation playing yet.
		if (animation.curAnim != null && levelSprite.animation.curAnim != null)
		{
			levelSprite.animation.curAnim.curFrame = animation.curAnim.curFrame;
		}
		// The background belongs to no group, so it is positioned, scaled, updated and drawn by
		// hand here before the icon, which then draws on top.
		levelSprite._x = _x;
		levelSprite._y = _y;
		FlxSprite background = levelSprite;
		float scale = scaleX;
		levelSprite.scaleY = scale;
		background.scaleX = scale;
		levelSprite.shakesOpposite = shakesOpposite;
		levelSprite.update();
		levelSprite.draw();
		base.draw();
		// The unlock label shows only while the pickup is pickable and not being attracted, placed
		// just above the sprite.
		if (canBePicked && !attracted && newMarkerText != null)
		{
			newMarkerText._x = _x;
			newMarkerText.y = y - newMarkerText.textHeight;
			newMarkerText.draw();
		}

		return;
	}

	/// <summary>
	/// Mirrors this pickup in a pooled rank-down effect, as startFlyingToArena does, except that
	/// the icon's play call passes 1 instead of 0.
	/// </summary>
	public void activateRankDownEffect()
	{
		PowerUpRankDownEffect powerUpRankDownEffect = PowerUpRankDownEffect.group.recycleFromThis(0);
		if (!powerUpRankDownEffect._constructed)
		{
			powerUpRankDownEffect.Construct();
		}
		powerUpRankDownEffect.reset();
		powerUpRankDownEffect.animation.play(animation.name, true, 1);
		powerUpRankDownEffect.animation.pause();
		powerUpRankDownEffect.levelSprite.animation.play(levelSprite.animation.name, false, 0);
		powerUpRankDownEffect._x = _x;
		powerUpRankDownEffect._y = _y;
		PowerUpRankDownEffect rankDownEffect = powerUpRankDownEffect;
		float scale = scaleX;
		powerUpRankDownEffect.scaleY = scale;
		powerUpRankDownEffect.scaleX = scale;
		rankDownEffect.startScale = scale;

		return;
	}

	protected override void activate()
	{
		// Drops the unlock label so it is not drawn again.
		if (newMarkerText != null)
		{
			newMarkerText.text = string.Empty;
			newMarkerText = null;
		}
		newMarkerText = null;
		if (selectedPowerUp != null)
		{
			// Counts collections of this power-up; setPowerUp uses the count to retire newly
			// unlocked ones.
			selectedPowerUp.collectedCount++;
		}
		// A health pack only adds a life. It is not counted in powerupsCollected and is not passed
		// to the player.
		if (animation.name == PowerUp.HEALTHPACK)
		{
			player.lives++;
			game.menu.onLifeChanged(true);
			SFX.PlayerLifeGained();
			kill();

			return;
		}
		level.powerupsCollected++;
		// A static field, so it holds the level of the most recent collection across all pickups.
		lastSelectedPowerUpLevel = powerLevel;
		player.collectPowerUp(selectedPowerUp);
		if (animation.name == PowerUp.MINIGUN || animation.name == PowerUp.SPREAD)
		{
			SFX.PowerUpCollectedSpreadMinigun();
		}
		else if (animation.name == PowerUp.LASER)
		{
			SFX.PowerUpCollectedLaser();
		}
		else if (animation.name == PowerUp.MISSILE)
		{
			SFX.PowerUpCollectedHomingMissiles();
		}
		else if (animation.name == PowerUp.SHOTGUN)
		{
			SFX.PowerUpCollectedShotgun();
		}
		else if (animation.name == PowerUp.NUKE)
		{
			SFX.PowerUpCollectedNuke();
		}
		else if (animation.name == SPREADWITHNUKE)
		{
			SFX.PowerUpCollectedNuke();
			SFX.PowerUpCollectedSpreadMinigun();
		}
		else if (animation.name == OVERDRIVE_FULL)
		{
			SFX.PowerUpCollectedOverdrive();
		}
		// Every power-up collection refills power ammo to 1.5. If the player still has a
		// higher-ranking power-up available, another pickup is created at once.
		player.powerAmmo = 1.5f;
		if (player.isThereHigherRankingPowerUp())
		{
			player.createPowerUp(null);
		}
		kill();

		return;
	}

	/// <summary>
	/// Animation names registered in Construct. HEALTHPACK and MINIGUN both use "0".
	/// </summary>
	public static string MINIGUN = "0";

	public static string LASER = "1";

	public static string MISSILE = "4";

	public static string SHOTGUN = "8";

	public static string NUKE = "5";

	public static string HEALTHPACK = "0";

	public static string OVERDRIVE_FULL = "6";

	public static string RANDOM = "7";

	public static string SPREAD = "10";

	public static string SPREADWITHNUKE = "11";

	private float timeSinceCreated;

	public bool isFlyingToTargetPosition;

	public static ChanceStruct<bool> healthPowerUpChance = new ChanceStruct<bool>(new List<bool>
	{
		true,
		false
	}, true);

	public static Chance<string> powerupTypeChance = new Chance<string>(new List<string>(), true);

	public static int totalDifferentPowerups = 0;

	public bool skipAutoAnimation;

	public int powerLevel;

	private FlxSprite levelSprite;

	public GameText newMarkerText;

	public HelicopterData selectedPowerUp;

	private float targetX;

	private float targetY;

	protected static int AMMO_AMOUNT = 20;

	public static int lastSelectedPowerUpLevel = 0;
}
