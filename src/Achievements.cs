/*
 * Tracks Steam achievements by name and keeps each one's unlocked and retry flags in SaveData.
 * init builds the list, and each Achievement reads its two saved flags as it is created, so
 * SaveData.instance must exist before init runs. Until init has run, lookups return null and sends
 * do nothing. SendAchievement sets the achievement on Steam and stores stats. If storing fails, it
 * saves a retry flag, and checkUnlocks later uses that flag to send again.
 */
using Steamworks;
using System.Collections.Generic;
using UnityEngine;

public class Achievements
{
    // Progression
    public static string ACHIEVEMENT_ZHANG = "ACHIEVEMENT_ZHANG";
    public static string ACHIEVEMENT_HAMMERHEAD = "ACHIEVEMENT_HAMMERHEAD";
    public static string ACHIEVEMENT_COLONEL = "ACHIEVEMENT_COLONEL";
    public static string ACHIEVEMENT_XARTRAX = "ACHIEVEMENT_XARTRAX";
    public static string ACHIEVEMENT_UPGRADES_15 = "ACHIEVEMENT_UPGRADES_15";
    public static string ACHIEVEMENT_SCORE_MODE_UNLOCKED = "ACHIEVEMENT_SCORE_MODE_UNLOCKED";

    // Achievements
    public static string ACHIEVEMENT_CROWNS_5_ANY = "ACHIEVEMENT_CROWNS_5_ANY";
    public static string ACHIEVEMENT_HARD_MISSION_TROPHY_3 = "ACHIEVEMENT_HARD_MISSION_TROPHY_3";
    public static string ACHIEVEMENT_CROWNS_25 = "ACHIEVEMENT_CROWNS_25";
    public static string ACHIEVEMENET_TROPHIES_30 = "ACHIEVEMENET_TROPHIES_30";
    public static string ACHIEVEMENT_SKULLS_3_ANY = "ACHIEVEMENT_SKULLS_3_ANY";
    public static string ACHIEVEMENT_SKULLS_10 = "ACHIEVEMENT_SKULLS_10";

    /**
     *  Stores all possible achievements that can be sent. Used to send achievements that
     *  failed to send due to issues connecting with steam.
     **/
    static List<Achievement> achievements = new List<Achievement>();

    /// <summary>
    /// Does nothing for an unknown name, for an achievement already unlocked, or while RPServer
    /// reports no Steam connection. In that last case no retry flag is saved either, so
    /// checkUnlocks won't pick it up later.
    /// </summary>
    public static void SendAchievement(string achievementName)
    {
        Achievement ach = GetAchievement(achievementName);

        if (ach != null && !ach.isUnlocked && RPServer.isConnectedToSteam) // Make sure it's not already unlocked
        {
            SteamUserStats.SetAchievement(achievementName); // Trigger the achievement on Steam's end.

            // Check if the achievement was sent successfully, and flag it so we can attempt to send it later if we weren't able to now.
            bool wasSent = SteamUserStats.StoreStats();
            // Success sets unlocked to 1 and clears the retry flag, in memory and in the save, so
            // checkUnlocks stops resending. Failure saves retry as 1, so the attempt survives a
            // restart.
            if (wasSent)
            {
                ach.isUnlocked = true;
                SaveData.instance.save(SaveData.ACHIEVEMENT_UNLOCKED + ach.name, 1);
                SaveData.instance.save(SaveData.ACHIEVEMENT_FORCE_UNLOCK + ach.name, 0);
                ach.forceUnlockNextTime = false;
            } else
            {
                SaveData.instance.save(SaveData.ACHIEVEMENT_FORCE_UNLOCK+ach.name,  1);
                ach.forceUnlockNextTime = true;
            }

            Debug.Log("Sending achievement successful: " + wasSent);
            Debug.Log(achievementName);
        }
    }

    /**
     *  Gets an achievement with the provided name, or null if one isn't found.
     **/
    public static Achievement GetAchievement(string name)
    {
        // Linear search by exact, case-sensitive string match. The first match wins.
        foreach(Achievement ach in achievements)
        {
            if(ach.name == name)
            {
                return ach;
            }
        }

        // Not found
        return null;
    }


    /// <summary>
    /// Retries each achievement whose earlier send failed. Every retry still passes through
    /// SendAchievement's connection and unlocked checks.
    /// </summary>
    public static void checkUnlocks()
    {
        for(int i=0;i<achievements.Count;i++)
        {
            Achievement ach = achievements[i];
            if(ach.forceUnlockNextTime)
            {
                SendAchievement(ach.name);
            }
        }
    }


    public static void init()
    {
        // Replaces the list rather than adding to it, so calling init again rebuilds every entry
        // from the saved flags.
        achievements = new List<Achievement>();

        defineAchievement(ACHIEVEMENT_ZHANG);
        defineAchievement(ACHIEVEMENT_HAMMERHEAD);
        defineAchievement(ACHIEVEMENT_COLONEL);
        defineAchievement(ACHIEVEMENT_XARTRAX);
        defineAchievement(ACHIEVEMENT_UPGRADES_15);
        defineAchievement(ACHIEVEMENT_SCORE_MODE_UNLOCKED);

        defineAchievement(ACHIEVEMENT_CROWNS_5_ANY);
        defineAchievement(ACHIEVEMENT_SKULLS_3_ANY);
        defineAchievement(ACHIEVEMENT_HARD_MISSION_TROPHY_3);
        defineAchievement(ACHIEVEMENT_CROWNS_25);
        defineAchievement(ACHIEVEMENT_SKULLS_10);
        defineAchievement(ACHIEVEMENET_TROPHIES_30);
    }

    private static Achievement defineAchievement(string name)
    {
        Achievement ach = new Achievement(name);
        achievements.Add(ach);
        return ach;
    }
}

public class Achievement
{
    public string name;
    public bool isUnlocked;
    public bool forceUnlockNextTime;

    public Achievement(string name)
    {
        this.name = name;
        // Each flag counts as set only when the saved int is exactly 1. Any other stored value
        // reads as false.
        isUnlocked = SaveData.instance.read<int>(SaveData.ACHIEVEMENT_UNLOCKED + name) == 1;
        forceUnlockNextTime = SaveData.instance.read<int>(SaveData.ACHIEVEMENT_FORCE_UNLOCK + name) == 1;
    }
}
