/// <summary>
/// Seven leaderboard goal kinds numbered 0 to 6; TARGET is the default.
/// </summary>
public enum LeaderboardGoalType {
    TARGET,
    CURRENT_PLAYER_OR_COMPLETED,
    TOP,
    MIDDLE,
    RANK,
    AFTER_PLAYER,
    AFTER_AFTER_PLAYER
}
