/*
 * Describes one helicopter or power-up, set up in the inspector, with its sprites, prices and
 * links to related entries, plus its saved unlock and payment state. Save keys are a fixed prefix
 * plus the object's name, so two entries that share a name share their progress. init should run
 * before unlockDescription is shown, since it loads the unlock flags and fills in the default
 * text.
 */
using UnityEngine;
using System.Collections.Generic;

public class HelicopterData : MonoBehaviour
{
	public int level = 1;
	
	public bool isPowerUp = true;
	public bool canBeChained = true;

	public int spawnRate = 1;
	public string powerUpType = "0";

	public string helicopterName = "DEFAULT";

	public string nameTextKey;
	public string descriptionTextKey;

	public string summary = string.Empty;
	
	public int price = 1000000;

	public string unlockDescription = string.Empty;
	public string progressMoneyNeededDescription = string.Empty;

	public AWARD_TYPE awardType;

	public HelicopterData evolvesFrom;
	public HelicopterData removesPowerUp;
	public HelicopterData removesPowerUp2;
	public HelicopterData removesPowerUp3;
	public List<HelicopterData> mergePairsA;
	public List<HelicopterData> mergePairsB;

	public int collectedCount = 0;
	public bool isTutorialRunning = false;
	public int spawnCounter = 0;

	public Sprite upgradeImage;
	public Sprite upgradeLockedImage;
	
	public HelicopterData nextLevelHelicopterData;

	public Sprite fillImage;
	public Sprite lockedImage;
	public Sprite boxLockImage;
	public Sprite boxLockOverlappedImage;

	public List<UpgradeData> upgrades;

	private bool _isUnlocked = false;

	public bool isUnlocked
	{
		get
		{
			// Reads as unlocked when saved, auto-unlocked or when the global unlock-all flag is
			// on; the setter changes only the stored flag.
			return _isUnlocked || UnlockChecker.unlockAllTreasure || autoUnlocked;
		}

		set
		{
			_isUnlocked = value;
		}
	}

	public bool isJustUnlocked = false;
	public bool autoUnlocked   = false;

	public void init(float totalCost = 0)
	{
		readUnlock();

		if(unlockDescription == string.Empty)
		{
			// The default text is the remaining cost; e.g. price 1000, totalCost 500 and 300 paid
			// give "$1200 MORE TO UNLOCK".
			unlockDescription = "$" + UMath.round(totalCost + price - paidAmount).ToString() + " MORE TO UNLOCK";
		}
	}

	public void readUnlock()
	{
		isUnlocked = SaveData.instance.read<bool>(SaveData.HELICOPTER_UNLOCKED + name) || autoUnlocked;
		isJustUnlocked = SaveData.instance.read<bool>(SaveData.HELICOPTER_JUST_UNLOCKED + name) && !autoUnlocked;
		
		// An auto-unlocked entry never shows as just unlocked, and its saved flag is cleared to
		// match.
		if (autoUnlocked)
		{
			SaveData.instance.save<bool>(SaveData.HELICOPTER_JUST_UNLOCKED + name, false);
		}
	}

	public void unlock()
	{
		isUnlocked = true;
		SaveData.instance.save<bool>(SaveData.HELICOPTER_UNLOCKED + name, true);
	}

	public void setJustUnlocked()
	{
		SaveData.instance.save<bool>(SaveData.HELICOPTER_JUST_UNLOCKED + name, true);
		isJustUnlocked = true;
	}

	public void onCollected()
	{
		SaveData.instance.save<bool>(SaveData.HELICOPTER_JUST_UNLOCKED + name, false);
		isJustUnlocked = false;
	}

	public float paidAmount
	{
		get
		{
			// Every access reads or writes SaveData; nothing is cached here.
			return SaveData.instance.read<float>(SaveData.HELICOPTER_PAID_AMOUNT + name);
		}

		set
		{
			SaveData.instance.save<float>(SaveData.HELICOPTER_PAID_AMOUNT + name, value);
		}
	}

	public UnityEngine.Sprite baseUpgradeImage;
	public string baseUpgradeName;
	public string baseDescription;
	public Sprite bigPreviewImage;
	public Sprite lockedPreviewImage;
	public Sprite previewImage;
	public AudioClip previewSound;
}
