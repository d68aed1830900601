/*
 * Builds the award tables for each world and works out how far the player is toward the next award
 * of each kind. initAwardsData creates four worlds and defines each award with a save name, a
 * progress type and an incremental target. Each Award reads its unlocked flag from SaveData and,
 * if the flag is set, adds one to its world's collected counter and to the global one.
 * getCurrentProgress walks one list of a world against a collected total, puts at most one newly
 * reached award into awardsUnlockedQueue per call, and raises checkAwardQueue.
 * onFinishedUnlockingAward then saves that award, counts it and removes it from the queue.
 */
using AssemblyCSharp;
using System;
using System.Collections.Generic;
using UnityEngine;

public class AwardsData
{
    /// <summary>
    /// Raised whenever getCurrentProgress queues an award. Nothing in this class lowers it.
    /// </summary>
    public static bool checkAwardQueue = false;
    /// <summary>
    /// Number of unlocked awards across all worlds, built up by the Award constructor and by
    /// onFinishedUnlockingAward.
    /// </summary>
    public static int totalAwardsCollected = 0;

    public static List<Award> awardsUnlockedQueue = new List<Award>();
    public static List<WorldAwardsData> worldsData;
    private static int upgradeIndex = 0;

    public static void defineAward(AWARD_TYPE awardType, PROGRESS_TYPE progressType, int targetCountToUnlock, WorldAwardsData worldData, string saveName = "")
    {
        // An empty saveName only logs a warning. The award is still created and filed.
        if ("" == saveName)
        {
            Debug.LogWarning("WRONG AWARD DATA SAVE NAME!!!!");
        }
        Award award = new Award(saveName, awardType, progressType, targetCountToUnlock, worldData);
        worldData.addAward(award);
    }

    /// <summary>
    /// Zeroes the global counter and the queue before rebuilding, because each Award constructor
    /// adds to totalAwardsCollected. Calling initAwardsData on its own would count saved unlocks a
    /// second time.
    /// </summary>
    public static void Reset()
    {
        upgradeIndex = 0;
        totalAwardsCollected = 0;
        awardsUnlockedQueue = new List<Award>();

        initAwardsData();
    }

    public static WorldAwardsData getWorldByIndex(int worldIndex)
    {
        // An index at or past the world count gives null.
        if (worldIndex < worldsData.Count)
        {
            return worldsData[worldIndex];
        }
        else
        {
            return null;
        }
    }

