/*
 * Binds a battle Role to its scene object and handles the role's facing, hit boxes, HP bar, audio
 * and effect attach points. Init has to run first: it stores the owner, faces right, wires the
 * animation node's event component back to this control, initialises optional root motion, ensures
 * a WarningColor exists and pushes the HP range and value. Each frame the owner calls OnUpdate,
 * which applies any queued facing from SetPreDirection once the owner can move and then ticks the
 * warning color. Effects come from BattleResMgr and are instantiated under an attach point with a
 * reset local transform.
 */
using UnityEngine;
public class RoleControl : MonoBehaviour
{
    public enum AnimState
    {
    }
    public const float TimeScaleDefault = 1f;
    #region RoleRes
    /// <summary>
    /// 角色默认待机动作
    /// </summary>
    public AnimationClip IdleClip;
    /// <summary>
    /// 角色奔跑动作
    /// </summary>
    public AnimationClip RunClip;
    /// <summary>
    /// 角色正常受击动作
    /// </summary>
    public AnimationClip HurtNormalClip;
    /// <summary>
    /// 角色正常受击动作
    /// </summary>
    public AnimationClip HurtNormalClip1;
    /// <summary>
    /// 角色击飞受击动作
    /// </summary>
    public AnimationClip HurtFlyClip;
    /// <summary>
    /// 角色倒地受击动作
    /// </summary>
    public AnimationClip HurtLieClip;
    /// <summary>
    /// 角色死亡的动作
    /// </summary>
    public AnimationClip DieClip;
    /// <summary>
    /// 角色起来的动画
    /// </summary>
    public AnimationClip StandUp;
    /// <summary>
    /// 角色出生的动画
    /// </summary>
    public AnimationClip BornClip;
    /// <summary>
    /// 角色复活的动画
    /// </summary>
    public AnimationClip ReviveClip;
    #endregion
    /// <summary>
    /// 角色身上的动画
    /// </summary>
    public GameObject mAnimationNode;
    #region HitBox
    /// <summary>
    /// 角色身上的被击包围盒 
    /// </summary>
    public GameObject[] mHitBoxes;
    #endregion
    /// <summary>
    /// 角色的缩放
    /// </summary>
    public float mScale = 1f;
    /// <summary>
    /// 角色高度
    /// </summary>
    public float mModelHeight = 2f;
    /// <summary>
    /// 角色宽度
    /// </summary>
    public float mModelWidth = 1f;
    /// <summary>
    /// 角色闪烁效果
    /// </summary>
    public WarningColor mWarningColor;

    /// <summary>
    /// 角色头顶浮动文字挂接点
    /// </summary>
    public Transform mHudPoint;
    /// <summary>
    /// 伤害数字出现位置
    /// </summary>
    public Transform mDamagePoint;
    /// <summary>
    /// 发射物的出生位置点
    /// </summary>
    public Transform mShootPoint;
    /// <summary>
    /// 角色被击特效挂接点
    /// </summary>
    public Transform mBeHitEffectRoot;
    /// <summary>
    /// 角色死亡特效挂接点
    /// </summary>
    public Transform mDieEffectRoot;
    /// <summary>
    /// 角色buff特效挂接点
    /// </summary>
    public Transform mBuffEffectRoot;
    /// <summary>
    /// 属于谁
    /// </summary>
    public Role mOwner;
    /// <summary>
    /// Changed only by MakeADirection, and only to Right or Left; exposed read-only through CurDir.
    /// </summary>
    Direction curDir;
    public Direction CurDir
    {
        get { return curDir; }
    }
    public Animation effAnim;
    public Animation effAnim1;
    public Animation hitBoxAni;
    public string prefix;
    /// <summary>
    /// Queued facing that SyncDir applies later; Direction.Null means nothing is pending, and
    /// SyncDir resets it to Null after applying.
    /// </summary>
    private Direction mPreDir;
    void Start()
    {
    }
    public void SetModelScale(float scale)
    {
        // mScale is also the multiplier MakeADirection uses, so facing changes made after this
        // keep the new size.
        mScale = scale;
        transform.localScale = Vector3.one * scale;
    }
    public void Init(Role role)
    {
        mOwner = role;

        // Facing right first makes curDir start at Right and sets the local scale from mScale.
        MakeADirection(Direction.Right);

        // The event component on the animation node needs a back-reference to this control, so it
        // is added when the node lacks one and is rewired on every Init.
        AnimationCustomEvent customEvent = mAnimationNode.GetComponent<AnimationCustomEvent>();
        if (customEvent == null)
        {
            customEvent = mAnimationNode.AddComponent<AnimationCustomEvent>();
        }
        customEvent.mRoleControl = this;

        // Root motion is optional; without the component nothing else depends on it here.
        ApplyRootMotion rootMotion = this.GetComponent<ApplyRootMotion>();
        if (null != rootMotion)
        {
            rootMotion.Init(role);
        }

        // WarningEffect calls mWarningColor without a null check, so Init makes sure the component
        // exists.
        mWarningColor = gameObject.GetComponent<WarningColor>();
        if (mWarningColor == null)
        {
            mWarningColor = gameObject.AddComponent<WarningColor>();
        }

        // Range goes before value. Both setters do nothing when mHpFollow is not assigned.
        SetHpRange(0, role.mRoleBattleAttr.HpMax);
        SetHpValue(role.mRoleBattleAttr.Hp);
    }
    /// <summary>
    /// Optional HP bar; every HP method checks it for null before use.
    /// </summary>
    public HpFollow mHpFollow;
    public AudioSource mAudioSource;
    public void SetHpVisible(bool visible)
    {
        if (mHpFollow != null)
        {
            mHpFollow.gameObject.SetActive(visible);
        }
    }

