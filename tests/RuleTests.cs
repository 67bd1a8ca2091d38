/*
 * Checks rules that run without a full game: ball and alley lock lists in prefs, Lite unlock
 * limits, ball material name parsing, the join and split extension helpers, the numeric action
 * parser, and the messenger's signature and listener-mode checks. Most tests run directly on the
 * empty prefs the base provides; only the Lite test loads the alley so it can reach LockManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
	[Fact]
	public void LockListsSeedExpandUnlockAndPad()
	{
		// With empty prefs the alley list is seeded with one unlocked entry.
		Assert.Equal(new[] { true }, PrefsManager.GetAlleyLockList());
		PrefsManager.ExpandAlleyLockList(3);
		PrefsManager.UnlockAlley(1);
		// Unlocking ball 3 pads the list to four entries, with only 0 and 3 set, and the list is
		// stored as 1 and 0 joined by commas.
		PrefsManager.UnlockBall(3);
		Assert.Equal(new[] { true, true, false }, PrefsManager.GetAlleyLockList());
		Assert.Equal(new[] { true, false, false, true }, PrefsManager.GetBallLockList());
		Assert.Equal("1,0,0,1", PlayerPrefs.GetString("BallLockList"));
	}

	[Fact]
	public void LiteUnlocksBallsOnlyBelowTheFourthThresholdAndNoAlleys()
	{
		Load("Alley_1");
		BuildSettings.Version = ProductVersion.Lite;
		LockManager locks = LockManager.Instance;
		// thresholds 0, 300, 600, 1000, ...: balls 1 and 2 at 999, none at 1000
		Assert.Equal((2, -1, -1), (locks.UnlockBalls(999), locks.UnlockBalls(1000), locks.UnlockAlleys(5000)));
		// After these calls the ball list has six entries and only the first three are unlocked;
		// the alley list has three entries and only the first is unlocked.
		Assert.Equal(new[] { true, true, true, false, false, false }, PrefsManager.GetBallLockList());
		Assert.Equal(new[] { true, false, false }, PrefsManager.GetAlleyLockList());
		BuildSettings.Version = ProductVersion.Deluxe;
		// Back on Deluxe, the same 1000 points now unlocks ball 3.
		Assert.Equal(3, locks.UnlockBalls(1000));
	}

	[Theory]
	[InlineData("Basic", "Unable to find _")]
	[InlineData("x_Red", "Unable to parse ball number")]
	[InlineData("2_Red", "ballNumber: 2, doesn't fit")]
	public void BadMaterialNameStopsBallSetup(string name, string error)
	{
		// Builds a ball by hand with a valid first material 0_Basic and the name under test as the
		// second; Step runs their start.
		BowlingBall ball = new GameObject("Ball").AddComponent<BowlingBall>();
		ball.ballMaterials = new[] { new Material(), new Material() };
		ball.ballMaterials[0].name = "0_Basic";
		ball.ballMaterials[1].name = name;
		new GameObject("ItemManager").AddComponent<ItemManager>();
		Player.Step();
		// The name either has no underscore, has a prefix that is not a number, or has 2, which
		// does not fit two materials. Setup stops, so the lock list keeps only its seeded entry.
		Assert.Contains("Error: " + error, Seen());
		Assert.Single(PrefsManager.GetBallLockList());
	}

	[Fact]
	public void ExtensionsJoinAndSplit()
	{
		Assert.Equal("1,0,1", new[] { 1, 0, 1 }.ToString<int>(","));
		Assert.Equal("a-b", new List<string> { "a", "b" }.ToString<string>("-"));
		// A null array joins to null and an empty one to an empty string, while an empty string
		// splits to null.
		Assert.Null(((int[])null).ToString<int>(","));
		Assert.Equal("", new int[0].ToString<int>(","));
		Assert.Equal("", new List<string>().ToString<string>("-"));
		Assert.Equal(new[] { 1, 2, 3 }, "1;2;3".ToArray<int>(";"));
		// An empty separator still splits on commas.
		Assert.Equal(new[] { 4, 5 }, "4,5".ToArray<int>(""));
		Assert.Null("".ToArray<int>(","));
		// Conversion maps true and false to 1 and 0, and any nonzero int, such as 2, to true.
		Assert.Equal(new[] { 1, 0 }, new[] { true, false }.ConvertArray<bool, int>());
		Assert.Equal(new List<bool> { true, false }, new[] { 2, 0 }.ConvertList<int, bool>());
	}

	[Fact]
	public void GetActionTakesOnlyNumbers()
	{
		Assert.Equal(NativeXAction.TYPE_INCENTED_WEB_OFFERWALL, NativeXUtils.GetAction("2"));
		// Only numeric text maps to an action; the enum's own name gives TYPE_INVALID.
		Assert.Equal(NativeXAction.TYPE_INVALID, NativeXUtils.GetAction("TYPE_RATE_APP"));
	}

	[Fact]
	public void MessengerChecksSignaturesAndListenerMode()
	{
		Callback<int> heard = n => { };
		Messenger<int>.AddListener("RuleTests_Event", heard);
		// Once the name is bound to an int listener, adding a parameterless one or broadcasting a
		// string both throw. The listener is removed before the asserts so it is gone even if they
		// fail.
		Exception adding = Record.Exception(() => Messenger.AddListener("RuleTests_Event", () => { }));
		Exception sending = Record.Exception(() => Messenger<string>.Broadcast("RuleTests_Event", "x"));
		Messenger<int>.RemoveListener("RuleTests_Event", heard);
		Assert.IsType<InvalidOperationException>(adding);
		Assert.IsType<InvalidOperationException>(sending);
		// In the default mode an unheard broadcast passes. REQUIRE_LISTENER makes it throw, and
		// the base Dispose puts the mode back.
		Messenger.Broadcast("RuleTests_Unheard");
		MessengerInternal.Mode = MessengerMode.REQUIRE_LISTENER;
		Assert.Throws<InvalidOperationException>(() => Messenger.Broadcast("RuleTests_Unheard"));
	}
}
