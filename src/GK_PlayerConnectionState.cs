/// <summary>
/// Player connection state: unknown, connected or disconnected.
/// </summary>
public enum GK_PlayerConnectionState {
	Unknown,
	Connected,
	Disconnected
}
