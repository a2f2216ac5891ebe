/*
 * Game mode for the lobby. It creates a LobbyScene, hooks the lobby UI when the scene's UI starts,
 * plays the lobby music when the scene completes, and listens for main-role notices while active.
 * Release removes the listener registration and tells the lobby UI it is leaving.
 */
using UnityEngine;

public class LobbyMode : GameMode, MainRoleNotifier.Listener
{
    public UILobby mUILobby { get; private set; }

    public LobbyMode(int sceneId) : base(sceneId)
    {
        mUILobby = null;
    }
    public override void Init()
    {
        // mGameScene is assigned before base.Init runs.
        mGameScene = new LobbyScene(mSceneId);
        base.Init();
    }
    public override void UiInitFirst()
    {
        GameObject go = GameObject.Find("UILobby");
        // If no object named UILobby exists, mUILobby stays null and the UI calls are skipped.
        if(null != go) mUILobby = go.GetComponent<UILobby>();

        if(null != mUILobby)
        {
            mUILobby.OnSceneComplete();
        }

        // Notify
        MainRoleNotifier.Instance.AddListener(this);
    }
    public override void OnSceneComplete()
    {
        AudioClip musicClip = AudioResMgr.Instance.GetAudio(Global.LobbyBGM);
        if (musicClip != null) AudioManager.Instance.PlayBgMusic(musicClip);
    }
    public override void OnRoleCreateComplete(Role role)
    {
        base.OnRoleCreateComplete(role);
    }
    public void OnLevelChange(int oldLevel, int newLevel)
    {
    }
    public void OnVipChange(Role role)
    {
    }
    public override void Update()
    {
        base.Update();
    }
    public override void LateUpdate()
    {
        base.LateUpdate();
    }
    public override void Release()
    {
        // Notify
        MainRoleNotifier.Instance.RemoveListener(this);
        base.Release();
        if (null != mUILobby)
        {
            mUILobby.OnSceneExit();
        }
    }
}
