/*
 * Moves a separate base transform by the motion an animation gives a root bone, so the bone itself
 * stays at zero. LateUpdate, which Unity runs after animation, measures the bone's local offset
 * since the previous frame and zeroes the bone. The next Update applies that offset to the base.
 * Both do nothing until Init supplies a role.
 */
using UnityEngine;

/// <summary>
/// 使用根骨骼动作时，位移等信息不会有可对比的数据，通过此方式，获取对比的值
/// points: 比较rootMotion的移动值，放到base对象上执行，与另外的物理层分开，使角色位移平滑
/// </summary>
public class ApplyRootMotion : MonoBehaviour {

    public Transform mRootBone;
    public Transform mBaseGO;

    private Role mRole;
    private Vector3 mLastRootPos;
    private Vector3 mRootMotion;
    private int m_lastAnimTime;

    void Start()
    {
        mLastRootPos = mRootBone.localPosition;
        mRootMotion = Vector3.zero;
    }

    public void Init(Role role)
    {
        mRole = role;
    }

    /// <summary>
    /// Clears the baseline and pending motion and zeroes the bone, so a later clip starts with no
    /// leftover offset.
    /// </summary>
    public void Finish()
    {
        mLastRootPos = mRootBone.localPosition;
        mRootMotion = Vector3.zero;
        mRootBone.localPosition = Vector3.zero;
    }


    void Update()
    {
        if (mRole == null)
            return;

        RoleControl rc = mBaseGO.gameObject.GetComponent<RoleControl>();
        RoleStateBase cur = rc.mOwner.fsm.CurrentState as RoleStateBase;
        if (cur == null)
            return;
        AnimationState aniState = cur.mAniControl.GetCurrentAniState();
        if (aniState == null || aniState.normalizedTime == 0)
            return;

        // The offset is added to this object's position, not the base's, and its z is multiplied
        // by the base's z scale: z motion 0.3 with scale -1 moves the base by -0.3.
        Vector3 theTarget = this.transform.position + new Vector3(
            mRootMotion.x,
            mRootMotion.y,
            mRootMotion.z * mBaseGO.transform.localScale.z);

        Vector3 pos = mBaseGO.position;
        pos.x = theTarget.x;
        pos.y = theTarget.y;
        pos.z = ToolUtility.GetValidPosZ(theTarget.z, mRole.mRoleControl.GetModelWidth() / 2);
        mBaseGO.position = pos;
    }

    void LateUpdate()
    {
        if (mRole == null)
            return;

        RoleControl rc = mBaseGO.gameObject.GetComponent<RoleControl>();
        RoleStateBase cur = rc.mOwner.fsm.CurrentState as RoleStateBase;
        if (cur == null)
            return;
        AnimationState aniState = cur.mAniControl.GetCurrentAniState();
        if (aniState == null || aniState.normalizedTime == 0)
        {
            mLastRootPos = mRootBone.localPosition;
            mRootMotion = Vector3.zero;
            mRootBone.localPosition = Vector3.zero;
            return;
        }

        Vector3 rootPos = mRootBone.localPosition;
        mRootMotion = rootPos - mLastRootPos;
        mRootMotion.x = 0;
        // The baseline keeps the animated position, not zero, because the animation sets the bone
        // again before the next LateUpdate. A baseline of 1.0 and a bone at 1.3 give motion 0.3.
        mLastRootPos = mRootBone.localPosition;
        mRootBone.localPosition = Vector3.zero;
    }
}
