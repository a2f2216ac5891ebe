/*
 * First-in, first-out list of states that FSMSystem takes one by one. AddState ignores null, and
 * GetNext removes and returns the front state, or null when the list is empty.
 */
using System.Collections.Generic;

// 组合状态类
public class FSMStateQueue<entity_type>
{
	private List<FSMState<entity_type>> list = new List<FSMState<entity_type>>();
	public FSMStateQueue()
	{
		
	}

	public void AddState(FSMState<entity_type> state)
	{
		if(state == null)
			return;
		
		list.Add(state);
	}

	// 获取下一个状态
	public FSMState<entity_type> GetNext()
	{
		if(list == null || list.Count <= 0)
			return null;
		
		FSMState<entity_type> state = list[0];
		
		list.RemoveAt(0);
		
		return state;
	}
	
	public int GetCount()
	{
		if(list == null)
			return 0;
			
		return list.Count;
	}
	
	public void Clear()
	{
		if(list != null)
			list.Clear();
	}
}
