/*
 * Drives the lobby screen. Once the scene is loaded, OnSceneComplete initialises the top, bottom,
 * dungeon and resource panels, and a moment later decides which single popup, if any, opens by
 * itself. It also listens for backpack, activity, 7DayMark and Xianshi updates to refresh the top
 * icons and play a purchase-success effect, and retries the automatic activity popup whenever a
 * Normal window closes. Subscriptions are made in OnEnable and undone in OnDisable, and
 * OnSceneExit clears the static Instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILobby : UIWindow, BackPackUpdateNotify.Listener , RActivityHandleNotify.Listener
{
    
    public FunctionTop mFunctionTop;
    public FunctionBottom mFunctionBottom;
    public FubenEnter mFbEnter;
    public ResShow mResShow;
    public UIGainFly mUIGainFly;
    public GameObject mBuySuccess;
    public GameObject mKeFuBtn;
    public GameObject mSetting;

    public static UILobby Instance { get; private set; }

    public override void InitWindowOnAwake()
    {
        Instance = this;
        windowId = WindowID.WindowID_Lobby;
        windowType = WindowType.Fixed;
        mBuySuccess.SetActive(false);
        EventTriggerListener.Get(mKeFuBtn.gameObject).onClick = OnKeFuClick;
        EventTriggerListener.Get(mSetting.gameObject).onClick = OnSettingClick;
    }

    void OnKeFuClick(GameObject go)
    {
        FunctionUtility.OpenUIKeFu();
    }

    void OnSettingClick(GameObject go)
    {
            FunctionUtility.OpenUISetting();
    }

    void OnEnable()
    {
        BackPackUpdateNotify.Instance.AddListener(this);
        RActivityHandleNotify.Instance.AddListener(this);
        DelegateEventHandle.On7DayMarkUpdate += On7DayMarkupdate;
        UIWindowManager.Instance.OnWindowClose += OnWinCloseHandle;
        DelegateEventHandle.OnXianshiUpdate += OnXianshiHandle;
        DelegateEventHandle.OnRechargeActivityResult += OnRActivityUpdate;
    }

    void OnDisable()
    {
        DelegateEventHandle.On7DayMarkUpdate -= On7DayMarkupdate;
        RActivityHandleNotify.Instance.RemoveListener(this);
        BackPackUpdateNotify.Instance.RemoveListener(this);
        UIWindowManager.Instance.OnWindowClose -= OnWinCloseHandle;
        DelegateEventHandle.OnXianshiUpdate -= OnXianshiHandle;
        DelegateEventHandle.OnRechargeActivityResult -= OnRActivityUpdate;
    }

    public void OnSceneComplete()
    {
        // When Global.isAnZhi or Global.isGuoPan is set and the player is not logged in, the SDK
        // login starts before the panels are initialised.
        if (Global.isAnZhi || Global.isGuoPan)
        {
            if (!Global.isLogin)
            {
                ObvaVikSDK.Instance.login();
            }
        }
        mFunctionTop.Init();
        mFunctionBottom.Init();
        mFbEnter.Init();
        mResShow.Init();
        mUIGainFly.Init();
        mKeFuBtn.SetActive(Global.isTELShow);
        // Invoke finds the method by its name string, so renaming EnterLobbyDelayHandler stops it
        // from running without any error.
        Invoke("EnterLobbyDelayHandler", 0.05f);
    }

    /// <summary>
    /// Opens at most one popup, checked in this order: an open guide window stops everything; a
    /// return from a trial reopens the tavern or the dungeon selector; then the automatic activity
    /// popup; then, after JiFeiDianAbout.LastFailed, the BuffGift, EquipGift or JSJueXing activity.
    /// </summary>
    void EnterLobbyDelayHandler()
    {
        GuideManager.Instance.LobbySceneUILoaded();

        // The Toukui hint is sent only while FirstStrengthToJinjie is unset, and before the guide
        // check below, so it reaches GuideManager even when no popup follows.
        if (!PlayerSelf.Instance.FirstStrengthToJinjie)
        {
            if (CheckToukuiCanStrengthen())
            {
                GuideManager.Instance.ToukuiCanStrengthen();
            }
        }
         if (!UIWindowManager.Instance.CheckUIIsOpen(WindowID.WindowID_Guide))
         {
             if (GameSystem.Instance.mClient.LastInShiWanMode)
             {
                 if (GameSystem.Instance.mClient.LastShiWanFromJiuGuan)
                 {
                     FunctionUtility.OpenUIJiuGuan();
                 }
                 else
                 {
                     FunctionUtility.OpenUIFubenSelect();
                 }
                 return;
             } 
         }
         else
         {
             return;
         }
         if (TryShowRechargeActivityAuto())
         {
             return;
         }

         if (JiFeiDianAbout.LastFailed && JiFeiDianAbout.ShowBuffActivity())
         {
             FunctionUtility.OpenUIActivity(null,RActivityType.BuffGift);
             JiFeiDianAbout.InitEnterBattle();
             return;
         }
         if (JiFeiDianAbout.LastFailed && JiFeiDianAbout.ShowEquipActivity())
         {
             FunctionUtility.OpenUIActivity(null, RActivityType.EquipGift);
             JiFeiDianAbout.InitEnterBattle();
             return;
         }

         if (JiFeiDianAbout.LastFailed && JiFeiDianAbout.ShowJueXingActivity())
         {
             FunctionUtility.OpenUIActivity(null, RActivityType.JSJueXing);
             JiFeiDianAbout.InitEnterBattle();
             return;
         }
        // InitEnterBattle runs on every path that gets past the guide, trial and
        // automatic-activity checks.
        JiFeiDianAbout.InitEnterBattle();
    }

    void OnWinCloseHandle(WindowType type, WindowID id)
    {
        // Only closing a Normal window retries the popup, so Popup windows such as the gain dialog
        // do not start it.
        if (type == WindowType.Normal)
        {
            TryShowRechargeActivityAuto();
        }
    }

    bool TryShowRechargeActivityAuto()
    {
        // Needs all three gift show flags, auto-popping allowed and not yet done today, and at
        // least one of the three activities still unflagged in PlayerSelf. An open guide window
        // blocks the popup and the method returns false.
        if (Global.isBuffGiftShow && Global.isJuexingGiftShow && Global.isTopEquipGiftShow)
        {
            if (PlayerSelf.Instance.CanAutoPopActivity && !PlayerSelf.Instance.TodayHasPopActivity)
            {
                if (PlayerSelf.Instance.mRActivityJueXing && PlayerSelf.Instance.mRActivityBuffGift && PlayerSelf.Instance.mRActivityEquipGift)
                {
                }
                else
                {
                    if (UIWindowManager.Instance.CheckUIIsOpen(WindowID.WindowID_Guide))
                    {
                        return false;
                    }
                    FunctionUtility.OpenUIActivity(null, null);
                    return true;
                }
            }
        }
        return false;
    }

    public bool CheckToukuiCanStrengthen()
    {
        // Reads the first partner's Toukui equipment and returns true while its level is below
        // LevelMax.
        PartnerInfo partner = PlayerSelf.Instance.GetFirstPartner();
        Equipment toukui = partner.GetEquipByType(EPartType.Toukui);
        if (toukui.Level < toukui.LevelMax)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Backpack listener callback; it shows the gain dialog with isGain true.
    /// </summary>
    public void OnPropsGainNotify(List<Item> itemList, int gold, int diamond)
    {
        FunctionUtility.ShowGainDlg(itemList, gold, diamond, true);
    }

    public void OnBackPackUpdate()
    {
    }

    public void OnPropsUsed(int eid)
    {
    }

    public void On7DayMarkupdate()
    {
        if (mFunctionTop != null)
        {
            mFunctionTop.Check7DMarkFlash();
        }
    }

    void OnXianshiHandle(bool success)
    {
        if (mFunctionTop != null)
        {
            mFunctionTop.CheckXianshiVisible();
        }

        if (!success)
        {
            return;
        }

        // A successful Xianshi purchase closes that window before the success effect plays.
        UIWindowManager.Instance.HideUIWindow(WindowID.WindowID_Xianshi);
        if (mBuySuccess != null)
        {
            mBuySuccess.SetActive(true);
            // Rewind sends the animation back to its start, so it replays from the beginning even
            // if an earlier purchase's run is still playing.
            Animation ani = mBuySuccess.GetComponent<Animation>();
            if (ani != null)
            {
                ani.Rewind();
                ani.Play();
            }
            ObjActiver act = mBuySuccess.GetComponent<ObjActiver>();
            if (act == null)
            {
                act = mBuySuccess.AddComponent<ObjActiver>();
            }
            // ObjActiver is added on first use; after that it is given mAliveTime 2 and Reset on
            // every success.
            act.mAliveTime = 2f;
            act.Reset();
        }
    }
    public void OnRActivityUpdate(RActivityType type, bool success)
    {
        if (mFunctionTop != null)
        {
            mFunctionTop.CheckActivityVisible();
        }
        // The top icon is refreshed even on failure; only success plays the effect, and here no
        // window is hidden.
        if (!success)
        {
            return;
        }

        if (mBuySuccess != null)
        {
            mBuySuccess.SetActive(true);
            Animation ani = mBuySuccess.GetComponent<Animation>();
            if (ani != null)
            {
                ani.Rewind();
                ani.Play();
            }
            ObjActiver act = mBuySuccess.GetComponent<ObjActiver>();
            if (act == null)
            {
                act = mBuySuccess.AddComponent<ObjActiver>();
            }
            act.mAliveTime = 2f;
            act.Reset();
        }
    }

    public void OnSceneExit()
    {
        // Cleared so later code can't reach this lobby through Instance after the scene ends.
        Instance = null;
    }
}
