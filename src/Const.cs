/// <summary>
/// Const holds global static settings for the game: feature switches, colours, rich-text colour
/// markers, per-level limits and language indices. The fields are mutable statics rather than
/// const, so code can change them while the game runs, as the RECORDING_VIDEO setter does with
/// MUTE_MUSIC. Other code reads these values directly. None of the values is checked here.
/// </summary>
public class Const {
  public static bool CHEATS_ENABLED = false;

  public static bool VOICES_ENABLED = true;
  public static int MAX_PLAYER_NAME_LENGTH = 20;
  public static bool OVERDRIVE_ENERGY_INDICATOR_ENABLED = true;

  public static bool START_QUOTE_STORY_AT_START_OF_MISSION = true;

  public static bool REMOVE_GOAL_VOICES = true;
  public static bool MUTE_MUSIC = false;

  public static bool DISABLE_HUD_WHEN_TAKING_SCREENSHOTS = false;
  public static int INITIAL_RESTART_STATE = 1;
  public static bool REPLACE_ALL_BULLETS_BY_DEFAULT_SKIN = true;

  public static bool RESET_ACHIEVEMENTS_EVERY_TIME_ON_GAME_LOAD = false;
  /// <summary>
  /// This property has a setter only. Assigning to it just copies the value into MUTE_MUSIC, and
  /// the recording state itself is never stored.
  /// </summary>
  public static bool RECORDING_VIDEO {
    set {
      MUTE_MUSIC = value;
    }
  }

  public static bool UNLOCK_SCORE_MODE_IN_ALL_LEVELS = false;

  public static string MAP_UNLOCK_KEY = "";
  public static bool IMMORTAL_MODE = false;
  public static bool DISABLE_UNLOCKING_AWARDS = false;
  public static bool SCORE_MODE_ALWAYS_STARTS_FROM_FIRST_CROWN = false;
  public static bool GAMEPAD_ONLY_VERSION = false;

  public static float REBALANCE_ATTACKING_VALUE = 1f;

  public static bool MOTORBIKE_MODE = false;
  public static bool TUTORIAL_HIGHLIGHT_ARROW_ENABLED = false;

  public static bool RESTART_AFTER_IDLE = false;
  public static bool DISABLE_ALL_WORLDS_EXCEPT_FIRST = false;
  public static bool DISABLE_ALL_WORLDS_EXPCET_LAST = false;

  public static bool IS_COLLECT_STAR_TO_WIN = false;
  public static bool IS_BOUNCING_BUILD = false;
  public static bool ENABLE_LEVEL_INTERACTION_EVEN_WHEN_LOCKED = false;
  public static bool FILLS_SPECIAL_BY_DAMAGING_WITH_SHOOTING = false;


  /// <summary>
  /// Most of these colours are plain 24-bit RGB values. COLOR_BROWN has an extra leading byte, and
  /// COLOR_STAR_COLLECTED_BEFORE is an int rather than a uint.
  /// </summary>
  public static uint COLOR_TEXT_WHITE = 0xffffff;
  public static uint COLOR_TEXT_ORANGE = 0xFFC400;
  public static uint COLOR_TEXT_GREY = 0x999999;
  public static uint COLOR_TEXT_GREEN_COMPLETED = 0x73FA01;
  public static uint COLOR_BROWN = 0xFF261A14;
  public static int COLOR_STAR_COLLECTED_BEFORE = 0x555555;
  public static uint COLOR_SCORE_TITLE_TEXT = 0xFFD20C;
  public static uint COLOR_HIGHSCORE_TITLE_TEXT = 0xFFA80C;

  public static uint COLOR_UI_BKG = 0x291707;
  public static uint COLOR_RED = 0xff0000;

  /// <summary>
  /// Each marker opens a rich-text colour tag. Text that uses one should be closed with
  /// MARKER_COLOR_END, or the colour carries on into the rest of the string.
  /// </summary>
  public static string NEGATIVE_CONDITION_MARKER = "<color=#B80000>";
  public static string POSITIVE_CONDITION_MARKER = "<color=#B80000>";
  public static string MARKER_DIALOG_NAME_TEXT = "<color=#FFD000>";
  public static string MARKER_AWARD_ORANGE = "<color=#FF6700>";
  public static string MARKER_AWARD_YELLOW = "<color=#FFD000>";
  public static string MARKER_COLOR_END = "</color>";

  public static uint COLOR_TEXT_YELLOW_WHITE = 0xFFFCC3;

  public static int MAX_STARS_PER_LEVEL = 6;
  public static int MAX_CROWNS_PER_LEVEL = 5;

  public static string TEXT_SPRITE_TIP = "";
  /// <summary>
  /// This is an inline sprite tag that the rich-text renderer resolves by its sprite name.
  /// </summary>
  public static string TEXT_SPRITE_GOAL_COMPLETED_ARROW = "<sprite name=\"goal_complete_arrow\">";

  /// <summary>
  /// The language indices run 0 to 6 with no gaps, so any code that maps them into arrays depends
  /// on this order.
  /// </summary>
  public static int LANGUAGE_ENGLISH = 0;
  public static int LANGUAGE_SPANISH = 1;
  public static int LANGUAGE_GERMAN = 2;
  public static int LANGUAGE_RUSSIAN = 3;
  public static int LANGUAGE_FRENCH = 4;
  public static int LANGUAGE_CHINESE = 5;
  public static int LANGUAGE_JAPANESE = 6;

}
