// Stand-in for the Etcetera plug-in (native dialogs, mail composer, badge count): not the vendor's code. Dialogs are
// printed; the host or a test answers them with EtceteraAndroid.Answer / Cancel.
using System;

public static class EtceteraAndroid
{
	private enum Open { None, Alert, Prompt }
	private static Open _open;

	public static void showAlert(string title, string message, string positiveButton)
	{
		Show(Open.Alert, title + ": " + message + " [" + positiveButton + "]");
	}

	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
		Show(Open.Alert, title + ": " + message + " [" + positiveButton + "] [" + negativeButton + "]");
	}

	public static void showAlertPrompt(string title, string message, string placeholder, string text, string positiveButton, string negativeButton)
	{
		Show(Open.Prompt, title + ": " + message + " <" + (string.IsNullOrEmpty(text) ? placeholder : text) + "> [" + positiveButton + "] [" + negativeButton + "]");
	}

	public static void showProgressDialog(string title, string message) { Console.WriteLine("[dialog] " + title + ": " + message + " ..."); }
	public static void hideProgressDialog() { Console.WriteLine("[dialog] progress hidden"); }

	public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
	{
		Console.WriteLine("[mail] to " + toAddress + ": " + subject);
		Console.WriteLine(text);
	}

	// The user presses the button with this text on the open alert, or types this text into the open prompt.
	public static void Answer(string text)
	{
		Open was = _open;
		_open = Open.None;
		if (was != Open.None)
			EtceteraAndroidManager.Answered(was == Open.Prompt, text);
	}

	// The user backs out of the open alert or prompt.
	public static void Cancel()
	{
		Open was = _open;
		_open = Open.None;
		if (was != Open.None)
			EtceteraAndroidManager.Cancelled(was == Open.Prompt);
	}

	private static void Show(Open kind, string line)
	{
		_open = kind;
		Console.WriteLine("[dialog] " + line);
	}
}

// The events the game subscribes to, raised by EtceteraAndroid.Answer / Cancel.
public static class EtceteraAndroidManager
{
	public static event Action<string> promptFinishedWithTextEvent;
	public static event Action promptCancelledEvent;
#pragma warning disable 67	// the game never opens a two-field prompt, so these are never raised
	public static event Action<string, string> twoFieldPromptFinishedWithTextEvent;
	public static event Action twoFieldPromptCancelledEvent;
#pragma warning restore 67
	public static event Action<string> alertButtonClickedEvent;
	public static event Action alertCancelledEvent;

	internal static void Answered(bool prompt, string text)
	{
		Action<string> e = prompt ? promptFinishedWithTextEvent : alertButtonClickedEvent;
		if (e != null)
			e(text);
	}

	internal static void Cancelled(bool prompt)
	{
		Action e = prompt ? promptCancelledEvent : alertCancelledEvent;
		if (e != null)
			e();
	}
}

public static class EtceteraBinding
{
	private static int _badgeCount;

	public static void setBadgeCount(int badgeCount) { _badgeCount = badgeCount; }
	public static int getBadgeCount() { return _badgeCount; }
	public static bool isPad() { return false; }
}
