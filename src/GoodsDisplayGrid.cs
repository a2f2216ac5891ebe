using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Subclass that adds nothing to GoodsGrid.
/// </summary>
public class GoodsDisplayGrid : GoodsGrid {
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
