/*
 * Drives the running game through its UI to buy in the tavern, mall, recharge and gift-pack
 * windows, and checks what each purchase changes. Each test starts a game with GameRun.Start, taps
 * controls by scene path, and reads Player.Screen() as lines of the form "path: text". Wealth
 * packs every value a purchase may touch into one string, so an equal string before and after a
 * declined payment shows that nothing changed. AndroidBilling.answerPaid is set to true partway
 * through a test, so each flow's unpaid path runs before its paid one.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// The shops and payments: tavern, mall, recharge, gift packs. Billing answers unpaid unless a test says paid.
public class ShopTests
{
    /// <summary>
    /// Path prefixes of the cloned window roots; a test appends a child name to address one
    /// control.
    /// </summary>
    const string Tavern = "UICanvas/NormalUIRoot/UIJiuGuan(Clone)/", Box = "UICanvas/PopupUIRoot/UIMessageBox(Clone)/";
    const string BuyDlg = "UICanvas/PopupUIRoot/UIBuyDlg(Clone)/", Gifts = "UICanvas/NormalUIRoot/UIRechargeActivity(Clone)/";
    /// <summary>
    /// Buy button of the first charge item; a path lookup finds the first of several clones with
    /// the same name, so later charge items are reached through GetChild instead.
    /// </summary>
    const string FirstCharge = "UICanvas/NormalUIRoot/UIRecharge(Clone)/mItemRoot/ChargeItem(Clone)/mBuy";

    static PlayerSelf Me { get { return PlayerSelf.Instance; } }
    static bool Open(WindowID id) { return UIWindowManager.Instance.CheckUIIsOpen(id); }

    /// What a purchase may change: gold, diamonds, the bag, the heroes and the gift flags.
    static string Wealth()
    {
        // Gold, diamonds, each bag entry as id x count, each hero id with a trailing ! when
        // JueXing is set, and the four gift flags run together, separated by spaces; equal strings
        // mean none of these changed.
        return Me.Gold + " " + Me.Diamond + " " + string.Join(",", Me.mBackPack.itemList.Select(i => i.EditId + "x" + i.Number))
            + " " + string.Join(",", Me.mPartners.Select(p => p.EditId + (p.JueXing ? "!" : "")))
            + " " + Me.mRActivityJueXing + Me.mRActivityBuffGift + Me.mRActivityEquipGift + Me.mRActivityResGift;
    }

    /// Opens the tavern and picks the hero at that place of the list (same-named items: tapped by the object itself).
    static void PickHero(int index)
    {
        GameRun.Tap("UILobby/mFunctionBottom/mJiuGuanBtn");
        // GetChild(index) picks by position because every list entry has the same clone name, so a
        // path lookup would always reach the first; index 1 is the second hero.
        Transform grid = GameObject.Find(Tavern + "mGridRoot").transform;
        Pointer.Tap(grid.GetChild(index).Find("mTouch").gameObject);
        GameRun.Frames(2);
    }

    [Fact]
    public void TavernBuysAHeroWithDiamondsAndShowsItInTheHeroWindow()
    {
        // The test returns without checking anything when GameRun.Elsewhere() is true; the same
        // guard opens every test here.
        if (GameRun.Elsewhere()) return;
        GameRun.Start();
        // 350 diamonds against the price of 300 shown below leave 50, which is checked both in
        // PlayerSelf and in the lobby's jewel counter.
        Me.Diamond = 350;
        PickHero(1);
        Assert.Contains(Tavern + "mPrice: 300", Player.Screen());
        GameRun.Tap(Tavern + "mBuyBtn");
        Assert.True(Me.HasTargetPartner(10002));
        Assert.Equal(50, Me.Diamond);
        Assert.Contains("UILobby/mResShow/mJewelValue: 50", Player.Screen());
        // The detail button opens the role window, and the hero's name may sit on any line under
        // that window, so the check does not depend on which child shows it.
        GameRun.Tap(Tavern + "mDetail");
        Assert.True(Open(WindowID.WindowID_Role));
        Assert.Contains(Player.Screen().Split('\n'), l => l.StartsWith("UICanvas/NormalUIRoot/UIRole(Clone)/") && l.EndsWith(": 影刺"));
    }

    [Fact]
    public void TavernShortOfDiamondsAsksToPayAndOnlyAPaidAnswerBuysTheHero()
    {
        if (GameRun.Elsewhere()) return;
        GameRun.Start();
        // A new game has too few diamonds for the hero at index 3, so buying brings up the payment
        // offer instead.
        PickHero(3);
        string before = Wealth();
        GameRun.Tap(Tavern + "mBuyBtn");
        Assert.Contains(Box + "mContent2: 450钻石，仅需30元", Player.Screen());
        // Confirming while billing answers unpaid must leave Wealth exactly as before.
        GameRun.Tap(Box + "mBtnOk");
        Assert.Equal(before, Wealth());
        AndroidBilling.answerPaid = true;
        // With paid answers, the same buy and confirm grant hero 10004 and leave the diamond count
        // at 0.
        GameRun.Tap(Tavern + "mBuyBtn");
        GameRun.Tap(Box + "mBtnOk");
        Assert.True(Me.HasTargetPartner(10004));
        Assert.Equal(0, Me.Diamond);
    }

    [Fact]
    public void TavernTrialStartsTheTrialBattleWithThatHero()
    {
        if (GameRun.Elsewhere()) return;
        GameRun.Start();
        PickHero(2);
        // The trial loads the Loading scene on the way to Fight. The client must be in
        // BattleSWMode, remember that the trial came from JiuGuan, and control hero 10003, the one
        // at index 2.
        GameRun.Tap(Tavern + "mShiWanBtn");
        GameRun.Frames(5);
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.Equal("Fight", Loading.NextLevelName);
        Assert.IsType<BattleSWMode>(GameSystem.Instance.mClient.mCurrentGameMode);
        Assert.True(GameSystem.Instance.mClient.LastShiWanFromJiuGuan);
        Assert.Equal(10003, Me.CtrlEId);
    }

    [Fact]
    public void MallBuysTwoWithGold()
    {
        if (GameRun.Elsewhere()) return;
        GameRun.Start();
        GameRun.Tap("UILobby/mFunctionTop/mMallBtn");
        GameRun.Tap("UICanvas/NormalUIRoot/UIMall(Clone)/mGridRoot/MallItem(Clone)/mBuy");
        // One tap of mAdd makes the count two, for a total of 1000. The 10000 gold of a new game
        // falls to 9000, the bag gets 20 of item 10002, and the buy dialog closes.
        GameRun.Tap(BuyDlg + "mAdd");
        Assert.Contains(BuyDlg + "mTotalGain: 1000", Player.Screen());
        GameRun.Tap(BuyDlg + "mBuyBtn");
        Assert.Equal(9000, Me.Gold);
        Assert.Equal(20, Me.mBackPack.GetTotalNumById(10002));
        Assert.False(Open(WindowID.WindowID_BuyDlg));
    }

    [Fact]
    public void MallLongPressCountsOnAndShortMoneyLeadsToRecharge()
    {
        if (GameRun.Elsewhere()) return;
        GameRun.Start();
        GameRun.Tap("UILobby/mFunctionTop/mMallBtn");
        GameRun.Tap("UICanvas/NormalUIRoot/UIMall(Clone)/mGridRoot/MallItem(Clone)/mBuy");
        // Holding mAdd for 30 frames repeats the increment; the range of 5 to 12 allows for frame
        // timing instead of fixing an exact count.
        Player.Run("down " + BuyDlg + "mAdd");
        GameRun.Frames(30);
        Player.Run("up " + BuyDlg + "mAdd");
        int held = int.Parse(GameObject.Find(BuyDlg + "mSellNum").GetComponent<UnityEngine.UI.Text>().text);
        Assert.InRange(held, 5, 12);
        // Holding mMinus for 60 frames stops at 1, not at 0 or below.
        Player.Run("down " + BuyDlg + "mMinus");
        GameRun.Frames(60);
        Player.Run("up " + BuyDlg + "mMinus");
        Assert.Contains(BuyDlg + "mSellNum: 1", Player.Screen());
        // Max sets a total of 49500, more than a new game's gold, and the red color tag shows it
        // cannot be paid.
        GameRun.Tap(BuyDlg + "mMaxBtn");
        Assert.Contains(BuyDlg + "mTotalGain: <color=#ff0000ff>49500</color>", Player.Screen());
        string before = Wealth();
        // Buying then shows the gold-not-enough box, whose OK opens the recharge window, and
        // Wealth stays unchanged.
        GameRun.Tap(BuyDlg + "mBuyBtn");
        Assert.Contains(Box + "mContent1: " + Global.GoldNotEnough, Player.Screen());
        GameRun.Tap(Box + "mBtnOk");
        Assert.True(Open(WindowID.WindowID_Recharge));
        Assert.Equal(before, Wealth());
    }

    [Fact]
    public void RechargeFromTheLobbyIsUnpaidAndAPaidAnswerGrantsItsPack()
    {
        if (GameRun.Elsewhere()) return;
        GameRun.Start();
        GameRun.Tap("UILobby/mFunctionTop/mRechargeBtn");
        string before = Wealth();
        // Unpaid, a tap on the first charge item changes nothing.
        GameRun.Tap(FirstCharge);
        Assert.Equal(before, Wealth());
        GameRun.Tap("UICanvas/NormalUIRoot/UIRecharge(Clone)/mClose");
        // Recharge is reopened through the jewel add button in the lobby's resource bar, a second
        // way in.
        GameRun.Tap("UILobby/mResShow/mJewelAdd");
        AndroidBilling.answerPaid = true;
        // Now paid, the first item adds 20000 to the 10000 gold of a new game. answerPaid stays
        // true, so the second item, found by position because the clones share a name, adds 20
        // diamonds.
        GameRun.Tap(FirstCharge);
        Assert.Equal(10000 + 20000, Me.Gold);
        Transform diamonds = GameObject.Find("UICanvas/NormalUIRoot/UIRecharge(Clone)/mItemRoot").transform.GetChild(1);
        Pointer.Tap(diamonds.Find("mBuy").gameObject);
        Assert.Equal(20, Me.Diamond);
    }

    [Fact]
    public void GiftPacksAreUnpaidAndEachPaidPackGrantsItsOwnReward()
    {
        if (GameRun.Elsewhere()) return;
        GameRun.Start();
        GameRun.Tap("UILobby/mFunctionTop/mActivityEnter/mButton");
        string before = Wealth();
        // An unpaid tap on the first pack must leave Wealth unchanged.
        GameRun.Tap(Gifts + "mActivityList/0/mRecharge");
        Assert.Equal(before, Wealth());
        AndroidBilling.answerPaid = true;
        GameRun.Tap(Gifts + "mActivityList/0/mRecharge");
        // The first paid pack sets JueXing on hero 10001 and sets the matching flag.
        Assert.True(Me.GetPartnerInfo(10001).JueXing && Me.mRActivityJueXing);
        Assert.Equal(6, Me.GetPartnerInfo(10001).SkillChains[1].mSkillsAuto.Count); // the reload holds each skill once
        // After the arrow, packs are addressed by the list entry names 2 and then 1: pack 2 equips
        // weapon 1020078 on hero 10001, and pack 1 puts one item 10012 in the bag.
        GameRun.Tap(Gifts + "mArrowRight");
        GameRun.Tap(Gifts + "mActivityList/2/mRecharge");
        Assert.Equal(1020078, Me.GetPartnerInfo(10001).GetEquipByType(EPartType.Wuqi).EditId);
        GameRun.Tap(Gifts + "mActivityList/1/mRecharge");
        Assert.Equal(1, Me.mBackPack.GetTotalNumById(10012));
        // Once these packs are bought, the window closes and its lobby button is gone;
        // GameObject.Find returns null for a missing or inactive object, so either case passes.
        Assert.False(Open(WindowID.WindowID_RActivity));
        Assert.Null(GameObject.Find("UILobby/mFunctionTop/mActivityEnter/mButton"));
    }

    [Fact]
    public void TheGiftWindowOpenedOverAnotherWindowIsOneAndCloses()
    {
        if (GameRun.Elsewhere()) return;
        GameRun.Start();
        // The guide is skipped first, then the role window is opened, so the gift window opens on
        // top of another window.
        GameRun.Tap("UICanvas/PopupUIRoot/UIGuide(Clone)/mJumpBtn");
        GameRun.Tap("UILobby/mFunctionBottom/mRoleBtn");
        GameRun.Tap("UILobby/mFunctionTop/mActivityEnter/mButton");
        // Exactly one UIRechargeActivity may exist, and closing it must leave none;
        // FindObjectsOfType sees only active objects.
        Assert.Single(Object.FindObjectsOfType<UIRechargeActivity>());
        GameRun.Tap(Gifts + "mCloseBtn");
        Assert.Empty(Object.FindObjectsOfType<UIRechargeActivity>());
    }

    [Fact]
    public void LimitedOfferIsUnpaidAndAPaidAnswerGrantsTheResourcePack()
    {
        if (GameRun.Elsewhere()) return;
        GameRun.Start();
        GameRun.Tap("UILobby/mFunctionTop/mXianshiEnter/mButton");
        string before = Wealth();
        // This is the same unpaid-then-paid pattern for the Xianshi offer: the paid tap puts one
        // item 10009 in the bag, closes the window and removes its lobby button.
        GameRun.Tap("UICanvas/NormalUIRoot/UIXianshiActivity(Clone)/mRechargeBtn");
        Assert.Equal(before, Wealth());
        AndroidBilling.answerPaid = true;
        GameRun.Tap("UICanvas/NormalUIRoot/UIXianshiActivity(Clone)/mRechargeBtn");
        Assert.Equal(1, Me.mBackPack.GetTotalNumById(10009));
        Assert.False(Open(WindowID.WindowID_Xianshi));
        Assert.Null(GameObject.Find("UILobby/mFunctionTop/mXianshiEnter/mButton"));
    }

    [Fact]
    public void TheLobbyOffersTheGiftPacksOnceADayWhenNoGuideIsShowing()
    {
        if (GameRun.Elsewhere()) return;
        string save = GameRun.Start();
        // No gift window appears on this first start; mGuideStart is cleared before quitting so
        // that the restarted session has no guide.
        Assert.False(Open(WindowID.WindowID_RActivity));
        Me.mGuideStart = false;
        Player.Run("quit");
        // Restart is given the save path returned by Start and the name of the method to run next;
        // nameof keeps the call in step if that method is renamed.
        GameRun.Restart(save, nameof(OfferedOnEntry));
    }

    public static void OfferedOnEntry(string save)
    {
        GameRun.Start(save);
        // On the restarted entry the gift window opens by itself. After it is closed, a round trip
        // through the mall back to the lobby must not bring it back.
        Assert.True(Open(WindowID.WindowID_RActivity));
        GameRun.Tap(Gifts + "mCloseBtn");
        GameRun.Tap("UILobby/mFunctionTop/mMallBtn");
        GameRun.Tap("UICanvas/NormalUIRoot/UIMall(Clone)/mClose");
        Assert.False(Open(WindowID.WindowID_RActivity));
    }
}