    public static void initAwardsData()
    {
        WorldAwardsData world0 = new WorldAwardsData(0);
        WorldAwardsData world1 = new WorldAwardsData(1);
        WorldAwardsData world2 = new WorldAwardsData(2);
        WorldAwardsData world3 = new WorldAwardsData(3);
        List<WorldAwardsData> list = new List<WorldAwardsData>();

        list.Add(world0);
        list.Add(world1);
        list.Add(world2);
        list.Add(world3);
        worldsData = list;

        // With this flag set, the four worlds exist but hold no awards, so every progress query
        // sees empty lists.
        if (Const.DISABLE_UNLOCKING_AWARDS)
        {
            return;
        }
        // Targets add up within a list in getCurrentProgress, so these three world 0 key awards
        // unlock at 1, 3 and 6 collected keys.
        defineAward(AWARD_TYPE.MAIN_UPGRADE, PROGRESS_TYPE.KEY, 1, world0, "w1_key_1");
		defineAward(AWARD_TYPE.MAIN_UPGRADE, PROGRESS_TYPE.KEY, 2, world0, "w1_key_2");
		defineAward(AWARD_TYPE.MAIN_UPGRADE_SPECIFIED_ALLY_TELEPORTER, PROGRESS_TYPE.KEY, 3, world0, "w1_key_3");

		// Each save name becomes part of the SaveData key for that award's unlocked flag. Changing
		// a name here drops that award's saved unlock.
		defineAward(AWARD_TYPE.MAIN_UPGRADE, PROGRESS_TYPE.TROPHY, 4, world0, "w1_trophy_1");
		defineAward(AWARD_TYPE.SIDE_MISSION, PROGRESS_TYPE.TROPHY, 5, world0, "LevelDesertSideMissionLotsOfSoldiers");
		defineAward(AWARD_TYPE.MAIN_UPGRADE, PROGRESS_TYPE.TROPHY, 6, world0, "w1_trophy_3");

		defineAward(AWARD_TYPE.MAIN_UPGRADE, PROGRESS_TYPE.STAR, 3, world0, "w1_star_1");
		defineAward(AWARD_TYPE.SIDE_MISSION, PROGRESS_TYPE.STAR, 4, world0, "LevelDesertPlanesTanksSoldiersHard");
		defineAward(AWARD_TYPE.SURVIVAL, PROGRESS_TYPE.STAR, 4, world0, "LevelSurvivalZone1");
		defineAward(AWARD_TYPE.MAIN_UPGRADE, PROGRESS_TYPE.STAR, 5, world0, "w1_star_4");

		defineAward(AWARD_TYPE.CHOPPER_SKINS, PROGRESS_TYPE.CROWN, 3, world0, "w1_crown_1");
		defineAward(AWARD_TYPE.MAIN_UPGRADE, PROGRESS_TYPE.CROWN, 3, world0, "w1_crown_2");

		// WORLD 2, JUNGLE
		defineAward(AWARD_TYPE.MAIN_UPGRADE, PROGRESS_TYPE.KEY, 2, world1, "w2_key_1");
		defineAward(AWARD_TYPE.SIDE_MISSION, PROGRESS_TYPE.KEY, 2, world1, "LevelJungleSideMissionNukeTrucksOnly");
		defineAward(AWARD_TYPE.MAIN_UPGRADE_SPECIFIED_POISON_GAS_CLEANER, PROGRESS_TYPE.KEY, 1, world1, "w2_key_3");

		defineAward(AWARD_TYPE.MAIN_UPGRADE, PROGRESS_TYPE.TROPHY, 5, world1, "w2_trophy_1");
		defineAward(AWARD_TYPE.HARD_MISSION, PROGRESS_TYPE.TROPHY, 4, world1, "LevelJungleSubmarinesHard");
		defineAward(AWARD_TYPE.HARD_MISSION, PROGRESS_TYPE.TROPHY, 5, world1, "LevelJungleBossBigSubmarineHard");

		defineAward(AWARD_TYPE.MAIN_UPGRADE, PROGRESS_TYPE.STAR, 3, world1, "w2_star_1");
		defineAward(AWARD_TYPE.SIDE_MISSION, PROGRESS_TYPE.STAR, 4, world1, "LevelJungleSideMissionShieldSubmarinesAndShieldedSoldiers");
		defineAward(AWARD_TYPE.HARD_MISSION, PROGRESS_TYPE.STAR, 4, world1, "LevelJungleSavingAlliasOnNukeTrucksBridgeHard");
		defineAward(AWARD_TYPE.SURVIVAL, PROGRESS_TYPE.STAR, 5, world1, "LevelSurvivalZone2");
		defineAward(AWARD_TYPE.MAIN_UPGRADE, PROGRESS_TYPE.STAR, 5, world1, "w2_star_3");

		defineAward(AWARD_TYPE.MAIN_UPGRADE, PROGRESS_TYPE.CROWN, 3, world1, "w2_star_2");
		defineAward(AWARD_TYPE.CHOPPER_SKINS, PROGRESS_TYPE.CROWN, 3, world1, "w2_crown_1");
		defineAward(AWARD_TYPE.MAIN_UPGRADE, PROGRESS_TYPE.CROWN, 4, world1, "w2_crown_2");

		// WORLD 3, NIGHT
		defineAward(AWARD_TYPE.MAIN_UPGRADE, PROGRESS_TYPE.KEY, 2, world2, "w3_key_1");
		defineAward(AWARD_TYPE.MAIN_UPGRADE, PROGRESS_TYPE.KEY, 2, world2, "w3_key_2");
		defineAward(AWARD_TYPE.HARD_MISSION, PROGRESS_TYPE.KEY, 1, world2, "LevelNightSavingAlliasFromPoisonOnBridgeHard");

		defineAward(AWARD_TYPE.SIDE_MISSION, PROGRESS_TYPE.TROPHY, 6, world2, "LevelNightSideMissionPoisonTrucksOnly");
		defineAward(AWARD_TYPE.HARD_MISSION, PROGRESS_TYPE.TROPHY, 6, world2, "LevelNightZepelinsAndMIGsHard");
		defineAward(AWARD_TYPE.MAIN_UPGRADE, PROGRESS_TYPE.TROPHY, 6, world2, "w3_key_4");

		defineAward(AWARD_TYPE.MAIN_UPGRADE, PROGRESS_TYPE.STAR, 5, world2, "w3_key_5");
		defineAward(AWARD_TYPE.MAIN_UPGRADE, PROGRESS_TYPE.STAR, 6, world2, "w3_key_6");
		defineAward(AWARD_TYPE.SURVIVAL, PROGRESS_TYPE.STAR, 6, world2, "LevelSurvivalZone3");
		defineAward(AWARD_TYPE.MAIN_UPGRADE, PROGRESS_TYPE.STAR, 8, world2, "w3_key_7");

		defineAward(AWARD_TYPE.CHOPPER_SKINS, PROGRESS_TYPE.CROWN, 3, world2, "w3_key_8");
		defineAward(AWARD_TYPE.MAIN_UPGRADE, PROGRESS_TYPE.CROWN, 4, world2, "w3_key_9");

		// WORLD 4, SNOW
		defineAward(AWARD_TYPE.MAIN_UPGRADE, PROGRESS_TYPE.KEY, 2, world3, "w4_key_1");
		defineAward(AWARD_TYPE.MAIN_UPGRADE, PROGRESS_TYPE.KEY, 2, world3, "w4_key_2");
		defineAward(AWARD_TYPE.MAIN_UPGRADE, PROGRESS_TYPE.KEY, 1, world3, "w4_key_3");

		defineAward(AWARD_TYPE.MAIN_UPGRADE, PROGRESS_TYPE.TROPHY, 4, world3, "w4_key_4");
		defineAward(AWARD_TYPE.HARD_MISSION, PROGRESS_TYPE.TROPHY, 5, world3, "LevelSnowAlienWallsHard");
		defineAward(AWARD_TYPE.MAIN_UPGRADE, PROGRESS_TYPE.TROPHY, 5, world3, "w4_key_5");
		defineAward(AWARD_TYPE.HARD_MISSION, PROGRESS_TYPE.TROPHY, 5, world3, "LevelSnowFinalBossHard");
		
		defineAward(AWARD_TYPE.SIDE_MISSION, PROGRESS_TYPE.STAR, 4, world3, "LevelSnowSideMissionPoisonStructures");
		defineAward(AWARD_TYPE.MAIN_UPGRADE, PROGRESS_TYPE.STAR, 4, world3, "w4_key_6");
		defineAward(AWARD_TYPE.SIDE_MISSION, PROGRESS_TYPE.STAR, 4, world3, "LevelSnowSideMissionKillItWithFire");
		defineAward(AWARD_TYPE.MAIN_UPGRADE, PROGRESS_TYPE.STAR, 5, world3, "w4_key_7");
		defineAward(AWARD_TYPE.SURVIVAL, PROGRESS_TYPE.STAR, 5, world3, "LevelSurvivalZone4");

		defineAward(AWARD_TYPE.CHOPPER_SKINS, PROGRESS_TYPE.CROWN, 4, world3, "w4_key_8");
		defineAward(AWARD_TYPE.MAIN_UPGRADE, PROGRESS_TYPE.CROWN, 5, world3, "w4_key_9");
	}
}

