// Base of the tests: each starts on a fresh player loop with empty PlayerPrefs and its output captured, and puts
// back what it changed.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	readonly TextWriter console = Console.Out;
	StringWriter output = new StringWriter();

	protected GameTest()
	{
		Player.Reset();
		PlayerPrefs.DeleteAll();
		Console.SetOut(output);
		Player.SceneBuilder = Scenes.Build;
	}

	public void Dispose()
	{
		Player.Reset();
		PlayerPrefs.DeleteAll();
		Console.SetOut(console);
		BuildSettings.Version = ProductVersion.Deluxe;
		BuildSettings.Platform = Platform.Android;
		MessengerInternal.Mode = MessengerMode.DONT_REQUIRE_LISTENER;
		NativeXCore.pendingBalances.Clear();
	}

	// What the player saw and heard since the last call.
	protected string Seen()
	{
		string seen = output.ToString();
		output = new StringWriter();
		Console.SetOut(output);
		return seen;
	}

	// Loads a scene as the game does and lets its objects start.
	protected void Load(string scene)
	{
		Application.LoadLevel(scene);
		Player.Wait(1f);
	}

	// Plays typed commands as the host does, letting time pass after each.
	protected void Play(params string[] lines)
	{
		foreach(string line in lines)
		{
			Program.Run(line);
			Player.Wait(2f);
		}
	}

	protected const string Strike = "roll 1 2 3 4 5 6 7 8 9 10";
}
