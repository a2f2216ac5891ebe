/*
 * Faces the object right or left by the sign of its local z scale.
 */
using UnityEngine;

public class DeadEffect : MonoBehaviour
{
    public bool right
    {
        get { return transform.localScale.z >= 0; }
        set
        {
            Vector3 scale = transform.localScale;
            // Only the sign changes; with z at zero both branches give zero, so right still reads
            // true.
            scale.z = value ? Mathf.Abs(scale.z) : -Mathf.Abs(scale.z);
            transform.localScale = scale;
        }
    }
}
