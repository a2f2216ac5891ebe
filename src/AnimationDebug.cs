/*
 * Each frame moves and scales go2 to match the world-space bounding box of go's BoxCollider.
 * Bounds extents are half-sizes, so they are doubled.
 */
using UnityEngine;

public class AnimationDebug : MonoBehaviour
{
    public GameObject go;

    public GameObject go1;

    public GameObject go2;

    public Camera cam;

    public float force;

    BoxCollider boxCollider;

	void Start ()
    {
        boxCollider = go.GetComponent("BoxCollider") as BoxCollider;
	}
	
	void Update ()
    {
        go2.transform.position = boxCollider.bounds.center;

        go2.transform.localScale = boxCollider.bounds.extents * 2;
    }
}
