/*
 * Destroys its game object mAliveTime seconds after Start or the last Reset; calling Reset before
 * that time restarts the countdown from zero.
 */
using UnityEngine;

public class ObjKiller : MonoBehaviour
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
        if(!mStart)
        {
            return;
        }
        mEllapsed += Time.deltaTime;
        if(mEllapsed>=mAliveTime)
        {
            //销毁
            mStart = false;
            mEllapsed = 0;
            Destroy(this.gameObject);
        }
    }
}
