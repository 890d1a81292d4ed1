/// <summary>
/// Two modes, chosen by whether a listener is required.
/// </summary>
public enum MessengerMode
{
	DONT_REQUIRE_LISTENER,
	REQUIRE_LISTENER,
}

public delegate void OnChangeCount(int count);
