/*
 * Checks what the menu and alley screens show: the saved high scores and per-frame round labels,
 * the sound toggle and whether clips play, the running points and ball list, and how ResizeCanvas
 * scales to the menu camera. Text and Round read SpriteText labels by scene path. Scores and sound
 * state are stored in prefs before a scene loads so the screen starts from them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests : GameTest
{
	static string Text(string path)
	{
		return GameObject.Find(path).GetComponent<SpriteText>().Text;
	}

	static void AssertScale(float x, float y, Transform t)
	{
		Assert.Equal(x, t.localScale.x, 3);
		Assert.Equal(y, t.localScale.y, 3);
	}

	static string Round(int slot)
	{
		return Text(string.Format("Screen/Top/Rounds/Round{0:00}/RoundNumber", slot));
	}

	[Fact]
	public void ScoreScreensShowBestElevenAndLastGame()
	{
		// Twelve scores are saved, and the list keeps the best eleven in descending order, 120
		// down to 20, dropping 10.
		for(int score = 10; score <= 120; score += 10)
		{
			PrefsManager.SaveScore(score);
		}
		Assert.Equal(Enumerable.Range(2, 11).Reverse().Select(i => i * 10), PrefsManager.GetScoreList());
		Load("Menu");
		Play("press UIPanelManager BringIn ScoresPanel");
		Assert.Equal("High Scores", Text("Screen/Top/ScoreText"));
		// Round slot 10 shows the tenth-best score, 30.
		Assert.Equal(new[] { "120", "30" }, new[] { Round(1), Round(10) });
		Load("Alley_1");
		Play(Strike);
		for(int frame = 2; frame <= 10; frame++)
		{
			Play("roll 1 2 3", "roll 4");
		}
		// The strike frame counts its next two balls: 10 + 3 + 1.
		Assert.Equal("Score: 50", Text("Screen/Top/ScoreText"));
		// Round labels show each frame's own points: 14 for the strike frame and 4 for each
		// 3-and-1 frame, so 14 + 9 × 4 = 50.
		Assert.Equal(new[] { "14", "4", "4" }, new[] { Round(1), Round(2), Round(10) });
	}

	static string SoundButton()
	{
		// Returns the name of whichever of the two sound children is active.
		return string.Join(" ", new[] { "SoundOn", "SoundOff" }.Where(b => GameObject.Find("SoundButton/" + b).active));
	}

	[Fact]
	public void SoundToggleSilencesClipsUntilTurnedBackOn()
	{
		AudioClip clip = new AudioClip("Cheer", 1f);
		Load("Menu");
		// Sound starts on, so one toggle turns it off and stores that, and the reload shows the
		// stored state.
		Play("press SoundButtonHandler ToggleSound");
		Assert.False(PrefsManager.GetSound());
		Load("Menu");
		Assert.Equal("SoundOff", SoundButton());
		Seen();
		SoundManager.PlayAudioClip(clip);
		Assert.DoesNotContain("[sound]", Seen());
		Play("press SoundButtonHandler ToggleSound");
		SoundManager.PlayAudioClip(clip);
		Assert.Contains("[sound] Cheer", Seen());
		Assert.Equal("SoundOn", SoundButton());
	}

	[Fact]
	public void RunningTotalAndBallListAreFilled()
	{
		PrefsManager.SetTotalRunningPoints(1234);
		Load("Menu");
		Assert.Equal("1234", Text("PointsText"));
		UIScrollList list = GameObject.Find("BallList").GetComponent<UIScrollList>();
		Assert.Equal(Enumerable.Range(1, 10).Select(i => "Ball " + i), list.Items.Select(item => item.Text));
		// Each item carries its number, boxed, as its data.
		Assert.Equal(Enumerable.Range(1, 10).Cast<object>(), list.Items.Select(item => item.Data));
	}

	// Menu: 800x480 screen, camera 10 units high (1/48 unit a pixel). A 20x5 canvas needs 16.67/20 = 0.833 across
	// and 10/5 = 2 up, a 5x20 one 3.333 and 0.5; each axis then gets the 0.015 offset.
	[Theory]
	[InlineData(ScaleMode.StretchToFill, 20, 5, 0.8483f, 2.015f)]
	[InlineData(ScaleMode.ScaleAndCrop, 20, 5, 2.015f, 2.015f)]
	[InlineData(ScaleMode.ScaleAndCrop, 5, 20, 3.3483f, 3.3483f)]
	[InlineData(ScaleMode.ScaleToFit, 20, 5, 1.015f, 2.015f)]
	[InlineData(ScaleMode.ScaleToFit, 5, 20, 3.3483f, 1.015f)]
	public void ResizeCanvasScalesToTheCamera(ScaleMode mode, float width, float height, float x, float y)
	{
		Load("Menu");
		GameObject canvas = new GameObject("Canvas");
		canvas.AddComponent<MeshFilter>();
		canvas.AddComponent<Renderer>().bounds = new Bounds(Vector3.zero, new Vector3(width, height, 0));
		ResizeCanvas resize = canvas.AddComponent<ResizeCanvas>();
		// Turning off the start pass leaves the canvas unscaled until Resize is called with the
		// mode under test.
		resize.ResizeOnStart = false;
		Player.Step();
		resize.Resize(mode);
		AssertScale(x, y, canvas.transform);
		// The 10x6 Background was stretched at Start by 16.67/10 = 10/6 = 1.667 on both axes.
		Transform background = GameObject.Find("Background").transform;
		// The 1.667 stretch plus the 0.015 offset gives 1.6817.
		AssertScale(1.6817f, 1.6817f, background);
		background.localScale = Vector3.one;
		// Reset rescales from a unit scale back to the same stretched value.
		background.GetComponent<ResizeCanvas>().Reset();
		AssertScale(1.6817f, 1.6817f, background);
	}
}
