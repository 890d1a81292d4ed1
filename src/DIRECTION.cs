/// <summary>
/// Four directions plus NONE and RANDOM, with NONE as the default zero value.
/// </summary>
public enum DIRECTION
{
	NONE,
	UP,
	DOWN,
	LEFT,
	RIGHT,
	RANDOM,
}
