/// <summary>
/// Possible responses from an invite recipient, from accepted through no answer.
/// </summary>
public enum GK_InviteRecipientResponse {
	Accepted,
	Declined,
	Failed,
	Incompatible,
	UnableToConnect,
	NoAnswer
}
