/*
 * Timed area object. Init stores the casting role, the skill and the lifetime that
 * FaZhenBoxTrigger reads. Update destroys the game object once the elapsed time reaches that
 * lifetime.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class FaZhenCreateParam
{
	public Role mSourceRole;
	public Skill mSkill;
	public float mLiveTime;
}
public class FaZhenObj : MonoBehaviour
{
    float mLiveTime;
    float mEllapsed;
    bool mDestroy;
    public Role mOwner { get; private set; }
    public Skill mSkill { get; private set; }
    void Awake()
    {

    }
    public void Init(FaZhenCreateParam param)
    {
        if (param != null)
        {
            mOwner = param.mSourceRole;
            mSkill = param.mSkill;
            mLiveTime = param.mLiveTime;
            mEllapsed = 0;
            mDestroy = false;
        }
    }
    /// <summary>
    /// mDestroy makes Destroy run at most once and stops further timing.
    /// </summary>
    void DestroySelf()
    {
        if (!mDestroy)
        {
            mDestroy = true;
            Destroy(this.gameObject);
        }
    }
    /// <summary>
    /// If Init has not run, mLiveTime is 0 and the first Update destroys the object.
    /// </summary>
    void Update()
    {
        if (mDestroy)
            return;

        mEllapsed += Time.deltaTime;
        if (mEllapsed >= mLiveTime)
        {
            DestroySelf();
        }
    }
}
