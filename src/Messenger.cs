/// <summary>
/// Named-event hub. Listeners are kept in MessengerInternal, one table for every arity, so an
/// event is always used with the same argument types.
/// </summary>
public static class Messenger
{
	public static void AddListener(string eventType, Callback handler)
	{
		// Throws InvalidOperationException when the event already has listeners of another
		// delegate type, such as a Callback<int> on the same name.
		MessengerInternal.AddListener(eventType, handler);
	}

	public static void RemoveListener(string eventType, Callback handler)
	{
		MessengerInternal.RemoveListener(eventType, handler);
	}

	public static void Broadcast(string eventType)
	{
		Callback callback = MessengerInternal.GetListeners<Callback>(eventType);
		// In the default DONT_REQUIRE_LISTENER mode, a name nobody listens to comes back null, so
		// the broadcast does nothing.
		if (callback != null)
		{
			// Calls the combined listeners in the order they were added; if one throws, the
			// listeners after it are not called.
			callback();
		}
	}
}

public static class Messenger<T>
{
	public static void AddListener(string eventType, Callback<T> handler)
	{
		MessengerInternal.AddListener(eventType, handler);
	}

	public static void RemoveListener(string eventType, Callback<T> handler)
	{
		MessengerInternal.RemoveListener(eventType, handler);
	}

	public static void Broadcast(string eventType, T arg1)
	{
		// Broadcasting an event whose listeners take no argument throws, because Callback is not a
		// Callback<T>.
		Callback<T> callback = MessengerInternal.GetListeners<Callback<T>>(eventType);
		if (callback != null)
		{
			callback(arg1);
		}
	}
}

public static class Messenger<T, U>
{
	/// <summary>
	/// This class has only Broadcast, so two-argument listeners go through
	/// MessengerInternal.AddListener.
	/// </summary>
	public static void Broadcast(string eventType, T arg1, U arg2)
	{
		Callback<T, U> callback = MessengerInternal.GetListeners<Callback<T, U>>(eventType);
		if (callback != null)
		{
			callback(arg1, arg2);
		}
	}
}
