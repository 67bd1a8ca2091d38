/*
 * Drives the alley scene through the shared test base: each test loads the alley, rolls balls with
 * ScoringTests.Bowl or typed commands through Play, then checks the standing pins, the bucks
 * counter, the panels and the printed output. Seen drains everything printed since its previous
 * call, so each assertion reads only what the steps just before it produced. The unlock test seeds
 * the running-point total just under a threshold so that one ten-point game crosses it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AlleyTests : GameTest
{
	/// <summary>
	/// Builds the names Pin01 to Pin10 under Pins and keeps the numbers whose renderer is enabled;
	/// these tests treat a disabled renderer as a pin that is down.
	/// </summary>
	static int[] StandingPins()
	{
		return Enumerable.Range(1, 10).Where(p => GameObject.Find(string.Format("Pins/Pin{0:00}", p)).renderer.enabled).ToArray();
	}

	/// <summary>
	/// Reads the text of the total score number, which these tests check as the bucks count.
	/// </summary>
	static string Bucks()
	{
		return GameObject.Find("TotalScoreNumber").GetComponent<SpriteText>().Text;
	}

	[Fact]
	public void LaneShowsFallenPinsPopsAndCheers()
	{
		Load("Alley_1");
		ScoringTests.Bowl("3");
		// Bowl knocks the lowest-numbered pins still standing, so a roll of 3 takes pins 1 to 3
		// and leaves 4 through 10.
		Assert.Equal(Enumerable.Range(4, 7), StandingPins());
		ScoringTests.Bowl("/");
		// The wait lets the pop text and cheer for the spare print before Seen drains them.
		Player.Wait(1.3f);
		string spare = Seen();
		ScoringTests.Bowl("X");
		Player.Wait(1.3f);
		string strike = Seen();
		Assert.Contains("[text] PopText(Clone): Spare!", spare);
		Assert.Contains("[sound] SpareCheer", spare);
		Assert.Contains("[text] PopText(Clone): STRIKE!", strike);
		Assert.Contains("[sound] StrikeCheer", strike);
		// Two more strikes after the first make three in a row, which must play the Turkey sound.
		ScoringTests.Bowl("XX");
		Player.Wait(1.3f);
		Assert.Contains("[sound] Turkey", Seen());
	}

	[Fact]
	public void PinsAndMarksEarnBucks()
	{
		Load("Alley_1");
		ScoringTests.Bowl("3");
		Assert.Equal("3", Bucks());
		ScoringTests.Bowl("/X");
		// Bucks count every pin knocked down, 3 + 7 + 10 = 20, plus one bonus for the spare and
		// one for the strike.
		Assert.Equal((20 + CommerceSettings.SpareBonus + CommerceSettings.StrikeBonus).ToString(), Bucks());
	}

	[Fact]
	public void PausesAndPicksABall()
	{
		Load("Alley_1");
		// The component is fetched once so its enabled flag can be read while the ball panel is
		// open and after it closes.
		FlickControl flick = GameObject.Find("Ball").GetComponent<FlickControl>();
		Play("key Escape");
		Assert.Contains("[panel] PauseScreen in", Seen());
		Play("key Escape");
		Assert.Contains("[panel] PauseScreen out", Seen());
		Play("press HUDController OnBallButtonClicked");
		Assert.Contains("[panel] BallPanel in", Seen());
		Assert.False(flick.enabled);
		Play("send UI_BallSelected");
		Assert.Contains("[panel] BallPanel out", Seen());
		Assert.True(flick.enabled);
		// Pausing over the picker closes it, and the next press opens it again.
		Play("press HUDController OnBallButtonClicked", "key Escape", "key Escape");
		// Flicking comes back even though the pause closed the picker, not a ball selection.
		Assert.True(flick.enabled);
		Play("press HUDController OnBallButtonClicked");
		Assert.Contains("[panel] BallPanel in", Seen());
	}

	[Fact]
	public void EndOfGameShowsBucksSavesAndPlaysAgain()
	{
		Load("Alley_1");
		ScoringTests.Bowl("3/X--------------1-");	// 31 points from 21 pins
		string seen = Seen();
		Assert.Contains("[panel] EndOfGameScreen in", seen);
		// Earned is the 21 pins. Have equals earned plus both bonuses because the base test starts
		// with empty prefs and so with no bucks.
		Assert.Contains("[text] EarnedText: 21", seen);
		Assert.Contains("[text] BonusText: " + (CommerceSettings.SpareBonus + CommerceSettings.StrikeBonus), seen);
		Assert.Contains("[text] HaveText: " + (21 + CommerceSettings.SpareBonus + CommerceSettings.StrikeBonus), seen);
		Assert.Contains("[text] ScoreText: Score: 31", seen);
		// The score list starts empty, so the saved 31 is its first entry.
		Assert.Equal(31, PrefsManager.GetScoreList()[0]);
		Play("key Escape");
		Assert.DoesNotContain("PauseScreen", Seen());
		Play("press HUDController PlayAgain");
		Assert.Contains("[panel] EndOfGameScreen out", Seen());
		// PlayAgain resets to frame 1 with all ten pins up, and the next ten-point game shows 10
		// rather than adding to the old total.
		Assert.Equal(1, ScoreManager.Instance.frame);
		Assert.Equal(Enumerable.Range(1, 10), StandingPins());
		ScoringTests.Bowl(string.Concat(Enumerable.Repeat("1-", 10)));
		Assert.Contains("[text] ScoreText: Score: 10", Seen());
	}

	[Fact]
	public void QuitAndMenuGoToTheMenu()
	{
		// The alley is reloaded for each button because the first press leaves for the menu.
		foreach(string button in new[] { "Quit", "Menu" })
		{
			Load("Alley_1");
			Play("press HUDController " + button);
			Assert.Equal("Menu", Application.loadedLevelName);
		}
	}

	[Fact]
	public void RunningTotalUnlocksABallThenAnAlley()
	{
		// Ten frames of one pin and a gutter ball each score 10 points.
		string tenPoints = string.Concat(Enumerable.Repeat("1-", 10));
		// Starting 10 under the second ball threshold, the ten-point game lands exactly on it.
		PrefsManager.SetTotalRunningPoints(Common.Const.NewBallThresholds[1] - 10);
		Load("Alley_1");
		ScoringTests.Bowl(tenPoints);
		string seen = Seen();
		Assert.Contains("[panel] UnlockedDialog in", seen);
		Assert.Contains("[text] UnlockItemText: Red", seen);
		Assert.Contains("[text] UnlockItemTypeText: Ball", seen);
		// The unlock dialog takes the place of the end screen, which appears only after OK is
		// pressed.
		Assert.DoesNotContain("EndOfGameScreen in", seen);
		Assert.True(PrefsManager.GetBallLockList()[1]);
		Play("press HUDController OnUnlockDialogOK");
		Assert.Contains("[panel] EndOfGameScreen in", Seen());
		Play("press HUDController PlayAgain");
		// The scene is not reloaded; only the stored running total is moved to 10 under the second
		// alley threshold.
		PrefsManager.SetTotalRunningPoints(Common.Const.NewAlleyThresholds[1] - 10);
		ScoringTests.Bowl(tenPoints);
		seen = Seen();
		Assert.Contains("[text] UnlockItemText: Clown Alley", seen);
		Assert.Contains("[text] UnlockItemTypeText: Alley", seen);
		Assert.True(PrefsManager.GetAlleyLockList()[1]);
		Play("press HUDController OnUnlockDialogOK");
		// After the second game the total sits exactly on the threshold, so its 10 points were
		// added once. Two games have been counted.
		Assert.Equal(Common.Const.NewAlleyThresholds[1], PrefsManager.GetTotalRunningPoints());
		Assert.Equal(2, PrefsManager.GetTotalGames());
		// No 300 game reaches a ball and an alley threshold together: both would want the one dialog.
		foreach(int alley in Common.Const.NewAlleyThresholds.Skip(1))
		{
			// Skip(1) leaves out the first alley threshold. For example, an alley threshold of
			// 1000 would fail against a ball threshold of 900.
			Assert.DoesNotContain(Common.Const.NewBallThresholds, ball => System.Math.Abs(alley - ball) < 300);
		}
	}
}
