/// <summary>
/// Base for the states a StateManager runs: T1 is the context handed to every callback, T2 the
/// ID the state is looked up by.
/// </summary>
public abstract class State<T1, T2>
{
	private T2 stateID;

	protected State(T2 stateID)
	{
		this.stateID = stateID;
	}

	public T2 getStateID()
	{
		return stateID;
	}

	public abstract void Enter(T1 context);

	/// <summary>
	/// Runs one step; the result is what StateManager.Update returns.
	/// </summary>
	public abstract bool Execute(T1 context);

	public abstract void Exit(T1 context);
}
