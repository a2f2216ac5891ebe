/*
 * Base for the states an FSMSystem runs. Enter, Execute, Exit and OnMessage do nothing until
 * overridden, GetDefaultNext returns null, and setting IsOver makes the machine move on.
 */
using UnityEngine;

public class FSMState<entity_type>{

    private int stateId;
	// 状态是否结束
	public bool IsOver = false;
	
	public bool slideOver = false;
	
    public int Id
    {
        get { return stateId; }
        set { stateId = value; }
    }
	
    public virtual void Enter(entity_type target) { }

    public virtual void Exit(entity_type target) { }

    public virtual void Execute(entity_type target , float deltaTime) { }
	
	public virtual FSMState<entity_type> GetDefaultNext()
	{
		return null;
	}
	
	public virtual bool OnMessage(entity_type target ,Telegram telegram)
	{
		return false;
	}

}