    /// <summary>
    /// Width in world terms, for example a base width of 1 at scale 1.5 gives 1.5.
    /// </summary>
    public float GetModelWidth()
    {
        return mModelWidth * mScale;
    }

    /// <summary>
    /// 被击包围盒无效化
    /// </summary>
    public void ForbidBoxTrigger()
    {
        // Turns off the trigger on each hit box that carries a HitBoxTrigger; ResetHitBox calls
        // ReSet on the same components.
        foreach (GameObject childBoxObj in mHitBoxes)
        {
            HitBoxTrigger trigger = childBoxObj.GetComponent<HitBoxTrigger>();
            if (trigger != null)
            {
                trigger.SetTriggerEnable(false);
            }
        }
    }

    /// <summary>
    /// 碰撞盒重置
    /// </summary>
    public void ResetHitBox()
    {
        // Null slots in mHitBoxes are skipped here.
        foreach (GameObject hitBox in mHitBoxes)
        {
            if (hitBox != null)
            {
                HitBoxTrigger box = hitBox.GetComponent<HitBoxTrigger>();
                if (box != null)
                {
                    box.ReSet();
                }
            }
        }
    }
    public Direction GetPreDirection()
    {
        return mPreDir;
    }

    public void SetPreDirection(Direction dir)
    {
        mPreDir = dir;
    }
    /// <summary>
    /// The queued facing is applied only while the owner can move, unless force is set. Until then
    /// it stays queued, so the last SetPreDirection call wins. When mPreDir is Null, MakeADirection
    /// changes nothing but mPreDir is still cleared.
    /// </summary>
    public void SyncDir(bool force = false)
    {
        if (mOwner.Moveable || force)
        {
            MakeADirection(mPreDir);
            mPreDir = Direction.Null;
        }
    }
    public void OnUpdate(float deltaTime)
    {
        // Unforced, so a role that cannot move keeps its current facing this frame.
        SyncDir();
        if (mWarningColor != null)
        {
            mWarningColor.OnUpdate(deltaTime);
        }
    }
    /// <summary>
    /// Depends on Init having created mWarningColor.
    /// </summary>
    public void WarningEffect(bool isStart)
    {
        mWarningColor.SetEffectStart(isStart);
    }
    public void SetTrailEnable(bool isEnable)
    {

    }
    /// <summary>
    /// 让人物正向
    /// </summary>
    /// <param name="dir"></param>
    public void MakeADirection(Direction dir)
    {
        // Facing is a mirror on local z, not a rotation. With mScale 2, Right gives (2,2,2) and
        // Left gives (2,2,-2). Any other value, Null included, leaves the scale and curDir as they
        // are.
        if (dir == Direction.Right)
        {
            transform.localScale = new Vector3(1, 1, 1) * mScale;
            curDir = dir;
        }
        else if (dir == Direction.Left)
        {
            transform.localScale = new Vector3(1, 1, -1) * mScale;
            curDir = dir;
        }
    }
    /// <summary>
    /// 被击特效
    /// </summary>
    /// <param name="effectName"></param>
    public void BeHitEffectPlay(string effectName)
    {
        // A null or empty name plays nothing. The instance sits at the root's local origin with
        // unit scale and no rotation, so it takes the root's facing. An ObjKiller is added when
        // the prefab has none.
        if (effectName != null && effectName.Length > 0)
        {
            GameObject effect = BattleResMgr.Instance.GetCharacterEffect(effectName);
            if (effect != null)
            {
                GameObject effectObj = GameObject.Instantiate(effect);
                effectObj.transform.SetParent(mBeHitEffectRoot);
                effectObj.transform.localPosition = new Vector3(0, 0, 0);
                effectObj.transform.localScale = Vector3.one;
                effectObj.transform.localRotation = Quaternion.identity;
                ObjKiller killer = effectObj.GetComponent<ObjKiller>();
                if (killer == null)
                {
                    effectObj.AddComponent<ObjKiller>();
                }
            }
        }
    }

