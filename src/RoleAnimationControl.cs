/*
 * Drives the legacy Animation components of one role: the main model, two optional effect
 * animations and a hit-box animation, all reached through mOwner.mOwner.mTarget. Start plays the
 * main clip and any named companion clips at a shared speed and remembers their names. Pause and
 * Resume change the speed of the remembered states, and StopAll stops everything and hides the
 * companions' children. Update polls the main clip each frame and, once a non-looping clip has
 * stopped, calls OnAnimationPlayEnd on the owning state exactly once per Start.
 */
using UnityEngine;

public class RoleAnimationControl
{
    public RoleStateBase mOwner { get; private set; }
    public float mEllapsed { get; private set; }

    private float mDuration;

    private string mAniName;
    private string mEffName1;
    private string mEffName2;
    private string mBoxAniName;

    /// <summary>
    /// True while no clip is being tracked. Update skips its check while it is true, and it is
    /// cleared by Start.
    /// </summary>
    private bool mPlayOver;
    /// <summary>
    /// Set by Pause and cleared by Resume. While set, Update never reports an end, because a paused
    /// clip has not stopped.
    /// </summary>
    private bool mIsPause;

    public bool mUseCrossFade = true;

    public RoleAnimationControl(RoleStateBase owner)
    {
        mOwner = owner;
        mAniName = string.Empty;
        mDuration = 0;
        mEllapsed = 0;
        mPlayOver = true;
        mIsPause = false;
    }

    public AnimationState GetCurrentAniState()
    {
        Animation anim = mOwner.mOwner.mTarget.GetRoleAnimation();
        AnimationState clip = anim[mAniName];
        return clip;
    }

    public void Pause()
    {
        Animation mainAni = mOwner.mOwner.mTarget.GetRoleAnimation();
        AnimationState clip = mainAni[mAniName];
        // The main state has no null check here, unlike the companion states, so Pause must follow
        // a Start with a clip that this Animation contains.
        clip.speed = 0;

        Animation effAni1 = mOwner.mOwner.mTarget.GetEffectAnimation1();
        Animation effAni2 = mOwner.mOwner.mTarget.GetEffectAnimation2();
        Animation boxAni = mOwner.mOwner.mTarget.GetHitBoxAnimation();

        if (effAni1 != null)
        {
            AnimationState state = effAni1[mEffName1];
            if (state != null)
            {
                state.speed = 0;
            }
        }
        if (effAni2 != null)
        {
            AnimationState state = effAni2[mEffName2];
            if (state != null)
            {
                state.speed = 0;
            }
        }
        if (boxAni != null)
        {
            AnimationState state = boxAni[mBoxAniName];
            if (state != null)
            {
                state.speed = 0;
            }
        }
        mIsPause = true;
    }

    public void Resume()
    {
        Animation mainAni = mOwner.mOwner.mTarget.GetRoleAnimation();

        AnimationState clip = mainAni[mAniName];
        // Speed is restored to 1 for every state, whatever speed Start applied. A clip started at
        // speed 2 therefore continues at 1 after Resume.
        clip.speed = 1;

        Animation effAni1 = mOwner.mOwner.mTarget.GetEffectAnimation1();
        Animation effAni2 = mOwner.mOwner.mTarget.GetEffectAnimation2();
        Animation boxAni = mOwner.mOwner.mTarget.GetHitBoxAnimation();

        if (effAni1 != null)
        {
            AnimationState state = effAni1[mEffName1];
            if (state != null)
            {
                state.speed = 1;
            }
        }
        if (effAni2 != null)
        {
            AnimationState state = effAni2[mEffName2];
            if (state != null)
            {
                state.speed = 1;
            }
        }
        if (boxAni != null)
        {
            AnimationState state = boxAni[mBoxAniName];
            if (state != null)
            {
                state.speed = 1;
            }
        }
        mIsPause = false;
    }



