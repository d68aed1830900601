/// <summary>
/// Five conditions for resetting or reducing progress; NONE has value 4.
/// </summary>
public enum RESET_PROGRESS_CONDITION {
    RESET_WHEN_ALLIES_DIES,
    REDUCE_WHEN_ALLIES_DIES,
    RESET_WHEN_SHOOTING,
    RESET_WHEN_USING_OVERDRIVE,
    NONE
}
