/// <summary>
/// Chooses reliable or unreliable delivery for data sent in a match.
/// </summary>
public enum GK_MatchSendDataMode {
	RELIABLE,
	UNRELIABLE
}
