using System.Linq;
using UnityEngine;
using Xunit;

public class ScoringTests : GameTest
{
	[Fact]
	public void ScoresAGameAndEndsIt()
	{
		Load("Alley_1");
		int ends = 0;
		Callback end = () => ends++;
		Messenger.AddListener(GameEvents.Game_EndGame, end);
		Play(Strike, "roll 1 2 3 4 5 6 7", "roll 8 9 10", "roll 1 2 3", "roll 4");
		for(int frame = 4; frame <= 10; frame++)
		{
			Play("roll 1", "roll");
		}
		Messenger.RemoveListener(GameEvents.Game_EndGame, end);
		ScoreManager score = (ScoreManager)Object.FindObjectOfType(typeof(ScoreManager));
		Assert.Equal(new[] { 20, 33, 37, 38, 39, 40, 41, 42, 43, 44 }, Enumerable.Range(1, 10).Select(score.FrameTotal));
		Assert.Equal(1, ends);
	}
}
