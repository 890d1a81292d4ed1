/*
 * Keeps a context value and a list of registered states keyed by an ID of type T2, and runs one
 * current state at a time. Switching to a state calls Exit on the old state and then Enter on the
 * new one, both with the context. Update passes the context to the current state's Execute. Call
 * setContext before the first switch, because Enter receives whatever context is set at that
 * moment, and that is default(T1) until then.
 */
using System;
using System.Collections;


public class StateManager<T1, T2> 
{	
	protected T1 m_context;
	protected State<T1, T2> m_currentState;
	
	/// <summary>
	/// Lookup by ID scans this list in registration order, so if two states share an ID, the first
	/// one registered wins.
	/// </summary>
	protected ArrayList m_stateList = new ArrayList();
	
	
	// Constructor and destructor
	public StateManager() 
	{
		this.m_context = default(T1);
		this.m_currentState = null;
	}		
	
	~StateManager()
	{
	}
	
	
	// Methods
	protected void setCurrentState(State<T1, T2> s)
	{
	    if (m_currentState != null)
		{
			m_currentState.Exit(m_context);
		}

		m_currentState = s;
		// s must be non-null, because Enter is called on it after the previous state has already
		// run Exit.
		m_currentState.Enter(m_context);
	}
	
	public void setContext(T1 context)
	{
		this.m_context = context;
	}
	
	public bool Update()
	{
		if (m_currentState != null)
		{
			// Returns the state's own result. Without a current state it returns false.
			return m_currentState.Execute(m_context);
		}
		
		return false;
	}


    public void RegistState(State<T1, T2> state)
    {
        // 리스트에 상태를 입력한다.
        this.m_stateList.Add(state);
    }

    public void SetCurrentState(T2 stateID)
    {
        SetCurrentState(stateID, false);
    }

    /// <summary>
    /// With force true, the current state is re-entered, so Exit and then Enter run on the same
    /// object. An ID that was never registered matches nothing and leaves the current state
    /// unchanged.
    /// </summary>
    public void SetCurrentState(T2 stateID, bool force)
    {
        // 이미 현재 상태이면 아무것도 하지 않는다.
        if (force == false)
        {
            if (this.m_currentState != null)
                if (stateID.Equals(this.m_currentState.getStateID()))
                    return;
        }

        int size = this.m_stateList.Count;
        for (int i = 0; i < size; i++)
        {
            State<T1, T2> next = (State<T1, T2>)this.m_stateList[i];
            if (stateID.Equals(next.getStateID()))
            {
                this.setCurrentState(next);
                break;
            }
        }
    }

    public State<T1, T2> getCurrentState()
    {
        return m_currentState;
    }


    public delegate void eventHandler();

    public T1 getContext()
    {
        return this.m_context;
    }
}
