using UnityEngine;
using DG.Tweening;

public class ForceDebug : MonoBehaviour
{
    public GameObject go;

    int length = 0;

    Vector3[] arr = new Vector3[100];

	void Start ()
    {
        DOTween.Init();
        // Slot 0 holds the start position, and each raycast hit from a click is appended after it
        // while a slot is left.
        arr[0] = this.transform.position;
        length++;
    }
	
	void Update ()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hitInfo;
            if (length < arr.Length && Physics.Raycast(ray, out hitInfo))
            {
                arr[length] = hitInfo.point;
                length++;
            }
        }

        if (Input.GetKeyDown(KeyCode.Y))
        {
            // Always uses the first four slots. With fewer than three clicks, the unused slots are
            // zero vectors.
            Vector3[] p = new Vector3[4];

            for (int i = 0; i < 4; i ++)
            {
                p[i] = arr[i];
            }
            // One-second path with an exponential ease-in.
            this.transform.DOPath(p, 1.0f).SetEase(Ease.InExpo).OnUpdate(ItweenAnimationUpdate).OnComplete(ItweenAnimationEnd);
        }
    }

    void ItweenAnimationUpdate()
    {
        // Holds x at 3 or less for the whole tween.
        if (this.transform.position.x > 3.0f)
        {
            var temp = new Vector3(3.0f, this.transform.position.y, this.transform.position.z);
            this.transform.position = temp;
        }
    }

    void ItweenAnimationEnd()
    {
    }
}
