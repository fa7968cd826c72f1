/// <summary>
/// Distinguishes turn-based matches from real-time ones.
/// </summary>
public enum GK_MatchType {
	TurnBased,
	RealTime
}
