/*
 * Trigger component that sets mIsValid to true when Unity calls Start.
 */
using UnityEngine;

//触发器
public class EnemyTrigger : MonoBehaviour
{
	private bool mIsValid;

	void Start () 
	{
		mIsValid = true;
	}
	
	void Update () 
	{
	
	}

	//------------------------------
	//检测碰撞
	private void OnTriggerEnter(Collider other) 
	{
	}
}
