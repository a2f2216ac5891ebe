/*
 * Pause menu that resumes play or returns to the lobby. Both buttons reset Global.TimeScale and
 * Time.timeScale to 1, resume the background music, and hide the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour {
    public Animation mAni;
    public Button mContinue;
    public Button mEixtToMenu;

    void Awake()
    {
        EventTriggerListener.Get(mContinue.gameObject).onClick = OnContinueClick;
        EventTriggerListener.Get(mEixtToMenu.gameObject).onClick = OnExitToMenuClick;
    }

    void OnContinueClick(GameObject go)
    {
         // 继续
        Global.TimeScale = 1;
        Time.timeScale = Global.TimeScale;
        AudioManager.Instance.ResumeBGM();
        this.gameObject.SetActive(false);
    }

    void OnExitToMenuClick(GameObject go)
    {
        // 退回主界面
        Global.TimeScale = 1;
        Time.timeScale = Global.TimeScale;
        AudioManager.Instance.ResumeBGM();
        this.gameObject.SetActive(false);
        // The scene change comes after time and music are restored, so the loading scene does not
        // start paused.
        ToolUtility.ChangeScene(-1, Global.LobbyScene, Global.LoadingScene);
    }


}
