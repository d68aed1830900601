/*
 * Shows one inventory slot: a background that swaps between a selected and an unselected frame,
 * with the upgrade image fitted inside it. Unlocked entries show their localised name and summary
 * in upper case and set a per-helicopter save flag the first time they are built. Locked entries
 * show "?" and use LOCKED_COLOR as the tint. isOverlapped drives the slot frame, unlock switches
 * an entry to its unlocked texts, and update keeps the image locked to the background's position.
 */
using System.Collections.Generic;
using UnityEngine;
using Flixel;
using System;

public class InventoryItem : FlxGroup
{
	public FlxSprite bkg;
	public FlxSprite upgrade;
	public Sprite unlockedImage;
	public FlxSprite notificationIcon;
	public HelicopterData data;

	public string upgradeName = string.Empty;
	public string summary = string.Empty;

	private float notificationAnimationTimer;


	private static int LOCKED_COLOR;
	private bool _isOverlapped;

	public InventoryItem()
	{
	}

	/// <summary>
	/// A white tint leaves the image's own colours unchanged; locked entries replace both fields
	/// with LOCKED_COLOR.
	/// </summary>
	private int normalColor = 0xFFFFFF;
	private int glowColor = 0xFFFFFF;

	public float startScaleX = 1.0f;
	public float startScaleY = 1.0f;

	private static string SELECTED = "selected";
	private static string NOT_SELECTED = "not_selected";
	public void Construct(HelicopterData data, float x,float y, bool isShownWhileLocked, int index)
	{
		base.Construct();

		bool showNotification = false;

		this.data = data;

		scrollFactorX = scrollFactorY = 0;

		bkg = FlxNew.Create<FlxSprite>();
		bkg.Construct(0, 0);
		bkg.loadGraphic(Data.instance.SpriteInventoryUpgradeSlot, true);
		// Each state is a single-frame animation, frame 0 unselected and frame 1 selected,
		// switched by isOverlapped.
		bkg.animation.add(NOT_SELECTED, new List<int>{0}, 30, true);
		bkg.animation.add(SELECTED, new List<int>{1}, 30, true);
		add(bkg);

		Sprite imageSprite;

		unlockedImage = data.upgradeImage;
		if(data.isUnlocked)
		{
			// Active upgrade

			imageSprite = data.upgradeImage;

			upgradeName = TXT.Get(data.nameTextKey).ToUpper();
			summary = TXT.Get(data.descriptionTextKey).ToUpper();


			// The flag is keyed by helicopterName, and 1 means it has already been recorded, so
			// only the first construction while unlocked sets showNotification.
			if(saveData.read<int>(SaveData.UPGRADE_UNLOCKED_NOTIFICATION + data.helicopterName) != 1)
			{
				saveData.save(SaveData.UPGRADE_UNLOCKED_NOTIFICATION + data.helicopterName, 1);
				showNotification = true;
			}
		}
		else
		{
			// Locked upgrade
			imageSprite = data.upgradeImage;

			normalColor = LOCKED_COLOR;
			glowColor = LOCKED_COLOR;

			upgradeName = "?";
			summary = "?";
		}

		upgrade = FlxNew.Create<FlxSprite>();
		upgrade.Construct(0, 0);
		upgrade.loadGraphic(imageSprite);
		add(upgrade);

		upgrade.color = (uint)normalColor;
			
		upgrade._x = (x);
		upgrade._y = (y);

		// Fits the image 8 units smaller than the slot on each axis; in a 100-wide slot, a 46-wide
		// image gets scale 2 and is drawn 92 wide.
		upgrade.scaleX = (bkg.width - 8) / upgrade.width;
		upgrade.scaleY = (bkg.height - 8) / upgrade.height;

		if(showNotification) addNotificationIcon();
	}


	public override void update()
	{
		base.update();

		upgrade.offsetX = upgrade.offsetY = 0;
		// Re-centred each frame so any scale or rotation acts about the image's middle.
		upgrade.originX = upgrade.width * 0.5f;
		upgrade.originY = upgrade.height * 0.5f;

		
		upgrade._x = bkg._x;
		upgrade._y = bkg._y;
	}

	private void addNotificationIcon()
	{
	}

	public void blackenWhileUnlocking()
	{
		normalColor = LOCKED_COLOR;
		glowColor = LOCKED_COLOR;
		upgrade.color = (uint)LOCKED_COLOR;

	}

	public void onUnlockingAnimationFinished()
	{

		normalColor = 0xFFFFFF;
		glowColor = 0xFFFFFF;
		upgrade.color = 0x0FFFFFFF;

		addNotificationIcon();
	}

	public void unlock()
	{
		// Reset color effect
		normalColor = 0xFFFFFF;
		glowColor = 0xFFFFFF;

		// Records the current scale as the starting point for later use of startScaleX and
		// startScaleY.
		startScaleX = upgrade.scaleX;
		startScaleY = upgrade.scaleY;

		data.isUnlocked = true;

		upgradeName = TXT.Get(data.nameTextKey).ToUpper();
		summary = TXT.Get(data.descriptionTextKey).ToUpper();


		// Writes the same flag as Construct, so an entry unlocked here does not set
		// showNotification when built again.
		if(saveData.read<int>(SaveData.UPGRADE_UNLOCKED_NOTIFICATION + data.helicopterName) != 1)
		{
			saveData.save(SaveData.UPGRADE_UNLOCKED_NOTIFICATION + data.helicopterName, 1);
		}
	}

	void setNotificationIconPosition()
	{
	}

	public float x
	{
		set
		{
			bkg.x = value;
			upgrade._x = bkg._x;

			if(notificationIcon != null)
			{
				setNotificationIconPosition();
			}
		}
	}

	public float y
	{
		set
		{
			bkg._y = value;
			upgrade._y = bkg._y;

			if(notificationIcon != null)
			{
				setNotificationIconPosition();
			}
		}
	}

	public bool isOverlapped
	{
		get{
			return _isOverlapped;
		}

		set
		{
			_isOverlapped = value;

			if(_isOverlapped)
			{
				bkg.animation.play(SELECTED);
			}
			else
			{
				bkg.animation.play(NOT_SELECTED);
				// Only leaving the hover restores the tint; entering it changes just the slot
				// frame.
				upgrade.color = (uint)normalColor;
			}
		}
	}

}
