using UnityEngine;

/// <summary>
/// Holds an Animation reference and does nothing else.
/// </summary>
public class AniTest : MonoBehaviour {
	public Animation ani;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
