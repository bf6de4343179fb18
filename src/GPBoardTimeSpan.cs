/// <summary>
/// Leaderboard time spans, listed in reverse of their values: TODAY is 0.
/// </summary>
public enum GPBoardTimeSpan {
ALL_TIME = 2,
WEEK = 1,
TODAY = 0
}
