// Console host: the game's one start outside Unity. It loads the Menu scene over the engine stand-in, then plays one
// typed command a line (see README) and lets game time pass after each, until the input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
	public static void Main()
	{
		Player.SceneBuilder = Scenes.Build;
		AndroidJavaObject.SetAnswer("com.dordetra.unity.ad.SBSAppInfo", "GetVersion", "1.0");
		Application.LoadLevel("Menu");
		Player.Wait(2f);
		string line;
		while(!Application.HasQuit && (line = Console.ReadLine()) != null)
		{
			if(line.Trim() == "")
			{
				continue;
			}
			Console.WriteLine("> " + line.Trim());
			try
			{
				Run(line);
			}
			catch(Exception e)
			{
				Console.WriteLine("Error: " + (e.InnerException ?? e).Message);
			}
			if(!Application.HasQuit)
			{
				Player.Wait(2f);
			}
		}
	}

	// Plays one typed command (see README).
	public static void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string command = words[0];
		string[] args = words.Skip(1).ToArray();
		switch(command)
		{
		case "load": Application.LoadLevel(args[0]); break;
		case "roll": Roll(args); break;
		case "key": Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), args[0])); break;
		case "touch": Input.Touch(); break;
		case "click": Input.Click(); break;
		case "press": Press(args[0], args[1], args.Skip(2).ToArray()); break;
		case "send": Send(args[0], string.Join(" ", args.Skip(1))); break;
		case "answer": EtceteraAndroid.Answer(string.Join(" ", args)); break;
		case "cancel": EtceteraAndroid.Cancel(); break;
		case "wait": Player.Wait(float.Parse(args[0], CultureInfo.InvariantCulture)); break;
		case "show": Show(); break;
		default: Console.WriteLine("Unknown command: " + command); break;
		}
	}

	// One ball down the lane, as the lane's physics reports it.
	static void Roll(string[] pins)
	{
		Messenger.Broadcast(GameEvents.Ball_Rolled);
		if(pins.Length == 1 && pins[0] == "miss")
		{
			Messenger.Broadcast(GameEvents.Ball_MissedAllPins);
		}
		else if(pins.Length == 0)
		{
			Messenger.Broadcast(GameEvents.Ball_GutterBall);
		}
		else
		{
			Messenger.Broadcast(GameEvents.Ball_HitFirstPin);
			foreach(string pin in pins)
			{
				Messenger<int>.Broadcast(GameEvents.Pin_Fell, int.Parse(pin));
			}
		}
		Messenger.Broadcast(GameEvents.Ball_EndOfLane);
		Messenger.Broadcast(GameEvents.Roll_Complete);
		Messenger<GameObject>.Broadcast(GameEvents.Ball_Respawned, GameObject.Find("Ball"));
	}

	// What a button does when pressed: its handler, called on the behaviours of the named object (with the panel
	// name that a change-panel button carries, if given).
	static void Press(string name, string method, string[] args)
	{
		GameObject go = GameObject.Find(name);
		MethodInfo found = null;
		foreach(MonoBehaviour behaviour in go ? go.GetComponents<MonoBehaviour>() : new MonoBehaviour[0])
		{
			Type[] types = args.Select(a => typeof(string)).ToArray();
			MethodInfo m = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, types, null);
			if(m != null)
			{
				found = m;
				m.Invoke(behaviour, args);
			}
		}
		if(found == null)
		{
			Console.WriteLine("Nothing to press: " + name + " " + method);
		}
	}

	static void Send(string name, string arg)
	{
		int number;
		if(arg == "")
		{
			Messenger.Broadcast(name);
		}
		else if(int.TryParse(arg, out number))
		{
			Messenger<int>.Broadcast(name, number);
		}
		else
		{
			Messenger<string>.Broadcast(name, arg);
		}
	}

	// What the screen shows: the panels that are in with their controls, each shown text, the score and the standing pins.
	static void Show()
	{
		foreach(UIPanelBase panel in Object.FindObjectsOfType(typeof(UIPanelBase)))
		{
			Console.WriteLine("Panel " + panel.name + ": " + string.Join(", ", panel.transform.Cast<Transform>().Where(IsShown).Select(t => t.name)));
		}
		foreach(SpriteText text in Object.FindObjectsOfType(typeof(SpriteText)))
		{
			if(IsShown(text.transform) && !string.IsNullOrEmpty(text.Text))
			{
				Console.WriteLine("Text " + (text.transform.parent ? text.transform.parent.name + "/" : "") + text.name + ": " + text.Text);
			}
		}
		ScoreManager score = (ScoreManager)Object.FindObjectOfType(typeof(ScoreManager));
		if(score)
		{
			Console.WriteLine("Frame " + score.frame + ", ball " + score.roll + ", running score: "
				+ string.Join(" ", Enumerable.Range(1, Math.Min(score.frame, 10)).Select(f => score.FrameTotal(f))));
			Console.WriteLine("Pins standing: " + string.Join(" ", Enumerable.Range(1, 10).Where(p =>
				GameObject.Find(string.Format("Pins/Pin{0:0#}", p)).renderer.enabled)));
		}
	}

	static bool IsShown(Transform t)
	{
		UIButton button = t.GetComponent<UIButton>();
		Renderer renderer = t.GetComponent<Renderer>();
		return t.gameObject.activeInHierarchy && !(button && button.IsHidden) && !(renderer && !renderer.enabled);
	}
}
