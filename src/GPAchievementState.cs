/// <summary>
/// Achievement visibility states, implicitly numbered 0 to 2 from STATE_UNLOCKED.
/// </summary>
public enum GPAchievementState {
STATE_UNLOCKED,
STATE_REVEALED,
STATE_HIDDEN
}
