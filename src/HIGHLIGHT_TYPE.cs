/// <summary>
/// Five highlight choices; the default value 0 is PROGRESS_ICONS, not NONE.
/// </summary>
public enum HIGHLIGHT_TYPE {
    PROGRESS_ICONS,
    GOAL_TEXT,
    HEALTH,
    OVERDRIVE,
    NONE
}
