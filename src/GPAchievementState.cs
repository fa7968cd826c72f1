/// <summary>
/// Achievement visibility states: unlocked, revealed or hidden.
/// </summary>
public enum GPAchievementState {
	STATE_UNLOCKED,
	STATE_REVEALED,
	STATE_HIDDEN
}
