/// <summary>
/// Turn-based match status: unknown, open, ended, or still matching.
/// </summary>
public enum GK_TurnBasedMatchStatus {
	Unknown,
	Open,
	Ended,
	Matching
}
