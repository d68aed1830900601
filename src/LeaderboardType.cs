/// <summary>
/// Four player standings, from holding first place to challenging third place.
/// </summary>
public enum LeaderboardType {
    PLAYER_IS_FIRST,
    PLAYER_IS_CHALLENGING_FIRST_PLACE,
    PLAYER_IS_CHALLENGING_SECOND_PLACE,
    PLAYER_IS_CHALLENGING_THIRD_PLACE
}
