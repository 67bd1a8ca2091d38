/// <summary>
/// Lists five states, numbered 0 through 4 in declaration order.
/// </summary>
public enum GameState
{
	NotStarted,
	Preparing,
	WaitingToRoll,
	BallRolling,
	RollFinished
}
