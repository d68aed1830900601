/*
 * Holds seven static text tables, one per language, plus a reference to the one in use, shared by
 * the whole program. setLanguage only repoints currentLanguageTextsList, so a switch copies
 * nothing and every later Get reads the new table. init reads the stored language and
 * setLanguageByIndex also writes it, and both go through setLanguage. The block of static strings
 * at the end gives callers named keys to pass to Get.
 */
using System.Collections.Generic;

/// <summary>
/// Interface text in every language. Init.ParseAllText fills the tables through add; Get reads the
/// current table, falls back to English and then to the key itself, so a text that is already
/// translated passes through unchanged.
/// </summary>
public class TXT
{
	/// <summary>
	/// Every table starts empty; the English one also serves as the fallback Get reads whenever the
	/// current table lacks a key.
	/// </summary>
	public static Dictionary<string, string> englishLanguageTextsList = new Dictionary<string, string>();
	public static Dictionary<string, string> germanLanguageTextsList = new Dictionary<string, string>();
	public static Dictionary<string, string> russianLanguageTextsList = new Dictionary<string, string>();
	public static Dictionary<string, string> spanishLanguageTextsList = new Dictionary<string, string>();
	public static Dictionary<string, string> frenchLanguageTextsList = new Dictionary<string, string>();
	public static Dictionary<string, string> chineseLanguageTextsList = new Dictionary<string, string>();
	public static Dictionary<string, string> japaneseLanguageTextsList = new Dictionary<string, string>();

	/// <summary>
	/// Refers to the same Dictionary object as one of the tables above, not a copy, so entries
	/// added to that table after setLanguage still show through Get. It has to stay below
	/// englishLanguageTextsList: static field initializers run in textual order, and placed higher
	/// it would start out null and Get would throw a NullReferenceException until init runs.
	/// </summary>
	public static Dictionary<string, string> currentLanguageTextsList = englishLanguageTextsList;

	/// <summary>
	/// Added to every FlxText size on top of the text's own fontSizeAdd.
	/// </summary>
	public static float FontSizeAdd = 0f;

	/// <summary>
	/// A key given twice keeps the later value.
	/// </summary>
	public static void add(string key, string text, Dictionary<string, string> list)
	{
		// Writes only into the table passed in and never touches currentLanguageTextsList; the
		// indexer adds a new key or overwrites an old one without throwing.
		list[key] = text;
	}

	/// <summary>
	/// Picks the table of the language stored in the save data.
	/// </summary>
	public static void init()
	{
		// init only reads the save and never writes it back. A stored index that matches none of
		// the checks in setLanguage still yields a working table, English.
		setLanguage(SaveData.instance.read<int>(SaveData.LANGUAGE));
	}

	/// <summary>
	/// index is one of the Const.LANGUAGE_* values; it is stored so the next start uses it too.
	/// </summary>
	public static void setLanguageByIndex(int index)
	{
		// The table is switched before the index is saved, so Get already returns the new language
		// when the save call runs.
		setLanguage(index);
		SaveData.instance.save(SaveData.LANGUAGE, index);
	}

	/// <summary>
	/// Only the reference that Get reads changes; strings that Get returned earlier stay in the old
	/// language until a caller fetches them again.
	/// </summary>
	private static void setLanguage(int index)
	{
		// Tested one constant at a time; the final else takes English and every other value, so an
		// unknown index never leaves the reference null.
		if (index == Const.LANGUAGE_GERMAN)
		{
			currentLanguageTextsList = germanLanguageTextsList;
		}
		else if (index == Const.LANGUAGE_SPANISH)
		{
			currentLanguageTextsList = spanishLanguageTextsList;
		}
		else if (index == Const.LANGUAGE_RUSSIAN)
		{
			currentLanguageTextsList = russianLanguageTextsList;
		}
		else if (index == Const.LANGUAGE_FRENCH)
		{
			currentLanguageTextsList = frenchLanguageTextsList;
		}
		else if (index == Const.LANGUAGE_CHINESE)
		{
			currentLanguageTextsList = chineseLanguageTextsList;
		}
		else if (index == Const.LANGUAGE_JAPANESE)
		{
			currentLanguageTextsList = japaneseLanguageTextsList;
		}
		else
		{
			currentLanguageTextsList = englishLanguageTextsList;
		}
	}

