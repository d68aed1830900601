/*
 * Keeps game settings and progress as tagged entries in one ES2 file, and applies the stored
 * audio, language and display settings. Construct must run first: it sets the static instance,
 * initialises ES2 and builds the settings object that the typed save and read calls pass along,
 * then seeds defaults on a first run and applies the stored values. Every entry is addressed as
 * the file path plus "?tag=" plus a key name, and the public static strings supply most of those
 * names. CreateNewData wipes the file but carries the audio, scanline, language, screen mode and
 * vsync values across the wipe.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SaveData : MonoBehaviour
{
    public int levelScore;
    /// <summary>
    /// Holds the stored "init" flag; it reads as 0 both when the flag is missing and when it was
    /// never written, which is what marks a first run.
    /// </summary>
    int wasInited;

    public string dataName = "data";
    public string bindKey = string.Empty;

    /// <summary>
    /// These key names are instance fields, so as public fields on a MonoBehaviour their values can
    /// be set in the Unity inspector, unlike the static key names below.
    /// </summary>
    public string volumeX = "volumeX";
    public string musicMute = "musicMute";
    public string sfxMute = "sfxMute";
    public string money = "MONEY";
    public string leastExpensiveUpgrade = "leastExpensiveUpgrade";
    public string levelsUnlocked = "levelsUnlocked";

    /// <summary>
    /// Every tag lives in this one file, so deleting it in CreateNewData removes all saved data at
    /// once.
    /// </summary>
    static string path = "test_data_165.txt";

    /// <summary>
    /// Rebuilt by CreateSettings after each ES2.Init; save, saveObject and the read overloads pass
    /// it, while saveList, readList and the Exists checks do not.
    /// </summary>
    ES2Settings settings;

    /// <summary>
    /// Assigned only in Construct, so it stays null until that runs.
    /// </summary>
    public static SaveData instance;

    /// <summary>
    /// The string value, not the field name, is the tag on disk: SCREEN_MODE is stored under
    /// "SCREEN", so changing a value leaves data saved under the old tag unreachable.
    /// </summary>
    public static string ACHIEVEMENT_UNLOCKED = "ACHIEVEMENT_UNLOCKED";
    public static string ACHIEVEMENT_FORCE_UNLOCK = "ACHIEVEMENT_FORCE_UNLOCK";
    public static string BUTTON_FAMILY_INDEX = "BUTTON_FAMILY_INDEX";
    public static string TUTORIAL_INVENTORY = "TUTORIAL_INVENTORY";
    public static string GAME_INTRO_SHOWN = "GAME_INTRO_SHOWN";
    public static string GAME_ENDING_SHOW = "GAME_ENDING_SHOW";
    public static string GAME_ENDING_SHOWN = "GAME_ENDING_SHOWN";
    public static string POWERUP_NEW = "POWERUP_NEW";
    public static string LOCKED_BY_AWARD = "LOCKED_BY_AWARD";
    public static string UNLOCKED_MISSION_BY_AWARD = "UNLOCKED_MISSION_BY_AWARD";
    public static string MUSIC_VOLUME = "MUSIC_VOLUME";
    public static string SFX_VOLUME = "SFX_VOLUME";
    public static string SCREENSHAKE_AMOUNT = "SCREENSHAKE_AMOUNT";
    public static string AUTO_AIM = "AUTO_AIM";
    public static string SCANLINE = "SCANLINE";
    public static string CHOPPER_SKIN_INDEX = "CHOPPER_SKIN_INDEX";
    public static string CHOPPER_SKIN_UNLOCK_INDEX = "CHOPPER_SKIN_UNLOCK_INDEX";
    public static string LAST_SELECTED_MISSION_INDEX = "LAST_SELECTED_MISSION_INDEX";
    public static string HIGHSCORE_ENABLED = "HIGHSCORE_ENABLED";
    public static string STATS_TOTAL_VEHICLES_KILLS = "STATS_TOTAL_VEHICLES_KILLS";
    public static string STATS_TOTAL_DEATHS = "STATS_TOTAL_DEATHS";
    public static string STATS_TOTAL_BULLETS_DEFLECTED = "STATS_TOTAL_BULLETS_DEFLECTED";
    public static string STATS_TOTAL_PLAYTIME = "STATS_TOTAL_PLAYTIME";
    public static string STATS_TOTAL_UPGRADES_UNLOCKED = "STATS_TOTAL_UPGRADES_UNLOCKED";
    public static string STATS_TOTAL_TROPHIES_COLLECTED = "STATS_TOTAL_TROPHIES_COLLECTED";
    public static string STATS_TOTAL_STARS_COLLECTED = "STATS_TOTAL_STARS_COLLECTED";
    public static string STATS_TOTAL_CROWNS_COLLECTED = "STATS_TOTAL_CROWNS_COLLECTED";
    public static string STATS_SURVIVAL_1_HIGHSCORE = "STATS_SURVIVAL_1_HIGHSCORE";
    public static string STATS_SURVIVAL_2_HIGHSCORE = "STATS_SURVIVAL_2_HIGHSCORE";
    public static string STATS_SURVIVAL_3_HIGHSCORE = "STATS_SURVIVAL_3_HIGHSCORE";
    public static string STATS_SURVIVAL_4_HIGHSCORE = "STATS_SURVIVAL_4_HIGHSCORE";
    public static string PLAYED_SCORE_MODE = "PLAYED_SCORE_MODE";
    public static string LANGUAGE = "LANGUAGE";
    public static string TEXT_SPEED = "TEXT_SPEED";
    public static string SAVE_DATA_SLOT = "SAVE_DATA_SLOT";
    public static string SCREEN_MODE = "SCREEN";
    public static string V_SYNC = "V_SYNC";
    public static string RESOLUTION = "RESOLUTION";
    public static string SHADING_QUALITY = "SHADING_QUALITY";
    public static string OVERALL_QUALITY = "OVERALL_QUALITY";
    public static string VIBRATION = "VIBRATION";
    public static string NEW_MISSION_UNLOCKED_VOICE_PLAYED = "NEW_MISSION_UNLOCKED_VOICE_PLAYED";
    public static string AWARD = "AWARD";
    public static string AWARD_UNLOCKED = "AWARD_UNLOCKED";
    public static string achievementsUnlockedCount = "achievementsUnlockedCount";
    public static string FINISHED = "FINISHED";
    public static string END_MESSAGE = "END_MESSAGE";
    public static string INTRO_MESSAGE = "INTRO_MESSAGE";
    public static string EQUIPPED_HELICOPTER = "EQUIPPED_HELICOPTER";
    public static string RANK_EXP = "RANK_EXP";
    /// <summary>
    /// Upgrade level tags use spaced strings such as "LASER CANNON"; renaming one loses any level
    /// already saved under it.
    /// </summary>
    public static string MINIGUN_LEVEL = "MINIGUN";
    public static string LASER_LEVEL = "LASER CANNON";
    public static string MISSILES_LEVEL = "MISSILES";     
    public static string GRENADES_LEVEL = "MINE HOCKEY KIT";
    public static string SHOTGUN_LEVEL = "SHOTGUN";
    public static string LIGHTNING_LEVEL = "LIGHTNING CANNON";    
    public static string CAMERA_SCROLL_MAP = "CAMERA_SCROLL_MAP";
    public static string PROGRESSION_STATE_SHOWED = "PROGRESSION_STATE_SHOWED";
    public static string PROGRESSION_STATE_UNLOCKED = "PROGRESSION_STATE_UNLOCKED";
    public static string PROGRESSION_STATE_FINISHED = "PROGRESSION_STATE_FINISHED";
    public static string PROGRESSION_STATE_AUTO_UNLOCKED = "PROGRESSION_STATE_AUTO_UNLOCKED";
    public static string HIGHSCORE_KEYS_COUNT = "HIGHSCORE_KEYS_COUNT";
    public static string HIGHSCORE_KEYS_COUNT_LAST = "HIGHSCORE_KEYS_COUNT_LAST";
    public static string HIGHSCORE_TROPHIES_COUNT = "HIGHSCORE_TROPHIES_COUNT";
    public static string HIGHSCORE_TROPHIES_COUNT_LAST = "HIGHSCORE_TROPHIES_COUNT_LAST";
    public static string HIGHSCORE_STARS_COUNT = "HIGHSCORE_STARS_COUNT";
    public static string HIGHSCORE_STARS_COUNT_LAST = "HIGHSCORE_STARS_COUNT_LAST";
    public static string HIGHSCORE_CROWNS_COUNT = "HIGHSCORE_CROWNS_COUNT";
    public static string HIGHSCORE_CROWNS_COUNT_LAST = "HIGHSCORE_CROWNS_COUNT_LAST";
    public static string TOTAL_KEYS = "TOTAL_KEYS";
    public static string TOTAL_KEYS_LAST = "TOTAL_KEYS_LAST";
    public static string TOTAL_TROPHIES = "TOTAL_TROPHIES";
    public static string TOTAL_TROPHIES_LAST = "TOTAL_TROPHIES_LAST";
    public static string TOTAL_STARS = "TOTAL_STARS";
    public static string TOTAL_STARS_LAST = "TOTAL_STARS_LAST";
    public static string TOTAL_CROWNS = "TOTAL_CROWNS";
    public static string TOTAL_CROWNS_LAST = "TOTAL_CROWNS_LAST";
    public static string TREASURE_INDEX = "TREASURE_INDEX";
    public static string STORY_READ = "STORY_READ";
    public static string SUPER_LEVEL = "SUPER";
    public static string SPREAD_LEVEL = "SPREAD";
    public static string HEALTHPACK_LEVEL = "HEALTHPACK";
    public static string DRON_LEVEL = "DRON";
    public static string NUKE_LEVEL = "NUKE";
    public static string PROPELER_LEVEL = "PROPELER";
    public static string SPECIALSPEED_LEVEL = "SPECIAL CHARGE SPEED";
    public static string SPECIALMAX_LEVEL = "MAX SPECIAL";
    public static string AIMSPEED_LEVEL = "AIMING SPEED";
    public static string AMMOMAX_LEVEL = "MAX AMMO";
    public static string HEALTHMAX_LEVEL = "MAX HEALTH";
    public static string HEALTHREGEN_LEVEL = "HEALTH REGEN";
    public static string MOVESPEED_LEVEL = "COPTER'S SPEED";
    public static string MAGNET_LEVEL = "MAGNET STRENGTH";
    public static string MONEYBONUS_LEVEL = "MONEY_BONUS_LEVEL";
    public static string PROPELER_SPREAD_LEVEL = "PROPELER SPREAD LEVEL";
    public static string RADAR_LEVEL = "RADAR_LEVEL";
    public static string EQUIPPED_UPGRADES = "EQUIPPED_UPGRADES";
  
    public static string HELICOPTER_SCREEN_SCROLL = "HELICOPTER_SCREEN_SCROLL";

    public static string LEVEL_UNLOCKED_ANIMATION = "LEVEL_UNLOCKED_ANIMATION";
    public static string HELICOPTER_PAID_AMOUNT = "HELICOPTER_PAID_AMOUNT";
    public static string UPGRADE_UNLOCKED_NOTIFICATION = "UPGRADE_UNLOCKED_NOTIFICATION";

	public static string TOTAL_SCORE = "TOTAL_SCORE";
    public static string LEVEL_RANK = "LEVEL_RANK";
    public static string MAX_SURVIVAL_LEVEL_REACHED  = "MAX_SURVIVAL_LEVEL_REACHED";
    public static string MAX_SURVIVAL_SCORETARGET_ACHIEVED = "MAX_SURVIVAL_SCORETARGET_ACHIEVED";
    public static string HELICOPTER_UNLOCKED = "HELICOPTER_UNLOCKED";
    public static string HELICOPTER_JUST_UNLOCKED = "HELICOPTER_JUST_UNLOCKED";

    public void Construct()
    {
        instance = this;

        // ES2 is initialised and settings built before the first read, since read passes settings
        // to ES2.LoadObject.
        ES2.Init();

        CreateSettings();

        // read returns default(int) when the tag is absent, so a fresh file gives 0 here.
        wasInited = read<int>("init");

        if (wasInited == 0)
        {
            // First run only: write starting progression, then the default audio, screenshake,
            // auto-aim and scanline values.
            resetData();

            save(MUSIC_VOLUME, 1.0f);
            save(SFX_VOLUME, 1.0f);
            save(SCREENSHAKE_AMOUNT, 0.5f);
            save(AUTO_AIM, 0.0f);
			save(SCANLINE, 0.2f);
        }
		
		// On a first run these tags were never written, so each read gives 0: language index 0,
		// fullscreen, VSYNC 1 and QualityLevel 4.
		setLanguage(read<int>(LANGUAGE));
		setSaveDataSlot(read<int>(SAVE_DATA_SLOT));		
		setFullScreenWindowedMode(read<int>(SCREEN_MODE));
		setVSYNC(read<int>(V_SYNC));
		setQualitySettings(read<int>(OVERALL_QUALITY));

        // Written after each Construct so the next launch skips the reset branch.
        save("init", 1);
        iniData();
    }

    void CreateSettings()
    {
        settings = new ES2Settings(path);
    }

    /// <summary>
    /// The parameter shadows the dataName field; the check uses only the tag passed in.
    /// </summary>
    public bool doesSaveDataExists(string dataName)
    {
        return ES2.Exists(path + "?tag=" + dataName);
    }

    public void saveList<T>(string name, List<T> list)
    {
        ES2.Save(list,path + "?tag=" + name);
    }

    public List<T> readList<T>(string name)
    {
        return ES2.LoadList<T>(path + "?tag=" + name);
    }

    public void saveObject(string name, object data)
    {
        ES2.Save(data, path + "?tag=" + name, settings);
    }

    public void save<T>(string name, T data)
    {
        ES2.Save(data, path + "?tag=" + name, settings);
    }

    /// <summary>
    /// Returns the stored object without an existence check or type conversion.
    /// </summary>
    public object read(string name)
    {
        return ES2.LoadObject(path + "?tag=" + name, settings);        
    }

    /// <summary>
    /// When the tag is missing, success is false and default(T) is returned; otherwise the stored
    /// object goes through Convert.ChangeType, so a stored 1.0f read as int gives 1.
    /// </summary>
    public T read<T>(string dataName, out bool success)
    {
        T value = default(T);
        if (ES2.Exists(path + "?tag=" + dataName))
        {
            value = (T)Convert.ChangeType(ES2.LoadObject(path + "?tag=" + dataName, settings),typeof(T));
            success = true;
        }
        else
           success = false;

        return value;
    }

    /// <summary>
    /// Same as the overload above without the success flag: a missing tag yields 0, false or null,
    /// so read&lt;bool&gt;(musicMute) on a fresh file gives false and music stays unmuted.
    /// </summary>
    public T read<T>(string dataName) where T : IConvertible
    {
        T value = default(T);
        if (ES2.Exists(path + "?tag=" + dataName))
        {   
            value = (T)Convert.ChangeType(ES2.LoadObject(path + "?tag=" + dataName, settings), typeof(T));
        }

        return value;
    }

    public void ResetQuests()
    {
    }

    /// <summary>
    /// Values to keep are read before the delete, because afterwards every read returns its
    /// default.
    /// </summary>
    public void CreateNewData()
    {
        float musicVolume = read<float>(MUSIC_VOLUME);
        float sfxVolume = read<float>(SFX_VOLUME);
        int language = read<int>(LANGUAGE);
        int fullscreenIndex = read<int>(SCREEN_MODE);
        int vSYNCIndex = read<int>(V_SYNC);        
		float scanLine = read<float>(SCANLINE);        
		
		ES2.Delete(path);

        // ES2 is initialised again and settings rebuilt, matching the order in Construct.
        ES2.Init();

        CreateSettings();               

        // resetData writes progression only; the kept values are written back right after it.
        resetData();
       
        save(MUSIC_VOLUME, musicVolume);
        save(SFX_VOLUME, sfxVolume);
		save(SCANLINE, scanLine);
        save(LANGUAGE, language);
        save(SCREEN_MODE, fullscreenIndex);
        save(V_SYNC, vSYNCIndex);

        setLanguage(language);        
        // Screen mode and vsync are applied from the values read before the delete.
        setFullScreenWindowedMode(fullscreenIndex);
        setVSYNC(vSYNCIndex);
		
        // Screenshake and auto-aim go back to their defaults instead of being carried over.
        save(SCREENSHAKE_AMOUNT, 0.5f);
        save(AUTO_AIM, 0.0f);
		
		// SAVE_DATA_SLOT and OVERALL_QUALITY were not carried over and resetData does not write
		// them, so both read as 0; quality index 0 sets QualityLevel 4.
		setSaveDataSlot(read<int>(SAVE_DATA_SLOT));
		setQualitySettings(read<int>(OVERALL_QUALITY));		
		iniData();

        SoundManager.StopSFX();

        // Rewrites the init flag, which the delete removed, so Construct will not reset the data
        // again.
        save("init", 1);
    }

    void iniData()
    {
        // volumeX starts at 0.5 from resetData; the mute flags read as false when never saved.
        SoundManager.SetVolume(read<float>(volumeX));

        if (read<bool>(musicMute))
        {
            SoundManager.MuteMusic(true);
        }
        else
        {
            SoundManager.MuteMusic(false);
        }

        if (read<bool>(sfxMute))
        {
            SoundManager.MuteSFX(true);
        }
        else
        {
            SoundManager.MuteSFX(false);
        }        
    }
	
	public void forceSave()
    {
        
    }	
	
	public void setLanguage(int index)
    {
		TXT.setLanguageByIndex(index);
    }
	
	public void setSaveDataSlot(int index)
    {
    }
	
	/// <summary>
	/// Index 0, which is also what a missing tag reads as, means fullscreen; any other value means
	/// windowed.
	/// </summary>
	public void setFullScreenWindowedMode(int index)
    {
        if (index == 0)
		{
			GameSettings.Fullscreen = true;
        }
		else
		{
			GameSettings.Fullscreen = false;
        }
    }
	
	/// <summary>
	/// The mapping is inverted: index 0 sets VSYNC to 1 and any other index sets it to 0.
	/// </summary>
	public void setVSYNC(int index)
    {
        if (index == 0)
        {
            GameSettings.VSYNC =  1;
        }
        else
        {
			GameSettings.VSYNC = 0;
        }
    }
	
	
    /// <summary>
    /// VSYNC is captured first and restored last, so whatever the quality assignment does to
    /// GameSettings.VSYNC, the value set by setVSYNC is kept; indices 0, 1 and 2 map to
    /// QualityLevel 4, 2 and 0, and any other index leaves QualityLevel unchanged.
    /// </summary>
    public void setQualitySettings(int index)
    {
		int vsyncIndex = GameSettings.VSYNC;
		
        if (index == 0)
        {
            GameSettings.QualityLevel = 4;
        }
        if(index == 1)
        {
            GameSettings.QualityLevel = 2;
        }
        if (index == 2)
        {
            GameSettings.QualityLevel = 0;
        }
		
		GameSettings.VSYNC = vsyncIndex;
    }
	
	/// <summary>
	/// The caller chooses the tag; the matching read returns 0 when that tag was never saved.
	/// </summary>
	public void saveButtonsFamilySelectedIndex(string saveName, int index)
    {
        save(saveName,index);
    }

    public int readButtonsFamilySelectedIndex(string saveName)
    {
        return read<int>(saveName);
    }

    /// <summary>
    /// Resets the global elapsed time and awards, then writes starting values for progression and
    /// upgrades; audio mute, language and display tags are left for the callers to write.
    /// </summary>
    public void resetData()
    {
        FlxState.globalTotalTimeElapsed = 0;

        AwardsData.Reset();

		save(levelsUnlocked, 0);
        save(money, 0);
        save(volumeX, 0.5f);
		save(leastExpensiveUpgrade, 7);
		save(MINIGUN_LEVEL, 0);
		save(LASER_LEVEL, 0);
		save(MISSILES_LEVEL, 0);
		save(GRENADES_LEVEL, 0);
		save(SHOTGUN_LEVEL, 0);
		save(LIGHTNING_LEVEL, 0);
		save(SUPER_LEVEL, 0);
		save(SPREAD_LEVEL, 0);
		save(HEALTHPACK_LEVEL, 0);
		save(DRON_LEVEL, 0);
		save(NUKE_LEVEL, 0);
		save(PROPELER_LEVEL, 0);
		save(SPECIALSPEED_LEVEL, 0);
		save(SPECIALMAX_LEVEL, 0);
		save(AIMSPEED_LEVEL, 0);
		save(AMMOMAX_LEVEL, 0);
		save(HEALTHMAX_LEVEL, 0);
		save(MOVESPEED_LEVEL, 0);
		save(MAGNET_LEVEL, 0);
		save(MONEYBONUS_LEVEL, 0);
		// Unlike the other upgrade levels, propeller spread starts at 1.
		save(PROPELER_SPREAD_LEVEL, 1);
		save(RADAR_LEVEL, 0);

		save(RANK_EXP, 0);
		save(END_MESSAGE, 0);
		save(INTRO_MESSAGE, 0);
	
		save(achievementsUnlockedCount, string.Empty);
		
		save(LEVEL_UNLOCKED_ANIMATION, 0);
        save(TOTAL_TROPHIES, 0);

        save(HELICOPTER_SCREEN_SCROLL, 10);
       
        // Starting helicopter stored by id string.
        save(EQUIPPED_HELICOPTER, "heli_map_trainer");
    }

	void Start ()
    {
    }

    void update ()
    {
    }
}
