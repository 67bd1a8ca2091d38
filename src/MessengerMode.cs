/// <summary>
/// Lists two modes: DONT_REQUIRE_LISTENER is 0 and REQUIRE_LISTENER is 1.
/// </summary>
public enum MessengerMode
{
	DONT_REQUIRE_LISTENER,
	REQUIRE_LISTENER
}
