/*
 * Plays whole games in the alley and checks frame totals, how many times the game ends, and the
 * events for notable games and strike streaks. Bowl turns score-sheet characters into roll
 * commands. It reads ScoreManager's knocked-down flags before each ball, so every character knocks
 * the next pins in number order, and AlleyTests reuses it. Listeners are added around the rolls
 * and removed before the asserts.
 */
using System.Collections.Generic;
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
		// A strike, then 7 and 3 for a spare, then 3 and 1: frame 1 is 10 + 7 + 3 = 20, frame 2 is
		// 20 + 10 + 3 = 33, frame 3 is 37, and the one-pin frames after it climb to 44.
		Play(Strike, "roll 1 2 3 4 5 6 7", "roll 8 9 10", "roll 1 2 3", "roll 4");
		for(int frame = 4; frame <= 10; frame++)
		{
			// A roll with no pin numbers is a gutter ball.
			Play("roll 1", "roll");
		}
		Messenger.RemoveListener(GameEvents.Game_EndGame, end);
		ScoreManager score = (ScoreManager)Object.FindObjectOfType(typeof(ScoreManager));
		Assert.Equal(new[] { 20, 33, 37, 38, 39, 40, 41, 42, 43, 44 }, Enumerable.Range(1, 10).Select(score.FrameTotal));
		Assert.Equal(1, ends);
	}

	// Rolls balls in score-sheet notation (X, /, - or a pin count) at the pins standing, a frame of game time each.
	internal static void Bowl(string balls)
	{
		foreach(char c in balls)
		{
			int down = ScoreManager.Instance.pinKDStatus.Count(p => p);
			// After 3 pins are down, '/' gives 10 - 3 = 7 and rolls pins 4 to 10; a digit is its
			// value as a pin count.
			int pins = c == 'X' ? 10 : c == '-' ? 0 : c == '/' ? 10 - down : c - '0';
			Program.Run("roll " + string.Join(" ", Enumerable.Range(down + 1, pins)));
			// The step lets the ball be scored before the next character reads the knocked-down
			// flags.
			Player.Step();
		}
	}

	[Theory]
	[InlineData("X", "X3", "/", 23, 43)]	// ninth 10 + 10 + 3, tenth 10 + 3 + 7
	[InlineData("5/", "5/", "X", 15, 35)]
	public void TenthFrameMarkGetsABonusBall(string ninth, string tenth, string bonus, int ninthTotal, int total)
	{
		Load("Alley_1");
		int ends = 0;
		Callback end = () => ends++;
		Messenger.AddListener(GameEvents.Game_EndGame, end);
		// Sixteen gutter balls fill frames 1 to 8 with zeros.
		Bowl(new string('-', 16) + ninth + tenth);
		// The count is taken before the bonus ball so the test can show the game has not ended
		// yet.
		int before = ends;
		Bowl(bonus);
		Messenger.RemoveListener(GameEvents.Game_EndGame, end);
		ScoreManager score = (ScoreManager)Object.FindObjectOfType(typeof(ScoreManager));
		// For 5/ 5/ X, the ninth frame is 10 + 5 = 15 and the tenth is 15 + 5 + 5 + 10 = 35.
		Assert.Equal(new[] { 0, 1, ninthTotal, total }, new[] { before, ends, score.FrameTotal(9), score.FrameTotal(10) });
	}

	[Theory]
	[InlineData("XXXXXXXXXXXX", 300, "4 3 1")]	// perfect game: perfection, 200+, clean
	[InlineData("X5/X5/X5/X5/X5/X", 200, "2 3 5 1")]	// marks alternate: hardway, 200+, lucky 200, clean
	[InlineData("5/5/5/5/5/5/5/5/5/5/5", 150, "1")]	// spare after spare: no hardway
	[InlineData("5/5/5/5/5/5/5/5/5/1-", 132, "")]	// open tenth frame: not clean
	public void NotableGames(string balls, int total, string results)
	{
		List<int> seen = new List<int>();
		// The listener is added before the load so it is in place for the whole game.
		Callback<int> notable = seen.Add;
		Messenger<int>.AddListener(GameEvents.GameResult_NotableGame, notable);
		Load("Alley_1");
		Bowl(balls);
		Messenger<int>.RemoveListener(GameEvents.GameResult_NotableGame, notable);
		Assert.Equal(total, ScoreManager.Instance.CurrentTotal());
		Assert.Equal(results, string.Join(" ", seen));
	}

	[Fact]
	public void StrikeStreaksAreCounted()
	{
		List<string> seen = new List<string>();
		string[] names = { GameEvents.Pin_Strike, GameEvents.Pin_Double, GameEvents.Pin_Turkey, GameEvents.Pin_Hambone, GameEvents.Pin_Spare };
		Callback[] named = names.Select(n => (Callback)(() => seen.Add(n))).ToArray();
		Callback<int> bagger = n => seen.Add(n.ToString());
		Load("Alley_1");
		for(int i = 0; i < names.Length; i++)
		{
			Messenger.AddListener(names[i], named[i]);
		}
		Messenger<int>.AddListener(GameEvents.Pin_Bagger, bagger);
		// Bagger carries the streak length on every strike; the named events cover lengths 1 to 4
		// and the fifth gets only the number. An open frame breaks the streak, so the last strike
		// counts from 1 again.
		Bowl("XXXXX72-/X");	// ten after a gutter ball is a spare
		for(int i = 0; i < names.Length; i++)
		{
			Messenger.RemoveListener(names[i], named[i]);
		}
		Messenger<int>.RemoveListener(GameEvents.Pin_Bagger, bagger);
		Assert.Equal("Pin_Strike 1 Pin_Double 2 Pin_Turkey 3 Pin_Hambone 4 5 Pin_Spare Pin_Strike 1", string.Join(" ", seen));
	}
}
