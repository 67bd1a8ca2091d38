using System;
using System.Collections.Generic;

/// <summary>
/// The one event table behind Messenger and its generic forms: event name to the combined
/// listeners. All listeners on one event share one signature.
/// </summary>
public static class MessengerInternal
{
	public static readonly Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();
	public static MessengerMode Mode = MessengerMode.DONT_REQUIRE_LISTENER;

	public static void AddListener(string eventType, Delegate listener)
	{
		Delegate d;
		eventTable.TryGetValue(eventType, out d);
		if (d != null && d.GetType() != listener.GetType())
		{
			throw new InvalidOperationException(string.Format(
				"Attempting to add listener with inconsistent signature for event type {0}. Current listeners have type {1} and listener being added has type {2}",
				eventType, d.GetType(), listener.GetType()));
		}
		eventTable[eventType] = Delegate.Combine(d, listener);
	}

	/// <summary>
	/// Removing a listener that is not there (or of another signature) does nothing.
	/// </summary>
	public static void RemoveListener(string eventType, Delegate listener)
	{
		Delegate d;
		if (!eventTable.TryGetValue(eventType, out d) || d == null || d.GetType() != listener.GetType())
		{
			return;
		}
		d = Delegate.Remove(d, listener);
		if (d == null)
		{
			eventTable.Remove(eventType);
		}
		else
		{
			eventTable[eventType] = d;
		}
	}

	/// <summary>
	/// The listeners to call, or null when nobody listens (which throws under REQUIRE_LISTENER).
	/// A different signature always throws.
	/// </summary>
	public static T GetListeners<T>(string eventType) where T : Delegate
	{
		Delegate d;
		if (!eventTable.TryGetValue(eventType, out d) || d == null)
		{
			if (Mode == MessengerMode.REQUIRE_LISTENER)
			{
				throw new InvalidOperationException(string.Format("Broadcasting message {0} but no listener found.", eventType));
			}
			return null;
		}
		T callback = d as T;
		if (callback == null)
		{
			throw new InvalidOperationException(string.Format(
				"Broadcasting message {0} with signature {1} but listeners have signature {2}.",
				eventType, typeof(T), d.GetType()));
		}
		return callback;
	}
}
