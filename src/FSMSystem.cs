// 有限状态机，可以创建多个实例，但是最好是一个对象对应一个
public class FSMSystem<entity_type>
{
    /// <summary>
    /// Every state hook gets this object as its target.
    /// </summary>
    public entity_type mTarget { get; private set; }

    //当前的状态
    private FSMState<entity_type> currentState;
	public FSMState<entity_type> CurrentState
    {
        get
        {
            return currentState;
        }
    }
	
	// 全局状态
	private FSMState<entity_type> globalState;
    
	//存储的状态队列
    private FSMStateQueue<entity_type> queueList;

    public FSMSystem(entity_type target)
	{
		mTarget = target;
        
        currentState = null;
		globalState = null;
		queueList = null;
	}
	
    /// <summary>
    /// Exit runs on the old state before Enter runs on the new one. A null state is ignored, so the
    /// current state keeps running. Any queue stays in place, so a later StepNext continues it.
    /// </summary>
    public void ChangeState(FSMState<entity_type> newState)
    {
        if (newState == null)
            return;

        if (currentState != null)
            currentState.Exit(mTarget);

        currentState = newState;
        currentState.Enter(mTarget);
    }

	// 只执行单个状态
    public void ChangeSingleState(FSMState<entity_type> newState)
    {
        if (newState == null)
            return;

        if (currentState != null)
            currentState.Exit(mTarget);

        currentState = newState;
        currentState.Enter(mTarget);
		
		if(queueList != null)
		{
			queueList.Clear();
			queueList = null;
		}
    }
	
	// 启动当前队列
    public void StartQueue(FSMStateQueue<entity_type> newList)
    {
        // The first state is taken off before anything changes, so an empty queue leaves the
        // current state running. Example: for queue A, B, C, A is entered now and B and C wait.
        if (newList == null || newList.GetCount() <= 0)
            return;

        FSMState<entity_type> next = newList.GetNext();
        if (next == null)
            return;

        if (currentState != null)
            currentState.Exit(mTarget);
		
		if(queueList != null)
			queueList.Clear();

        queueList = newList;
		
		currentState = next;
        currentState.Enter(mTarget);
    }

	// 执行下一个队列
    public bool StepNext()
    {
        if (queueList == null || queueList.GetCount() < 0)
            return false;

        // Returns false when there is no queue or GetNext finds it empty; otherwise the next
        // queued state replaces the current one.
        FSMState<entity_type> next = queueList.GetNext();
        if (next == null)
            return false;

        if (currentState != null)
            currentState.Exit(mTarget);
		
		currentState = next;
        currentState.Enter(mTarget);
		
		return true;
    }

    /// <summary>
    /// The global state runs first. If the current state is over, the next queued state is used, or
    /// else the default next state. If the default is null, ChangeState ignores it and the finished
    /// state keeps executing. A newly entered state also runs Execute in the same call.
    /// </summary>
    public void Update(float deltaTime)
    {
		if (globalState != null)
            globalState.Execute(mTarget, deltaTime);
				
        if (currentState != null)
        {
			// 如果当前状态执行完毕，则执行下一个状态
            if (currentState.IsOver)
            {
                if(StepNext() == false)
                {
                    ChangeState(currentState.GetDefaultNext());
                }
            }

            currentState.Execute(mTarget, deltaTime);
        }
    }
	
	/// <summary>
	/// The current state sees the message first; the global state gets it only if the current state
	/// did not handle it.
	/// </summary>
	public bool HandleMessage(Telegram msg)
	{
		if(currentState != null && currentState.OnMessage(mTarget, msg))
        {
			return true;
        }
		
		if(globalState != null && globalState.OnMessage(mTarget, msg))
        {
			return true;
        }
		
        return false;
	}
}
