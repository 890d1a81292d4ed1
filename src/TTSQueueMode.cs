/// <summary>
/// Two queue modes, Flush and Add, with Flush as the default zero value.
/// </summary>
public enum TTSQueueMode
{
	Flush,
	Add,
}
