using UnityEngine;
using System.Collections;

/// <summary>
/// Everything ShootObj.Init copies; mBornPos is a world position.
/// </summary>
public class ShootCreateParam
{
    /// <summary>
    /// 谁发出的
    /// </summary>
    public Role mSourceRole;
    /// <summary>
    /// 出身点的位置
    /// </summary>
    public Vector3 mBornPos;
    /// <summary>
    /// 出生朝向
    /// </summary>
    public Direction mDir;
    /// <summary>
    /// 产生的技能
    /// </summary>
    public Skill mSkill;
    /// <summary>
    /// 目标
    /// </summary>
    public Role mTarget;
}
/// <summary>
/// Moves a projectile along local z until mDistanceMax is covered or it hits a valid target, then
/// destroys it.
/// </summary>
public class ShootObj : MonoBehaviour {
    /// <summary>
    /// 发射物的所属角色
    /// </summary>
    /// <returns></returns>
    public Role mOwner { get; private set; }
    /// <summary>
    /// 发射物的方向
    /// </summary>
    /// <returns></returns>
    public Direction mDir { get; private set; }
    /// <summary>
    /// 发射物产生的技能ID
    /// </summary>
    /// <returns></returns>
    public Skill mSkill { get; private set; }
    /// <summary>
    /// 发射物的目标
    /// </summary>
    /// <returns></returns>
    public Role mTarget { get; private set; }
    /// <summary>
    /// 发射物的类型
    /// </summary>
    public ShootAliveType mType = ShootAliveType.BeOnce;
    /// <summary>
    /// 发射物销毁
    /// </summary>
    /// <returns></returns>
    bool mDistroy = false;
    //运动速度
    public float mSpeed = 2;
    //距离
    private float mDistance = 0;
    /// <summary>
    /// Total travel in world units before self-destruction.
    /// </summary>
    public float mDistanceMax = 5;

    void Awake()
    {
        mDistance = 0;
    }
    /// <summary>
    /// 外部接口 发射物的初始化
    /// </summary>
    /// <param name="param"></param>
    public void Init(ShootCreateParam param)
    {
        mOwner = param.mSourceRole;
        mDir = param.mDir;
        mSkill = param.mSkill;
        mTarget = param.mTarget;
        // Sets the position only; the facing comes from mDir, which Update reads.
        gameObject.transform.position = param.mBornPos;
    }
    /// <summary>
    /// 碰撞到有效目标 发射物怎么处理
    /// </summary>
    public void HitAnValidTarget()
    {
        // Other alive types keep flying after a hit.
        if (mType == ShootAliveType.BeOnce)
        {
            DestroySelf();
        }
    }
    /// <summary>
    /// The flag makes this run once. The collider goes off at once so no more hits register during
    /// the 0.1 s before the object is destroyed.
    /// </summary>
    private void DestroySelf()
    {
        if (mDistroy == false)
        {
            mDistroy = true;
            gameObject.GetComponent<BoxCollider>().enabled = false;
           StartCoroutine(DistroyDelay(0.1f));
        }
    }
    /// <summary>
    /// 销毁延迟
    /// </summary>
    /// <param name="delayTime"></param>
    /// <returns></returns>
    public IEnumerator DistroyDelay(float delayTime)
    {
            yield return new WaitForSeconds(delayTime);
            Destroy(gameObject);
    }
	/// <summary>
    /// 更新到某时间段位置
    /// </summary>
    void Update()
    {
        if (mDistroy)
            return;
        Vector3 dir = new Vector3(0, 0, 1);
        if (mDir == Direction.Left)
        {
            dir = new Vector3(0,0,-1);
        }
        // The last step is clipped to land exactly on the limit: with speed 2, max 5, distance 4.9
        // and a step of 0.2, the move is cut to 0.1.
        float step = mSpeed * Time.deltaTime;
        mDistance += step;
        bool reachedMax = false;
        if(mDistance >= mDistanceMax)
        {
            step -= (mDistance - mDistanceMax);
            reachedMax = true;
        }
         
        if (reachedMax)
        {
            DestroySelf();
        }
        // Translate moves in local space, so the z direction also follows the projectile's own
        // rotation.
        gameObject.transform.Translate(dir * step);
    }
}
