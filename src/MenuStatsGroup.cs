/*
 * Shows lifetime statistics, one line each. Each line is made by a getter that joins a localized
 * label with a saved counter or with totals held in static fields of UpgradesInventoryList and
 * LevelSelectionScreen. Construct creates the lines with the heading helper and recolors them
 * white. Open rebuilds every line from current values through setStats, and update re-renders the
 * playtime line every frame so it keeps counting.
 */
using UnityEngine;
using UnityEngine.UI;
using Flixel;

public class MenuStatsGroup : MenuGroup
{
    /// <summary>
    /// Assigned the same GameText as statsPlaytimeTexts in Construct, so update and setStats write
    /// to one object.
    /// </summary>
    private GameText totalPlayTimeText;
    private GameText statsKillsText;
    private GameText statsDeflectsText;
    private GameText statsDeathsText;
    private GameText statsPlaytimeTexts;
    private GameText statsUpgradesText;
    private GameText statsTrophiesText;
    private GameText statsStarsText;
    private GameText statsCrownsText;
    private GameText statsCompletionText;

    public void Construct(int currentPosition, bool isInGame)
    {
        base.Construct(currentPosition, isInGame);

        addMenuTitle(TXT.Get(TXT.SETTINGS_MENU_NAME_STATS));

        // Extra gap for each line, making the step 28 + 6 = 34 px.
        int funnyNumber = 6;

        statsKillsText = addFamilyButtonsTitle(getKillsText(), funnyNumber);
        statsKillsText.color = 0xFFFFFF;
        statsDeflectsText = addFamilyButtonsTitle(getDeflectsText(), funnyNumber);
        statsDeflectsText.color = 0xFFFFFF;
        statsDeathsText = addFamilyButtonsTitle(getDeathsText(), funnyNumber);
        statsDeathsText.color = 0xFFFFFF;

        statsPlaytimeTexts
        = totalPlayTimeText = addFamilyButtonsTitle(getPlaytimeText(), funnyNumber);
        totalPlayTimeText.color = 0xFFFFFF;
        statsUpgradesText = addFamilyButtonsTitle(getUpgradesText(), funnyNumber);
        statsUpgradesText.color = 0xFFFFFF;
        statsTrophiesText = addFamilyButtonsTitle(getTrophiesText(), funnyNumber);
        statsTrophiesText.color = 0xFFFFFF;
        statsStarsText = addFamilyButtonsTitle(getStarsText(), funnyNumber);
        statsStarsText.color = 0xFFFFFF;
        statsCrownsText = addFamilyButtonsTitle(getCrownsText(), funnyNumber);
        statsCrownsText.color = 0xFFFFFF;
        statsCompletionText = addFamilyButtonsTitle(getCompletionText(), funnyNumber);
        statsCompletionText.color = 0xFFFFFF;
    }

    private string getKillsText()
    {
        // Read from saveData on every call, so a refresh picks up counters saved since the page
        // was built.
        return TXT.Get(TXT.SETTINGS_STATS_KILLS) + ": " + saveData.read<int>(SaveData.STATS_TOTAL_VEHICLES_KILLS);
    }

    private string getDeflectsText()
    {
        return TXT.Get(TXT.SETTINGS_STATS_DEFLECTS) + ": " + saveData.read<int>(SaveData.STATS_TOTAL_BULLETS_DEFLECTED);
    }

    private string getDeathsText()
    {
        return TXT.Get(TXT.SETTINGS_STATS_DEATHS) + ": " + saveData.read<int>(SaveData.STATS_TOTAL_DEATHS);
    }

    private string getPlaytimeText()
    {
        // The global elapsed time in seconds, formatted as hours, minutes and seconds.
        return TXT.Get(TXT.SETTINGS_STATS_PLAYTIME) + ": " + UString.formatSecondsToHMS(FlxState.globalTotalTimeElapsed);
    }

    private string getUpgradesText()
    {
        // Shown as unlocked/total, both taken from static counters.
        return TXT.Get(TXT.SETTINGS_STATS_UPGRADES) + ": " + UpgradesInventoryList.TOTAL_UPGRADES_UNLOCKED + "/" + UpgradesInventoryList.TOTAL_UPGRADES;
    }

    private string getTrophiesText()
    {
        return TXT.Get(TXT.SETTINGS_STATS_TROPHIES) + ": " + LevelSelectionScreen.TOTAL_TROPHIES_COLLECTED + "/" + LevelSelectionScreen.TOTAL_TROPHIES_POSSIBLE;
    }

    private string getStarsText()
    {
        return TXT.Get(TXT.SETTINGS_STATS_CROWNS) + ": " + LevelSelectionScreen.TOTAL_STARS_COLLECTED + "/" + LevelSelectionScreen.TOTAL_STARS_POSSIBLE;
    }

    private string getCrownsText()
    {
        return TXT.Get(TXT.QUEST_SKULLS).ToUpper() + ": " + LevelSelectionScreen.TOTAL_CROWNS_COLLECTED + "/" + LevelSelectionScreen.TOTAL_CROWNS_POSSIBLE;
    }

    private string getCompletionText()
    {
        // Adds up trophies, stars and crowns collected, divides by the total possible, and rounds
        // the percentage to 2 decimals. For example, 35 collected out of 70 gives 50%. Because
        // 100f makes this a float division, totals of zero produce NaN instead of throwing.
        return TXT.Get(TXT.SETTINGS_STATS_COMPLETION) + ": " + UMath.roundToXDecimalPlaces(100f * (LevelSelectionScreen.TOTAL_TROPHIES_COLLECTED + LevelSelectionScreen.TOTAL_STARS_COLLECTED + LevelSelectionScreen.TOTAL_CROWNS_COLLECTED) / (LevelSelectionScreen.TOTAL_TROPHIES_POSSIBLE + LevelSelectionScreen.TOTAL_STARS_POSSIBLE + LevelSelectionScreen.TOTAL_CROWNS_POSSIBLE), 2) + "%";
    }

    /// <summary>
    /// Rewrites every line from the getters so the page reflects the current save and totals.
    /// </summary>
    private void setStats()
    {
        statsKillsText.text = getKillsText();
        statsDeflectsText.text = getDeflectsText();
        statsDeathsText.text = getDeathsText();
        
        statsPlaytimeTexts.text = getPlaytimeText();
        statsUpgradesText.text = getUpgradesText();
        statsTrophiesText.text = getTrophiesText();
        statsStarsText.text = getStarsText();
        statsCrownsText.text = getCrownsText();
        statsCompletionText.text = getCompletionText();
    }

    public override void Open()
    {
        // setStats runs even if base.Open returned early, because the base method only skips its
        // own steps.
        base.Open();

        setStats();
    }

    public override void update()
    {
        base.update();

        // Rebuilt every frame, including the opening frame that the base update returns from
        // early.
        totalPlayTimeText.text = TXT.Get(TXT.SETTINGS_STATS_PLAYTIME) + ": " + UString.formatSecondsToHMS(FlxState.globalTotalTimeElapsed);
    }
}
