/*
 * An empty state with Id 2 for the EngineFramework state machine; its Enter, Exit and Execute do
 * nothing.
 */
using UnityEngine;


public class ClientStateGaming : FSMState<EngineFramework> {
	public ClientStateGaming()
	{
		Id = 2;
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
