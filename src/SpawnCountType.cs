/// <summary>
/// Three spawn-count modes; NORMAL is value 0 and the default.
/// </summary>
public enum SpawnCountType {
    NORMAL,
    LOTS_OF_AT_SAME_PLACE,
    EQUAL_TO_SURVIVAL_LEVEL_AT_ONCE
}
