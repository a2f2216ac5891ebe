/*
 * Runs the settings window. A single music toggle drives both the audio and the background music
 * switches, and an optional about panel is filled from a format string. A touch area closes the
 * about panel when it is open and otherwise hides the whole window, so m_AboutShown decides what a
 * touch does.
 */
using UnityEngine;
using UnityEngine.UI;
public class UISetting : UIWindow {

    public Button m_MusicBtn;

    public Image m_MusicOn;
    public Image m_MusicOff;

    public Button m_AboutBtn;
    public GameObject m_AboutObj;
    public Text m_AboutText;
    public Image m_Touch;

    private bool m_IsOn;
    private string m_AboutStr;
    private bool m_AboutShown;

    /// <summary>
    /// Holds three placeholders: {0} and {1} take Global.Company, and {2} takes the version name.
    /// </summary>
    private string m_AboutStrFor = "游戏名称：疾风剑圣\n游戏类型：横版动作\n发行商：{0}\n客服电话：4001234567\n免责声明：本游戏的版权归{1}公司所有，游戏中的文字、图片等内容均为游戏版权所有者的个人态度或立场，星云公司（星云通信）对此不承担任何法律责任。\n版本号：{2}";

    public override void InitWindowOnAwake()
    {
        windowId = WindowID.WindowID_Setting;
        windowType = WindowType.Normal;

        EventTriggerListener.Get(m_MusicBtn.gameObject).onClick = OnMusicBtnClick;
        EventTriggerListener.Get(m_AboutBtn.gameObject).onClick = OnAboutClick;
        EventTriggerListener.Get(m_Touch.gameObject).onClick = OnTouchClick;
    }

    public override void OnShow()
    {
        m_AboutObj.SetActive(false);
        m_AboutShown = false;

        m_AboutStr = string.Format(m_AboutStrFor, Global.Company, Global.Company, Global.apkVersionName);
        m_AboutText.text = m_AboutStr;

        // The toggle reads as on only when both switches are on.
        m_IsOn = Global.AudioSwitch && Global.BGMSwitch;
        m_MusicOn.gameObject.SetActive(m_IsOn);
        m_MusicOff.gameObject.SetActive(!m_IsOn);
        // The about button shows only when Global.mobileOp equals MOBILE.CT.
        m_AboutBtn.gameObject.SetActive(Global.mobileOp == MOBILE.CT);
    }
    private void OnMusicBtnClick(GameObject go)
    {
        m_IsOn = !m_IsOn;
        m_MusicOn.gameObject.SetActive(m_IsOn);
        m_MusicOff.gameObject.SetActive(!m_IsOn);

        // Music stops before the switches are cleared and restarts only after they are set, so the
        // restart runs with both switches already on.
        if(!m_IsOn)
        {
            AudioManager.Instance.StopMusic();
        }
        Global.AudioSwitch = m_IsOn;
        Global.BGMSwitch = m_IsOn;

        if (m_IsOn)
        {
            AudioManager.Instance.RestartBGM();
        }
    }

    private void OnAboutClick(GameObject go)
    {
        m_AboutObj.SetActive(true);
        m_AboutShown = true;
    }

    private void OnTouchClick(GameObject go)
    {
        if (m_AboutShown)
        {
            m_AboutShown = false;
            m_AboutObj.SetActive(false);
        }
        else
        {
            UIWindowManager.Instance.HideUIWindow(WinId);
        }
    }
}
