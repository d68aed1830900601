/*
 * Maps level data names to the leaderboard ID strings the score server expects, through a fixed
 * static dictionary and one lookup method. RPServer passes level names through FindLeaderboardID
 * before its score-posting and next-task calls, so every level that reports scores needs an entry
 * here. An unknown name is not an error: it is logged and turned into null.
 */
using System.Collections.Generic;
public static class TeltaVanDemoLeaderboards
{
    /// <summary>
    /// Keys are exact level names, and lookups use the default string comparer, so matching is
    /// ordinal and case-sensitive. Adding a level means adding a new entry with its ID.
    /// </summary>
    private static Dictionary<string, string> leaderboards = new Dictionary<string, string>()
                                                         {
                                                             {"LevelDesertPlanesTanksSoldiers", "f8dd8772-bb46-4cea-ac42-9384672acec7"}
                                                         ,   {"LevelDesertSideMissionLotsOfSoldiers", "9380bc29-91b4-459c-bd97-f1d22c4ddf24"}
                                                         ,   {"LevelDesertTanksGroups", "ca45825d-13bf-4872-9b5f-d05211fe2f48"}
                                                         ,   {"LevelJungleSavingAlliasOnNukeTrucksBridge", "23900502-afd2-400b-88bb-31583cebcb33"}
                                                         ,   {"LevelJungleSavingAlliasThatConstanlySpawnOnBottomOfScreen", "a77b634b-aaf5-4be4-9304-21a6a7765b00"}
                                                         ,   {"LevelJungleSideMissionNukeTrucksOnly", "911d91b5-3502-4b14-b196-f511cb1747cc"}
                                                         ,   {"LevelJungleSubmarines", "32c5a03e-4d48-403e-bfea-a10e6ceec17a"}
                                                         ,   {"LevelNightSavingAlliasFromPoisonOnBridge", "6af138b8-67a2-4e1c-ad8f-75c9fa04dcf5"}
                                                         ,   {"LevelNightShieldGases", "0fe675cb-4c84-448f-b326-153b86474c13"}
                                                         ,   {"LevelNightShieldsAndAlliasSpawningOnRandomSides", "b5c0854d-09eb-441a-8527-4fefd813d0b6"}
                                                         ,   {"LevelNightSideMissionPoisonTrucksOnly", "51187bd0-c139-4a50-910a-691c21429020"}
                                                         ,   {"LevelNightZepelinsAndMIGs", "accef0fd-2d39-4cdb-8d11-8b65e3dbf498"}
                                                         ,   {"LevelSnowAliensAndAllias", "c313ee7c-9e85-41b3-8d3c-bdfd9ad8f0da"}
                                                         ,   {"LevelSnowAlienWalls", "a7734f3d-3441-4f8c-b789-d3e84b57436d"}
                                                         ,   {"LevelSnowNukesAndTowers", "7a0438d2-9e49-474b-91a1-917856e12a26"}
                                                         ,   {"LevelSnowSideMissionKillItWithFire", "23fde45b-a069-45b2-aa28-6d56dbbac4b9"}
                                                         };   public static string FindLeaderboardID(string level)
    {
        string leaderboardID;
        // An unknown name is logged and yields null rather than throwing, so callers receive null
        // as the scoreboard ID.
        if (!leaderboards.TryGetValue(level, out leaderboardID))
        {
            UnityEngine.Debug.Log(string.Format("Leaderboard \"{0}\" does not exist. Make sure the leadeboard is created on web server and that you have the latest list file exported.", level));
            return null;
        }

        // A found ID is returned exactly as stored in the dictionary.
        return leaderboardID;
    }
}
