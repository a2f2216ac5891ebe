/*
 * Moves a base transform by the motion an animation gives a root bone, gated on this object's
 * TestAnim component. LateUpdate, run by Unity after animation, measures the bone's y and z offset
 * since the last frame and zeroes the bone. Update then applies that offset, and the base's z is
 * written as computed.
 */
using UnityEngine;

/// <summary>
/// 使用根骨骼动作时，位移等信息不会有可对比的数据，通过此方式，获取对比的值
/// points: 比较rootMotion的移动值，放到base对象上执行，与另外的物理层分开，使角色位移平滑
/// </summary>
public class ApplyRootMotion1 : MonoBehaviour
{

    public Transform mRootBone;
    public Transform mBaseGO;

    private Vector3 mLastRootPos;
    private Vector3 mRootMotion;
    private bool isStart;
    private int m_lastAnimTime;

    void Start()
    {
        mLastRootPos = mRootBone.localPosition;
        mRootMotion = Vector3.zero;
    }

    public void Init(Role role)
    {
    }

    /// <summary>
    /// Zeroes the bone and arms isStart, so the next LateUpdate only takes a fresh baseline;
    /// otherwise the first delta would span from the old baseline to the new pose.
    /// </summary>
    public void Reset()
    {
        mRootBone.localPosition = Vector3.zero;
        isStart = true;
    }


    void Update()
    {
        TestAnim testAnim = this.GetComponent<TestAnim>();
        if (!testAnim.isPlaying()) return;

        Vector3 theTarget = this.transform.position + new Vector3(
            mRootMotion.x,
            mRootMotion.y,
            mRootMotion.z * mBaseGO.transform.localScale.z);

        Vector3 pos = mBaseGO.position;
        pos.x = theTarget.x;
        pos.y = theTarget.y;
        pos.z = theTarget.z;
        mBaseGO.position = pos;
    }

    void LateUpdate()
    {
        // This one frame yields zero motion, so the base does not jump when playback restarts.
        if (isStart)
        {
            mLastRootPos = mRootBone.localPosition;
            mRootMotion = Vector3.zero;
            isStart = false;
            return;
        }
        TestAnim testAnim = this.GetComponent<TestAnim>();
        if (!testAnim.isPlaying())
        {
            mLastRootPos = mRootBone.localPosition;
            mRootMotion = Vector3.zero;
            mRootBone.localPosition = Vector3.zero;
            return;
        }
        Vector3 rootPos = mRootBone.localPosition;
        mRootMotion = rootPos - mLastRootPos;
        mRootMotion.x = 0;
        mLastRootPos = mRootBone.localPosition;
        mRootBone.localPosition = Vector3.zero;
    }
}