    public void SetHpRange(int min, int max)
    {
        if (mHpFollow != null)
        {
            mHpFollow.SetRange(min, max);
        }
    }

    public void SetHpValue(int value)
    {
        if (mHpFollow != null)
        {
            mHpFollow.SetValue(value);
        }
    }

    public void PlayAudio(string name)
    {
        // With the global switch off no sound plays. Each call puts a new clip on the single
        // source, so a sound that is still playing is cut off.
        if (!Global.AudioSwitch)
        {
            return;
        }
        if (mAudioSource != null)
        {
            AudioClip audio = AudioResMgr.Instance.GetAudio(name);
            if (audio != null)
            {
                mAudioSource.clip = audio;
                mAudioSource.Play();
                mAudioSource.loop = false;
            }
        }
    }

    /// <summary>
    /// Stops the AI if the object has an AIControl; a role without one is unaffected.
    /// </summary>
    public void OnDead()
    {
        AIControl control = GetComponent<AIControl>();
        if (control != null)
        {
            control.SetAIStart(false);
        }
    }

    public void BuffDisplay(bool enable, string effectName)
    {
        // Names must be longer than one character and the buff root must be set. Enabling spawns
        // an instance named after the effect, and disabling destroys the first child found with
        // that name. Enabling twice leaves two same-named instances, and one disable removes only
        // one of them.
        if (effectName != null && effectName.Length > 1 && mBuffEffectRoot != null)
        {
            if (enable == true)
            {
                GameObject effect = BattleResMgr.Instance.GetCharacterEffect(effectName);
                if (effect != null)
                {
                    GameObject effectObj = GameObject.Instantiate(effect);
                    effectObj.transform.SetParent(mBuffEffectRoot);
                    effectObj.transform.localPosition = Vector2.zero;
                    effectObj.transform.localScale = Vector3.one;
                    effectObj.transform.localRotation = Quaternion.identity;
                    effectObj.name = effectName;
                }
            }
            else
            {
                Transform trans = mBuffEffectRoot.FindChild(effectName);
                if (trans != null)
                {
                    GameObject.Destroy(trans.gameObject);
                }
            }
        }

    }

    /// <summary>
    /// Uses the buff root, but unlike BuffDisplay the instance gets an ObjKiller and keeps its
    /// default name, so BuffDisplay(false, ...) does not look it up.
    /// </summary>
    public void PlayLevelUpEffect()
    {
        PlayAudio(Global.LevelUpRealAudio);
        GameObject effect = BattleResMgr.Instance.GetCharacterEffect(Global.LevelUpEffect2);
        if (effect != null)
        {
            GameObject effectObj = GameObject.Instantiate(effect);
            effectObj.transform.SetParent(mBuffEffectRoot);
            effectObj.transform.localPosition = Vector2.zero;
            effectObj.transform.localScale = Vector3.one;
            effectObj.transform.localRotation = Quaternion.identity;
            ObjKiller killer = effectObj.GetComponent<ObjKiller>();
            if (killer == null)
            {
                effectObj.AddComponent<ObjKiller>();
            }
        }
    }
}