	/// <summary>
	/// Lookup order: current table, then English, then the key itself. Example: with German current
	/// and HUD_SCORE present only in English, the English text comes back; with it in neither
	/// table, the result is "HUD_SCORE".
	/// </summary>
	public static string Get(string key)
	{
		string text;
		// Dictionary.TryGetValue throws ArgumentNullException for a null key, so key must not be
		// null.
		if (currentLanguageTextsList.TryGetValue(key, out text))
		{
			return text;
		}
		// When English is current, this second lookup repeats the first and misses again, leaving
		// the key as the result.
		if (englishLanguageTextsList.TryGetValue(key, out text))
		{
			return text;
		}
		// Because every constant below holds its own name, a missing text shows up on screen as
		// the constant's name, which makes gaps in a table easy to spot.
		return key;
	}

	// Keys of the "all texts" data file; each constant holds its own name.
	public static string BUTTON_NAME_CLAIM = "BUTTON_NAME_CLAIM";
	/// <summary>
	/// Each value must match the key in the text data exactly, since Get finds entries by string
	/// equality; a changed value no longer finds its entry and Get hands back the value itself.
	/// </summary>
	public static string BUTTON_NAME_MAIN_MISSION = "BUTTON_NAME_MAIN_MISSION";
	public static string BUTTON_NAME_SCORE_MODE = "BUTTON_NAME_SCORE_MODE";
	/// <summary>
	/// Keys ending in _PART_1, _PART_2 or _PART_3 are separate entries; Get resolves each on its
	/// own, so every part needs its own call.
	/// </summary>
	public static string CLIMB_LEADERBOARDS_GOAL_TEXT_BEAT_OWN_RECORD_PART_1 = "CLIMB_LEADERBOARDS_GOAL_TEXT_BEAT_OWN_RECORD_PART_1";
	public static string CLIMB_LEADERBOARDS_GOAL_TEXT_BEAT_OWN_RECORD_PART_2 = "CLIMB_LEADERBOARDS_GOAL_TEXT_BEAT_OWN_RECORD_PART_2";
	public static string CLIMB_LEADERBOARDS_GOAL_TEXT_PART_1 = "CLIMB_LEADERBOARDS_GOAL_TEXT_PART_1";
	public static string CLIMB_LEADERBOARDS_GOAL_TEXT_PART_2 = "CLIMB_LEADERBOARDS_GOAL_TEXT_PART_2";
	public static string CLIMB_LEADERBOARDS_GOAL_TEXT_PART_3 = "CLIMB_LEADERBOARDS_GOAL_TEXT_PART_3";
	public static string CLIMB_THE_LEADERBOARDS = "CLIMB_THE_LEADERBOARDS";
	/// <summary>
	/// The CREDITS_ keys are sorted by name; order has no effect on lookup, since each field is
	/// read by name.
	/// </summary>
	public static string CREDITS_ADDITIONAL_ART = "CREDITS_ADDITIONAL_ART";
	public static string CREDITS_ANIMATORS = "CREDITS_ANIMATORS";
	public static string CREDITS_ART_DIRECTION = "CREDITS_ART_DIRECTION";
	public static string CREDITS_ART_DIRECTION_TIPS = "CREDITS_ART_DIRECTION_TIPS";
	public static string CREDITS_AWESOME_COMMUNITY = "CREDITS_AWESOME_COMMUNITY";
	public static string CREDITS_BEST_FRAMEWORK = "CREDITS_BEST_FRAMEWORK";
	public static string CREDITS_COMMUNITY = "CREDITS_COMMUNITY";
	public static string CREDITS_DIRECTION = "CREDITS_DIRECTION";
	public static string CREDITS_ENGINE_UI = "CREDITS_ENGINE_UI";
	public static string CREDITS_FORUMS = "CREDITS_FORUMS";
	public static string CREDITS_FOR_PROGRAMMING_SUPPORT = "CREDITS_FOR_PROGRAMMING_SUPPORT";
	public static string CREDITS_FUND_START = "CREDITS_FUND_START";
	public static string CREDITS_GAMEPAD_IMPLEMENTATION = "CREDITS_GAMEPAD_IMPLEMENTATION";
	public static string CREDITS_GAMEPLAY_PROGRAMMING = "CREDITS_GAMEPLAY_PROGRAMMING";
	public static string CREDITS_GAME_BY = "CREDITS_GAME_BY";
	public static string CREDITS_GAME_DESIGN = "CREDITS_GAME_DESIGN";
	public static string CREDITS_GAME_DESIGN_FEEDBACK = "CREDITS_GAME_DESIGN_FEEDBACK";
	public static string CREDITS_GOV_FUNDING_ADVISOR = "CREDITS_GOV_FUNDING_ADVISOR";
	public static string CREDITS_INSPIRATION = "CREDITS_INSPIRATION";
	public static string CREDITS_INSPIRED_BY = "CREDITS_INSPIRED_BY";
	public static string CREDITS_LEAD_ANIMATION_LEAD = "CREDITS_LEAD_ANIMATION_LEAD";
	public static string CREDITS_LEAD_ARTIST = "CREDITS_LEAD_ARTIST";
	public static string CREDITS_LEVEL_DESIGN = "CREDITS_LEVEL_DESIGN";
	public static string CREDITS_MUSIC_BOSS = "CREDITS_MUSIC_BOSS";
	public static string CREDITS_MUSIC_TITLE_SCREEN = "CREDITS_MUSIC_TITLE_SCREEN";
	public static string CREDITS_NARRATIVE = "CREDITS_NARRATIVE";
	public static string CREDITS_ORIGINAL_FLASH_ART = "CREDITS_ORIGINAL_FLASH_ART";
	public static string CREDITS_POWERED_BY = "CREDITS_POWERED_BY";
	public static string CREDITS_PRISALIN_TEAM = "CREDITS_PRISALIN_TEAM";
	public static string CREDITS_PRODUCTION = "CREDITS_PRODUCTION";
	public static string CREDITS_PROGRAMMING_TIPS = "CREDITS_PROGRAMMING_TIPS";
	public static string CREDITS_RESPONSIVE_RESOLUTION = "CREDITS_RESPONSIVE_RESOLUTION";
	public static string CREDITS_SANDMAN = "CREDITS_SANDMAN";
	public static string CREDITS_SERIES = "CREDITS_SERIES";
	public static string CREDITS_SOUNDTRACK = "CREDITS_SOUNDTRACK";
	public static string CREDITS_SOUND_EFFECTS = "CREDITS_SOUND_EFFECTS";
	public static string CREDITS_SPECIAL_THANKS = "CREDITS_SPECIAL_THANKS";
	public static string CREDITS_STEAMWORKS_API = "CREDITS_STEAMWORKS_API";
	public static string CREDITS_THANKS_FAMILY = "CREDITS_THANKS_FAMILY";
	public static string CREDITS_THANKS_FOR_PLAYING = "CREDITS_THANKS_FOR_PLAYING";
	public static string CREDITS_UI_ANIMATION = "CREDITS_UI_ANIMATION";
	public static string CREDITS_UI_REDESIGN = "CREDITS_UI_REDESIGN";
	public static string CREDITS_UNITY_ENGINE = "CREDITS_UNITY_ENGINE";
	public static string CREDITS_UNITY_UI = "CREDITS_UNITY_UI";
	public static string CREDITS_VOICES = "CREDITS_VOICES";
	/// <summary>
	/// ENEMY_DEATH_ keys are looked up like any other key; they share no table and no code path
	/// with the deathName strings set on enemies.
	/// </summary>
	public static string ENEMIES_RANK_UP = "ENEMIES_RANK_UP";
	public static string ENEMY_DEATH_BOSS1 = "ENEMY_DEATH_BOSS1";
	public static string ENEMY_DEATH_ZEPPELIN_BOS = "ENEMY_DEATH_ZEPPELIN_BOS";
	/// <summary>
	/// These fields are static strings, not const, so their values are read at run time and cannot
	/// serve as case labels in a switch statement.
	/// </summary>
	public static string GOAL_TEXT_BLOW_POISON = "GOAL_TEXT_BLOW_POISON";
	public static string GOAL_TEXT_COLLECT_PICKUPS = "GOAL_TEXT_COLLECT_PICKUPS";
	/// <summary>
	/// The GOAL_TEXT_CONDITION_ keys sit inside the goal group only because of the sorting; each is
	/// an entry of its own, resolved by its own Get call.
	/// </summary>
	public static string GOAL_TEXT_CONDITION_DONT_ALLOW_ALIES_TO_DIE_WHEN_OTHER_GOALS_ACTIVE = "GOAL_TEXT_CONDITION_DONT_ALLOW_ALIES_TO_DIE_WHEN_OTHER_GOALS_ACTIVE";
	public static string GOAL_TEXT_CONDITION_DONT_ALLOW_ALIES_TO_DIE_WHEN_SAVING_ALLIES = "GOAL_TEXT_CONDITION_DONT_ALLOW_ALIES_TO_DIE_WHEN_SAVING_ALLIES";
	public static string GOAL_TEXT_CONDITION_RESET_WHEN_HIT = "GOAL_TEXT_CONDITION_RESET_WHEN_HIT";
	public static string GOAL_TEXT_CONDITION_WHILE_SHOOTING_NON_STOP = "GOAL_TEXT_CONDITION_WHILE_SHOOTING_NON_STOP";
	public static string GOAL_TEXT_CONDITION_WITHOUT_DESTROYING_TOWERS = "GOAL_TEXT_CONDITION_WITHOUT_DESTROYING_TOWERS";
	public static string GOAL_TEXT_CONDITION_WITHOUT_SHOOTING = "GOAL_TEXT_CONDITION_WITHOUT_SHOOTING";
	public static string GOAL_TEXT_CONDITION_WITHOUT_SINGLE_ALLY_DEAD = "GOAL_TEXT_CONDITION_WITHOUT_SINGLE_ALLY_DEAD";
	public static string GOAL_TEXT_CONDITION_WITHOUT_USING_OVERDRIVE = "GOAL_TEXT_CONDITION_WITHOUT_USING_OVERDRIVE";
	public static string GOAL_TEXT_DEFLECT_BULLETS = "GOAL_TEXT_DEFLECT_BULLETS";
	public static string GOAL_TEXT_DESTROY_ARMORED_ZEPELINO = "GOAL_TEXT_DESTROY_ARMORED_ZEPELINO";
	public static string GOAL_TEXT_DESTROY_BOSS = "GOAL_TEXT_DESTROY_BOSS";
	public static string GOAL_TEXT_DESTROY_BOSS_ALIEN_LORD = "GOAL_TEXT_DESTROY_BOSS_ALIEN_LORD";
	public static string GOAL_TEXT_DESTROY_BOSS_ALIEN_OMEGA = "GOAL_TEXT_DESTROY_BOSS_ALIEN_OMEGA";
	public static string GOAL_TEXT_DESTROY_BOSS_ARMORED_ALIEN_LORD = "GOAL_TEXT_DESTROY_BOSS_ARMORED_ALIEN_LORD";
	public static string GOAL_TEXT_DESTROY_BOSS_ARMORED_ALIEN_OMEGA = "GOAL_TEXT_DESTROY_BOSS_ARMORED_ALIEN_OMEGA";
	public static string GOAL_TEXT_DESTROY_BOSS_ARMORED_MAMOOTH = "GOAL_TEXT_DESTROY_BOSS_ARMORED_MAMOOTH";
	public static string GOAL_TEXT_DESTROY_BOSS_ARMORED_SUBMAMMA = "GOAL_TEXT_DESTROY_BOSS_ARMORED_SUBMAMMA";
	public static string GOAL_TEXT_DESTROY_BOSS_MAMOOTH = "GOAL_TEXT_DESTROY_BOSS_MAMOOTH";
	public static string GOAL_TEXT_DESTROY_BOSS_SUBMAMMA = "GOAL_TEXT_DESTROY_BOSS_SUBMAMMA";
	public static string GOAL_TEXT_DESTROY_ZEPELINO = "GOAL_TEXT_DESTROY_ZEPELINO";
	public static string GOAL_TEXT_FILL_OVERDRIVE = "GOAL_TEXT_FILL_OVERDRIVE";
	/// <summary>
	/// GET_SCORE and, further down, PROTECT_TOWERS come as two parts each and follow the same rule
	/// as the CLIMB keys above.
	/// </summary>
	public static string GOAL_TEXT_GET_SCORE_PART_1 = "GOAL_TEXT_GET_SCORE_PART_1";
	public static string GOAL_TEXT_GET_SCORE_PART_2 = "GOAL_TEXT_GET_SCORE_PART_2";
	public static string GOAL_TEXT_GRIND_EDGES = "GOAL_TEXT_GRIND_EDGES";
	public static string GOAL_TEXT_KILL_ALL = "GOAL_TEXT_KILL_ALL";
	public static string GOAL_TEXT_KILL_BY_SHOOTING = "GOAL_TEXT_KILL_BY_SHOOTING";
	public static string GOAL_TEXT_KILL_FIRE_TOWERS = "GOAL_TEXT_KILL_FIRE_TOWERS";
	public static string GOAL_TEXT_KILL_SIGNAL_TOWERS = "GOAL_TEXT_KILL_SIGNAL_TOWERS";
	public static string GOAL_TEXT_KILL_SOLDIERS = "GOAL_TEXT_KILL_SOLDIERS";
	public static string GOAL_TEXT_KILL_SOLDIERS_WITH_PROPELLERS = "GOAL_TEXT_KILL_SOLDIERS_WITH_PROPELLERS";
	public static string GOAL_TEXT_KILL_WITH_OVERDRIVE = "GOAL_TEXT_KILL_WITH_OVERDRIVE";
	public static string GOAL_TEXT_KILL_WITH_PROPELLERS = "GOAL_TEXT_KILL_WITH_PROPELLERS";
	public static string GOAL_TEXT_PROTECT_TOWERS_PART_1 = "GOAL_TEXT_PROTECT_TOWERS_PART_1";
	public static string GOAL_TEXT_PROTECT_TOWERS_PART_2 = "GOAL_TEXT_PROTECT_TOWERS_PART_2";
	public static string GOAL_TEXT_RAISE_COMBO = "GOAL_TEXT_RAISE_COMBO";
	public static string GOAL_TEXT_RAISE_COMBO_MAX = "GOAL_TEXT_RAISE_COMBO_MAX";
	public static string GOAL_TEXT_REDUCE_COMBO = "GOAL_TEXT_REDUCE_COMBO";
	public static string GOAL_TEXT_SAVE_ALLIES = "GOAL_TEXT_SAVE_ALLIES";
	public static string GOAL_TEXT_SURVIVE = "GOAL_TEXT_SURVIVE";
	public static string GOAL_TEXT_SURVIVE_IN_MIDDLE = "GOAL_TEXT_SURVIVE_IN_MIDDLE";
	public static string GOAL_TEXT_USE_OVERDRIVE = "GOAL_TEXT_USE_OVERDRIVE";
	/// <summary>
	/// The HUD_ keys are resolved by Get each time it is called with them, so a language switch
	/// changes their text from the next call on.
	/// </summary>
	public static string HUD_GOAL_COMPLETE = "HUD_GOAL_COMPLETE";
	public static string HUD_MAX = "HUD_MAX";
	public static string HUD_NEW = "HUD_NEW";
	public static string HUD_NEW_CHOPPERS_UNLOCKED = "HUD_NEW_CHOPPERS_UNLOCKED";
	public static string HUD_NEW_MISSION_UNLOCKED = "HUD_NEW_MISSION_UNLOCKED";
	public static string HUD_NEW_RECORD = "HUD_NEW_RECORD";
	public static string HUD_NEW_UPGRADE_UNLOCKED = "HUD_NEW_UPGRADE_UNLOCKED";
	public static string HUD_SCORE = "HUD_SCORE";
	/// <summary>
	/// The INVENTORY_TUTORIAL keys start at 2; no _1 constant is declared in this class.
	/// </summary>
	public static string INVENTORY_TUTORIAL_2 = "INVENTORY_TUTORIAL_2";
	public static string INVENTORY_TUTORIAL_3 = "INVENTORY_TUTORIAL_3";
	public static string INVENTORY_TUTORIAL_4 = "INVENTORY_TUTORIAL_4";
	public static string INVENTORY_TUTORIAL_5 = "INVENTORY_TUTORIAL_5";
	public static string INVENTORY_TUTORIAL_6 = "INVENTORY_TUTORIAL_6";
	/// <summary>
	/// Listed English first, then in the same order as the checks in setLanguage: German, Spanish,
	/// Russian, French, Chinese, Japanese.
	/// </summary>
	public static string LANGUAGE_BUTTON_ENGLISH = "LANGUAGE_BUTTON_ENGLISH";
	public static string LANGUAGE_BUTTON_GERMAN = "LANGUAGE_BUTTON_GERMAN";
	public static string LANGUAGE_BUTTON_SPANISH = "LANGUAGE_BUTTON_SPANISH";
	public static string LANGUAGE_BUTTON_RUSSIAN = "LANGUAGE_BUTTON_RUSSIAN";
	public static string LANGUAGE_BUTTON_FRENCH = "LANGUAGE_BUTTON_FRENCH";
	public static string LANGUAGE_BUTTON_CHINESE = "LANGUAGE_BUTTON_CHINESE";
	public static string LANGUAGE_BUTTON_JAPANESE = "LANGUAGE_BUTTON_JAPANESE";
	/// <summary>
	/// QUEST_ keys are plain lookups like the rest; nothing in this class joins them to other text.
	/// </summary>
	public static string QUEST_COLLECT = "QUEST_COLLECT";
	public static string QUEST_CROWNS = "QUEST_CROWNS";
	public static string QUEST_DESTROY = "QUEST_DESTROY";
	public static string QUEST_IN_WORLD = "QUEST_IN_WORLD";
	public static string QUEST_SKULLS = "QUEST_SKULLS";
	public static string QUEST_STARS = "QUEST_STARS";
	public static string QUEST_TROPHIES = "QUEST_TROPHIES";
	/// <summary>
	/// The SETTINGS_CONTROLS_ keys run in sorted order, so entries such as LMB and RMB are not next
	/// to each other.
	/// </summary>
	public static string SETTINGS_CONTROLS_AIM = "SETTINGS_CONTROLS_AIM";
	public static string SETTINGS_CONTROLS_GAMEPAD = "SETTINGS_CONTROLS_GAMEPAD";
	public static string SETTINGS_CONTROLS_GAMEPAD_D_PAD = "SETTINGS_CONTROLS_GAMEPAD_D_PAD";
	public static string SETTINGS_CONTROLS_GAMEPAD_LEFT_SHOULDER = "SETTINGS_CONTROLS_GAMEPAD_LEFT_SHOULDER";
	public static string SETTINGS_CONTROLS_GAMEPAD_LEFT_STICK = "SETTINGS_CONTROLS_GAMEPAD_LEFT_STICK";
	public static string SETTINGS_CONTROLS_GAMEPAD_RIGHT_SHOULDER = "SETTINGS_CONTROLS_GAMEPAD_RIGHT_SHOULDER";
	public static string SETTINGS_CONTROLS_GAMEPAD_RIGHT_STICK = "SETTINGS_CONTROLS_GAMEPAD_RIGHT_STICK";
	public static string SETTINGS_CONTROLS_KEYBOARD_MOUSE = "SETTINGS_CONTROLS_KEYBOARD_MOUSE";
	public static string SETTINGS_CONTROLS_LMB = "SETTINGS_CONTROLS_LMB";
	public static string SETTINGS_CONTROLS_MOUSE = "SETTINGS_CONTROLS_MOUSE";
	public static string SETTINGS_CONTROLS_MOVEMENT = "SETTINGS_CONTROLS_MOVEMENT";
	public static string SETTINGS_CONTROLS_RMB = "SETTINGS_CONTROLS_RMB";
	public static string SETTINGS_CONTROLS_SHOOT = "SETTINGS_CONTROLS_SHOOT";
	public static string SETTINGS_CONTROLS_SPECIAL = "SETTINGS_CONTROLS_SPECIAL";
	public static string SETTINGS_CONTROLS_WASD = "SETTINGS_CONTROLS_WASD";
	/// <summary>
	/// SETTINGS_ keys continue below with the menu, volume, screen mode, stats and track groups,
	/// all in the same sorted run.
	/// </summary>
	public static string SETTINGS_JUKEBOX = "SETTINGS_JUKEBOX";
	public static string SETTINGS_MENU_BACK_TO_MAP = "SETTINGS_MENU_BACK_TO_MAP";
	public static string SETTINGS_MENU_NAME_AUDIO = "SETTINGS_MENU_NAME_AUDIO";
	public static string SETTINGS_MENU_NAME_CREDITS = "SETTINGS_MENU_NAME_CREDITS";
	public static string SETTINGS_MENU_NAME_GENERAL = "SETTINGS_MENU_NAME_GENERAL";
	public static string SETTINGS_MENU_NAME_GO_TO_TITLE_SCREEN = "SETTINGS_MENU_NAME_GO_TO_TITLE_SCREEN";
	public static string SETTINGS_MENU_NAME_GUNGRONDS = "SETTINGS_MENU_NAME_GUNGRONDS";
	public static string SETTINGS_MENU_NAME_MAIN_MENU = "SETTINGS_MENU_NAME_MAIN_MENU";
	public static string SETTINGS_MENU_NAME_STATS = "SETTINGS_MENU_NAME_STATS";
	public static string SETTINGS_MENU_NAME_VISUALS = "SETTINGS_MENU_NAME_VISUALS";
	/// <summary>
	/// Sorting places the music and sound effect volume keys apart: SETTINGS_SFX_VOLUME comes after
	/// the screen mode keys.
	/// </summary>
	public static string SETTINGS_MUSIC_VOLUME = "SETTINGS_MUSIC_VOLUME";
	public static string SETTINGS_PLAY = "SETTINGS_PLAY";
	public static string SETTINGS_RESET_SAVE_DATA = "SETTINGS_RESET_SAVE_DATA";
	public static string SETTINGS_RESET_SAVE_DATA_START = "SETTINGS_RESET_SAVE_DATA_START";
	public static string SETTINGS_SCANLINE = "SETTINGS_SCANLINE";
	public static string SETTINGS_SCREEN_MODE = "SETTINGS_SCREEN_MODE";
	public static string SETTINGS_SCREEN_MODE_FULL = "SETTINGS_SCREEN_MODE_FULL";
	public static string SETTINGS_SCREEN_MODE_V_SYNC = "SETTINGS_SCREEN_MODE_V_SYNC";
	public static string SETTINGS_SCREEN_MODE_V_SYNC_OFF = "SETTINGS_SCREEN_MODE_V_SYNC_OFF";
	public static string SETTINGS_SCREEN_MODE_V_SYNC_ON = "SETTINGS_SCREEN_MODE_V_SYNC_ON";
	public static string SETTINGS_SCREEN_MODE_WINDOWED = "SETTINGS_SCREEN_MODE_WINDOWED";
	public static string SETTINGS_SFX_VOLUME = "SETTINGS_SFX_VOLUME";
	/// <summary>
	/// The SETTINGS_STATS_ group also holds SETTINGS_STATS_MENU_NAME_CONTROLS, placed here by
	/// sorting.
	/// </summary>
	public static string SETTINGS_STATS_COMPLETION = "SETTINGS_STATS_COMPLETION";
	public static string SETTINGS_STATS_CROWNS = "SETTINGS_STATS_CROWNS";
	public static string SETTINGS_STATS_DEATHS = "SETTINGS_STATS_DEATHS";
	public static string SETTINGS_STATS_DEFLECTS = "SETTINGS_STATS_DEFLECTS";
	public static string SETTINGS_STATS_KILLS = "SETTINGS_STATS_KILLS";
	public static string SETTINGS_STATS_MENU_NAME_CONTROLS = "SETTINGS_STATS_MENU_NAME_CONTROLS";
	public static string SETTINGS_STATS_PLAYTIME = "SETTINGS_STATS_PLAYTIME";
	public static string SETTINGS_STATS_TROPHIES = "SETTINGS_STATS_TROPHIES";
	public static string SETTINGS_STATS_UPGRADES = "SETTINGS_STATS_UPGRADES";
	/// <summary>
	/// SETTINGS_TRACKS and the numbered SETTINGS_TRACK_ keys are distinct entries; only the
	/// numbered ones carry an underscore before the digit.
	/// </summary>
	public static string SETTINGS_TRACKS = "SETTINGS_TRACKS";
	public static string SETTINGS_TRACK_1 = "SETTINGS_TRACK_1";
	public static string SETTINGS_TRACK_2 = "SETTINGS_TRACK_2";
	/// <summary>
	/// TITLE_SCREEN_ keys, like every key here, fall back to English and then to their own name
	/// when a table has no entry.
	/// </summary>
	public static string TITLE_SCREEN_CREDITS = "TITLE_SCREEN_CREDITS";
	public static string TITLE_SCREEN_PLAY = "TITLE_SCREEN_PLAY";
	public static string TITLE_SCREEN_QUIT = "TITLE_SCREEN_QUIT";
	/// <summary>
	/// The TUTORIAL_TEXT_ keys come in sets numbered 1 to 3 per topic, and every number is its own
	/// entry.
	/// </summary>
	public static string TUTORIAL_TEXT_DEFLECTING_1 = "TUTORIAL_TEXT_DEFLECTING_1";
	public static string TUTORIAL_TEXT_DEFLECTING_2 = "TUTORIAL_TEXT_DEFLECTING_2";
	public static string TUTORIAL_TEXT_DEFLECTING_3 = "TUTORIAL_TEXT_DEFLECTING_3";
	public static string TUTORIAL_TEXT_DEFLECT_GAS_1 = "TUTORIAL_TEXT_DEFLECT_GAS_1";
	public static string TUTORIAL_TEXT_DEFLECT_GAS_2 = "TUTORIAL_TEXT_DEFLECT_GAS_2";
	public static string TUTORIAL_TEXT_DEFLECT_GAS_3 = "TUTORIAL_TEXT_DEFLECT_GAS_3";
	public static string TUTORIAL_TEXT_KILLING_SOLDIERS_1 = "TUTORIAL_TEXT_KILLING_SOLDIERS_1";
	public static string TUTORIAL_TEXT_KILLING_SOLDIERS_2 = "TUTORIAL_TEXT_KILLING_SOLDIERS_2";
	public static string TUTORIAL_TEXT_KILLING_SOLDIERS_3 = "TUTORIAL_TEXT_KILLING_SOLDIERS_3";
	public static string TUTORIAL_TEXT_SAVE_ALLIES_1 = "TUTORIAL_TEXT_SAVE_ALLIES_1";
	public static string TUTORIAL_TEXT_SAVE_ALLIES_2 = "TUTORIAL_TEXT_SAVE_ALLIES_2";
	public static string TUTORIAL_TEXT_SAVE_ALLIES_3 = "TUTORIAL_TEXT_SAVE_ALLIES_3";
	public static string TUTORIAL_TEXT_SHOOTING_1 = "TUTORIAL_TEXT_SHOOTING_1";
	public static string TUTORIAL_TEXT_SHOOTING_2 = "TUTORIAL_TEXT_SHOOTING_2";
	public static string TUTORIAL_TEXT_SHOOTING_3 = "TUTORIAL_TEXT_SHOOTING_3";
}
