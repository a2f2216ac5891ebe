/*
 * Hides its game object after mAliveTime seconds. Start runs only once, so after the object is
 * reactivated the timer stays stopped until Reset is called.
 */
using UnityEngine;

public class ObjActiver : MonoBehaviour
{
    float mEllapsed;
    bool mStart;
    public float mAliveTime = 2;
    void Start()
    {
        Reset();
    }
    public void Reset()
    {
        mEllapsed = 0;
        mStart = true;
    }
    void Update()
    {
        if (!mStart)
        {
            return;
        }
        mEllapsed += Time.deltaTime;
        if (mEllapsed >= mAliveTime)
        {
            //隐藏
            mStart = false;
            this.gameObject.SetActive(false);
        }
    }
}
