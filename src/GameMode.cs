/*
 * Base class for a game mode bound to one scene id and one GameScene. Init registers the mode as a
 * listener for role-build and scene-build events, Update forwards to the scene, and Release stops
 * the background music, unregisters and exits the scene. mGameScene must be assigned before Init
 * is called. When the partner matching PlayerSelf.CtrlEId is created, the main camera's
 * FollowTarget is pointed at it; subclasses fill the empty virtual hooks.
 */
using UnityEngine;

public class GameMode : GameScene.GameSceneBuildListener, RoleBuildNotify.Listener
{
    public GameScene mGameScene;
    
    public GameMode(int sceneId)
    {
        // mSceneId is set once here and is read-only outside the class.
        mSceneId = sceneId;
    }

    public int mSceneId
    {
        get;
        private set;
    }

    public virtual void Init()
    {
        RoleBuildNotify.Instance.AddListener(this);
        mGameScene.AddListener(this);
    }

    public GameScene GetGameScene()
    {
        return mGameScene;
    }

    //控制摄像机跟随
    public void LockCameraFollow(bool isFollow)
    {
        // If the main camera has no FollowTarget, these camera helpers do nothing.
        FollowTarget ft = Camera.main.GetComponent<FollowTarget>();
        if (ft)
        {
            ft.SetFollowState(isFollow);
        }
    }

    public void SetCameraFollowState(bool isFollow)
    {
        FollowTarget ft = Camera.main.GetComponent<FollowTarget>();
        if (ft)
        {
            ft.SetFollowState(isFollow);
        }
    }

    public void SetCameraFollowImmediately()
    {        
        FollowTarget ft = Camera.main.GetComponent<FollowTarget>();
        if (ft)
        {
            ft.SetMoveImmediately();
        }
    }

    //摄像机霸屏中某个角色的技能开始和结束标记
    //isStart true----技能开始   false---技能结束
    public virtual void BaPingSkill(Role owner, bool isStart)
    {

    }

    public virtual void UiInitFirst()
    {

    }

    /*场景创建完成*/
    public virtual void OnSceneComplete()
    {
    }

    public virtual void OnRoleCreateComplete(Role role)
    {
        if (role is Partner)
        {
            // Only the partner the player controls becomes the camera target; other roles leave
            // the camera unchanged.
            if (role.EId == PlayerSelf.Instance.CtrlEId)
            {
                FollowTarget ft = Camera.main.GetComponent<FollowTarget>();
                if (ft)
                {
                    ft.SetFollowTarget(role.mRoleGO.transform, true, true);
                    ft.SetFollowState(true);
                }
            }
        }
    }

    public virtual void Update()
    {
        if (mGameScene != null)
        {
            mGameScene.Update();
        }
    }

    public virtual void LateUpdate()
    {
    }

    public virtual void Release()
    {
        AudioManager.Instance.StopBGM();
        // Unregistering here mirrors the registration in Init, so a released mode no longer
        // receives role-build events.
        RoleBuildNotify.Instance.RemoveListener(this);
        if (mGameScene != null)
        {
            mGameScene.Exit();
        }
    }
}