/// <summary>
/// One unlockable entry in a world's list. Its targetCountToUnlock is the step beyond the previous
/// award in the same list, not a running total.
/// </summary>
public class Award
{
    public AWARD_TYPE awardType;
    public PROGRESS_TYPE progressType;

    public int targetCountToUnlock;
    public WorldAwardsData worldData;
    public bool isUnlocked;
    public string saveName = "";

    public Award(string saveName, AWARD_TYPE awardType, PROGRESS_TYPE progressType, int targetCountToUnlock, WorldAwardsData worldData)
    {
        this.saveName = saveName;
        this.awardType = awardType;
        this.progressType = progressType;
        this.targetCountToUnlock = targetCountToUnlock;
        this.worldData = worldData;
        // Creating an Award has side effects: when the saved flag is already 1, it adds one to
        // both its world's collected counter and the global one.
        this.isUnlocked = (SaveData.instance.read<int>(SaveData.AWARD_UNLOCKED + saveName) == 1);
        if (this.isUnlocked)
        {
            worldData.totalAwardsCollectedCount++;
            AwardsData.totalAwardsCollected++;
        }
    }

    /// <summary>
    /// Marks and saves the unlock without changing any counter. onFinishedUnlockingAward is the
    /// path that also counts it.
    /// </summary>
    public void unlockAndSave()
    {
        this.isUnlocked = true;
        SaveData.instance.save(SaveData.AWARD_UNLOCKED + this.saveName, 1);
    }

