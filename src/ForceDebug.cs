/*
 * Debug tool. Left clicks raycast into the scene and store hit points after the start position.
 * Pressing Y moves the object along the first four stored points with DOTween, over one second
 * with InExpo easing, and each tween update clamps x to at most 3.
 */
using UnityEngine;
using DG.Tweening;

public class ForceDebug : MonoBehaviour
{
    public GameObject go;

    int pointCount = 0;

    Vector3[] points = new Vector3[100];

	void Start ()
    {
        // DOTween is initialised before any tween is created.
        DOTween.Init();
        // Slot 0 holds the start position, and each raycast hit from a click is appended after it
        // while a slot is left.
        points[0] = this.transform.position;
        pointCount++;
    }
	
	void Update ()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hitInfo;
            if (pointCount < points.Length && Physics.Raycast(ray, out hitInfo))
            {
                points[pointCount] = hitInfo.point;
                pointCount++;
            }
        }

        if (Input.GetKeyDown(KeyCode.Y))
        {
            // Exactly points 0 to 3 are used. After fewer than three hits, the unused slots still
            // hold Vector3.zero, the array default.
            Vector3[] path = new Vector3[4];

            for (int i = 0; i < 4; i ++)
            {
                path[i] = points[i];
            }
            this.transform.DOPath(path, 1.0f).SetEase(Ease.InExpo).OnUpdate(ItweenAnimationUpdate).OnComplete(ItweenAnimationEnd);
        }
    }

    void ItweenAnimationUpdate()
    {
        if (this.transform.position.x > 3.0f)
        {
            // Only x is clamped; y and z follow the path.
            this.transform.position = new Vector3(3.0f, this.transform.position.y, this.transform.position.z);
        }
    }

    void ItweenAnimationEnd()
    {
    }
}
