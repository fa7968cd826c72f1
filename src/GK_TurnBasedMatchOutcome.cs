/// <summary>
/// Turn-based match outcomes, from none and quit through placings first to fourth.
/// </summary>
public enum GK_TurnBasedMatchOutcome {
	None,
	Quit,
	Won,
	Lost,
	Tied,
	TimeExpired,
	First,
	Second,
	Third,
	Fourth
}
