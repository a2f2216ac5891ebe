using UnityEngine;

public class AnimationDebug : MonoBehaviour
{
    public GameObject go;

    public GameObject go1;

    public GameObject go2;

    public Camera cam;

    public float force;

    BoxCollider bc;

	void Start ()
    {
        bc = go.GetComponent("BoxCollider") as BoxCollider;
	}
	
	void Update ()
    {
        // Mirrors the box collider onto go2 each frame. Bounds give the world centre, and doubled
        // extents give the full size.
        go2.transform.position = bc.bounds.center;

        go2.transform.localScale = bc.bounds.extents * 2;
    }
}
