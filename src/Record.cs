/// <summary>
/// The saved result of one stage: its number, whether its hint is shown and the best stars won.
/// </summary>
public class Record
{
	public int number;
	public bool hint;
	/// <summary>
	/// Best stars won, 0 to 3; 0 means not cleared yet.
	/// </summary>
	public int state;

	public void Init()
	{
		hint = false;
		state = 0;
	}
}
