/// <summary>
/// One frame of a game as ScoreManager fills it. Bonus balls land in SpareScore or StrikeScore1/2;
/// in the tenth frame they hold the frame's own extra balls.
/// </summary>
public class FrameScore
{
	public FrameScore(int frameNumber)
	{
		FrameNumber = frameNumber;
	}

	public int FrameNumber { get; private set; }
	public int Roll1Score { get; set; }
	public int Roll2Score { get; set; }
	public int SpareScore { get; set; }
	public int StrikeScore1 { get; set; }
	public int StrikeScore2 { get; set; }
	public int BallsRolled { get; set; }	// total balls rolled in the game by this frame
	public int LastBallPlayed { get; set; }	// 1 to 3
	public bool IsStrike { get; set; }
	public bool IsSpare { get; set; }

	/// <summary>
	/// The frame's points: its balls plus its bonus balls. Example: X then 7, 2 gives 10 + 7 + 2.
	/// </summary>
	public int Score
	{
		get { return Roll1Score + Roll2Score + SpareScore + StrikeScore1 + StrikeScore2; }
	}

	public void ResetScore()
	{
		Roll1Score = 0;
		Roll2Score = 0;
		SpareScore = 0;
		StrikeScore1 = 0;
		StrikeScore2 = 0;
		BallsRolled = 0;
		LastBallPlayed = 0;
		IsStrike = false;
		IsSpare = false;
	}
}