    /// <summary>
    /// Counts the award only if it wasn't unlocked yet, so calling this twice adds one, not two. It
    /// then drops the award from awardsUnlockedQueue.
    /// </summary>
    public void onFinishedUnlockingAward()
    {
        if (!this.isUnlocked)
        {
            this.worldData.totalAwardsCollectedCount++;
            AwardsData.totalAwardsCollected++;
        }
        unlockAndSave();
        AwardsData.awardsUnlockedQueue.Remove(this);
    }
}

/// <summary>
/// Holds one world's awards split by progress type, each list in definition order, plus how many
/// awards exist and how many are collected.
/// </summary>
public class WorldAwardsData
{
    public int worldIndex;
    public int totalAwardsCount;
    public int totalAwardsCollectedCount;

    public List<Award> keys = new List<Award>();
    public List<Award> trophies = new List<Award>();
    public List<Award> stars = new List<Award>();

    public List<Award> crowns = new List<Award>();


    public WorldAwardsData(int worldIndex)
    {
        this.worldIndex = worldIndex;
    }

    /// <summary>
    /// Adds targets into running thresholds and stops at the first locked award that isn't passed
    /// over. If the total reaches that award's threshold, the award is queued and reported with
    /// progress 1. Otherwise the result is the fraction of the way from the previous threshold to
    /// this one.
    /// </summary>
    public ProgressData getCurrentProgress(PROGRESS_TYPE progressType, int totalCollected)
    {
        List<Award> list;
        switch (progressType)
        {
            case PROGRESS_TYPE.KEY:
                list = this.keys;
                break;
			case PROGRESS_TYPE.TROPHY:
				list = this.trophies;
				break;
			case PROGRESS_TYPE.STAR:
				list = this.stars;
				break;
			case PROGRESS_TYPE.CROWN:
                list = this.crowns;
                break;
			default:
				list = this.keys;
				break;
		}
        // temp holds the previous award's running threshold, which is where the current step
        // starts.
        int temp = 0;
        float currentProgress = 0f;
        int levelIndex = 0;
        int nextTargetCount = 0;
        bool foundAward = false;
        // Stays true only when every award is unlocked, because the loop only stops early at a
        // locked award, and that award has already cleared this flag.
        bool allAwardsUnlocked = true;
        int currentAwardTargetCount = 0;
        for (int i = 0; i < list.Count; i++)
        {
            Award award = list[i];
            if (!award.isUnlocked)
            {
                allAwardsUnlocked = false;
            }
            currentAwardTargetCount += award.targetCountToUnlock;
            if (!award.isUnlocked)
            {
                if (totalCollected >= currentAwardTargetCount)
                {
                    // Example with thresholds 1, 3 and 6, nothing unlocked, a total of 4 and an
                    // empty queue: the first award is queued and the loop breaks right after. The
                    // result is progress 1, levelCount 0 and targetCount 1.
                    if (!PH.isInArray(award, AwardsData.awardsUnlockedQueue))
                    {
                        AwardsData.awardsUnlockedQueue.Add(award);
                        AwardsData.checkAwardQueue = true;
                        foundAward = true;
                        nextTargetCount = award.targetCountToUnlock;
                    }
                }
                else
                {
                    // Example with thresholds 1, 3 and 6, the first award unlocked and a total of
                    // 2: the second award gives (2 - 1) / (3 - 1) = 0.5, with levelIndex 1 and
                    // nextTargetCount 2.
                    float currentAmount = (float)(totalCollected - temp);
                    float totalAmountTillcurrentTargetCount = (float)(currentAwardTargetCount - temp);
                    currentProgress = currentAmount / totalAmountTillcurrentTargetCount;
                    if (!foundAward)
                    {
                        nextTargetCount = award.targetCountToUnlock;
                    }
                    break;
                }
            }
            // Reached for unlocked awards and for locked ones passed over, so levelIndex counts
            // awards passed. Passing every award leaves it equal to the list size, with progress 0
            // and target 0.
            levelIndex++;
            temp = currentAwardTargetCount;
            if (foundAward)
            {
                break;
            }
        }
        if (foundAward)
        {
            currentProgress = 1f;
            // levelIndex was already moved past the queued award, so it is stepped back to point
            // at it.
            levelIndex--;
        }
        // An empty list yields progress 0, level 0, target 0 and allAwardsUnlocked true.
        ProgressData progressData = new ProgressData(currentProgress, levelIndex, nextTargetCount, allAwardsUnlocked, list.Count);
        return progressData;
    }

