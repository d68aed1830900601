/// <summary>
/// Four progress item kinds; the default value 0 is KEY.
/// </summary>
public enum PROGRESS_TYPE {
    KEY,
    TROPHY,
    STAR,
    CROWN
}
