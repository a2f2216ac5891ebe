/*
 * An empty state with Id 1 for the EngineFramework state machine; its Enter, Exit and Execute do
 * nothing.
 */
using UnityEngine;


public class ClientStateLoadData : FSMState<EngineFramework> {
	public ClientStateLoadData()
	{
		Id = 1;
	}
	
	public override void Enter (EngineFramework target)
	{
	}

	public override void Exit (EngineFramework target)
	{
	}
	
	public override void Execute (EngineFramework target, float delta)
	{
	}
	
}