    public void addAward(Award award)
    {
        // Counted before the type check, so an award matching none of the four lists still adds to
        // the total.
        totalAwardsCount++;
        if (award.progressType == PROGRESS_TYPE.TROPHY)
        {
            addTrophyAward(award);
        }
        else if (award.progressType == PROGRESS_TYPE.KEY)
        {
            addKeyAward(award);
        }
        else if (award.progressType == PROGRESS_TYPE.STAR)
        {
            addStarAward(award);
        }
        else if (award.progressType == PROGRESS_TYPE.CROWN)
        {
            addCrownAward(award);
        }
    }

    public void addKeyAward(Award award)
    {
        this.keys.Add(award);
    }

    public void addTrophyAward(Award award)
    {
        this.trophies.Add(award);
    }

    public void addStarAward(Award award)
    {
        this.stars.Add(award);
    }

    public void addCrownAward(Award award)
    {
        this.crowns.Add(award);
    }
}

/// <summary>
/// Result of getCurrentProgress. The constructor takes allAwardsUnlocked before
/// possibleAwardsCount, unlike the field order.
/// </summary>
public class ProgressData
{
    public float currentProgress;
    /// <summary>
    /// Position in its list of the award being worked toward, or the list size once every award has
    /// been passed.
    /// </summary>
    public int levelCount;
    /// <summary>
    /// The step size of that award, not its running threshold.
    /// </summary>
    public int targetCount;
    public int possibleAwardsCount;
    public bool allAwardsUnlocked;
    
    public ProgressData(float currentProgress, int levelCount, int targetCount, bool allAwardsUnlocked, int possibleAwardsCount)
    {
        this.currentProgress = currentProgress;
        this.levelCount = levelCount;
        this.targetCount = targetCount;
        this.allAwardsUnlocked = allAwardsUnlocked;
        this.possibleAwardsCount = possibleAwardsCount;
    }
}
