using UnityEngine;

/// <summary>
/// Empty behaviour; Sell ignores its argument.
/// </summary>
public class test1 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Sell(int flag){
		
	}
}