    public void StopAll()
    {
        Animation mainAni = mOwner.mOwner.mTarget.GetRoleAnimation();
        Animation effAni1 = mOwner.mOwner.mTarget.GetEffectAnimation1();
        Animation effAni2 = mOwner.mOwner.mTarget.GetEffectAnimation2();
        Animation boxAni = mOwner.mOwner.mTarget.GetHitBoxAnimation();

        if (mainAni != null)
        {
            mainAni.Stop();
        }
        // A stopped clip is no longer the current one, so starting it again replays it.
        mAniName = string.Empty;

        // Hiding every child of the companion objects takes their visible effects and hit boxes
        // out of the scene until the next clip turns them back on.
        if (effAni1 != null)
        {
            effAni1.Stop();
            for (int i = 0; i < effAni1.transform.childCount; i++)
            {
                effAni1.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        if (effAni2 != null)
        {
            effAni2.Stop();
            for (int i = 0; i < effAni2.transform.childCount; i++)
            {
                effAni2.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        if (boxAni != null)
        {
            boxAni.Stop();
            for (int i = 0; i < boxAni.transform.childCount; i++)
            {
                boxAni.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        RoleControl control = mOwner.mOwner.mTarget.mRoleControl;
        if (control != null)
        {
            // Requires the role control's GameObject to carry ApplyRootMotion, because
            // GetComponent's result is used directly.
            control.GetComponent<ApplyRootMotion>().Finish();
        }
    }
    /// <param name="time">动作播放时间</param>
    /// <param name="speed">动作播放速度</param>
    public float Start(string clipName, bool isLoop = false, bool refresh = false, string eff1 = "", string eff2 = "", string boxAni = "", bool queue = false, float time = 1, float speed = 1)
    {
        Animation anim = mOwner.mOwner.mTarget.GetRoleAnimation();
        Animation effAni1 = mOwner.mOwner.mTarget.GetEffectAnimation1();
        Animation effAni2 = mOwner.mOwner.mTarget.GetEffectAnimation2();
        Animation hitBoxAni = mOwner.mOwner.mTarget.GetHitBoxAnimation();

        // A null or empty name clears the tracked clip and reports an immediate end with an empty
        // name, so the owning state can finish without waiting. The return value is then 0.
        if (clipName == null || clipName.Length <= 0)
        {
            mAniName = string.Empty;
            mPlayOver = true;

            mOwner.OnAnimationPlayEnd(string.Empty);

            return 0;
        }

        // Asking for the clip that is already current, without refresh, does not restart it. It
        // only re-arms mPlayOver so that Update reports its end again, and returns 1.
        if (mAniName == clipName && !refresh)
        {
            mPlayOver = false;
            return 1;
        }

        mUseCrossFade = false;
        //Play Ani
        if (mUseCrossFade)
        {
            anim.CrossFade(clipName);
        }
        else if (queue)
        {
            anim.PlayQueued(clipName);
        }
        else
        {
            // Only the plain Play branch applies speed to the main clip. A queued clip keeps its
            // existing speed.
            anim.Play(clipName);
            anim[clipName].speed = speed;
        }
        // Names shorter than two characters count as absent, which is why the default "" skips a
        // companion. A longer name requires the target to have that companion Animation, because
        // effAni1, effAni2 and hitBoxAni are not null-checked here.
        if (eff1 != null && eff1.Length > 1)
        {
            effAni1.Play(eff1);
            effAni1[eff1].speed = speed;
        }
        if (eff2 != null && eff2.Length > 1)
        {
            effAni2.Play(eff2);
            effAni2[eff2].speed = speed;
        }
        if (boxAni != null && boxAni.Length > 1)
        {
            hitBoxAni.Play(boxAni);
            hitBoxAni[boxAni].speed = speed;
        }

        // The names are stored after playback starts, so Pause, Resume and Update address exactly
        // the states started by this call.
        mAniName = clipName;
        mEffName1 = eff1;
        mEffName2 = eff2;
        mBoxAniName = boxAni;

        anim.wrapMode = isLoop ? WrapMode.Loop : WrapMode.Once;
        mPlayOver = false;

        // When a target time other than 1 is given, the speed is replaced by min(1, length / time)
        // and the method returns speed × length. For a 2 s clip with time 4, speed becomes 0.5 and
        // the result is 1. With time 0.5, the ratio 4 is capped, so speed is 1 and the result is
        // 2.
        if (!Mathf.Approximately(time, 1))
        {
            AnimationState ani = GetCurrentAniState();
            ani.speed = ani.length / time > 1 ? 1 : (ani.length / time);
            return ani.speed * ani.length;
        }

        return 1;
    }

    public void Update(float deltaTime)
    {
        if (mPlayOver || mIsPause)
        {
            return;
        }

        Animation anim = mOwner.mOwner.mTarget.GetRoleAnimation();
        AnimationState clip = anim[mAniName];
        // Only a Once clip that has stopped playing counts as finished, so looping clips never
        // produce OnAnimationPlayEnd. Setting mPlayOver first prevents a second report on later
        // frames.
        if (clip != null && clip.wrapMode == WrapMode.Once && !anim.IsPlaying(mAniName))
        {
            mPlayOver = true;
            mOwner.OnAnimationPlayEnd(mAniName);
        }
    }
}
