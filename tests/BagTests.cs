/*
 * Drives the bag window with the same taps a player makes, then checks backpack counts, gold,
 * diamonds, on-screen text and the saved archive. Each fact first reruns itself in a fresh game
 * through GameRun.Elsewhere and starts a new save folder. It then seeds the backpack with
 * ItemAddById and opens the bag through OpenBag. OpenBag waits 20 frames so the bag's grids exist
 * before anything inside them is tapped.
 */
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class BagTests
{
    const string Bag = "UICanvas/NormalUIRoot/UIBag(Clone)/";

    static void OpenBag(int tab = 0)
    {
        GameRun.Tap("UILobby/mFunctionBottom/mBagBtn");
        GameRun.Frames(20);
        // Tab 0 needs no tap; any higher index taps that tab's touch image. The sell and detail
        // cases use tab 1.
        if (tab > 0) GameRun.Tap(Bag + "mTabs/" + tab + "/touchImg");
    }

    static void Select(int eid)
    {
        // Taps the item's own mTouch child so that item is the selected one when the info panel's
        // buttons are tapped next.
        Pointer.Tap(UIBag.Instance.GetItemObjectById(eid).transform.Find("mTouch").gameObject);
    }

    static int Count(int eid) { return PlayerSelf.Instance.mBackPack.GetTotalNumById(eid); }

    /// <summary>
    /// Reads the archive.json that the game writes into the folder GameRun.Start returned, so a
    /// case can check what reached disk as well as memory.
    /// </summary>
    static string Saved(string save) { return File.ReadAllText(Path.Combine(save, "archive.json")); }

    [Fact]
    public void UseTwoGiftsGainsItemsAndGoldAndShowsThem()
    {
        // In the default load context Elsewhere runs this same method inside a fresh game and
        // returns true, so this outer call ends here. Inside the fresh game it returns false, and
        // the steps below run.
        if (GameRun.Elsewhere()) return;
        string save = GameRun.Start();
        PlayerSelf.Instance.mBackPack.ItemAddById(10001, 1);
        OpenBag();
        GameRun.Tap(Bag + "mGoodsInfo/mUseBtn");
        // mAdd raises the use count by one before use. Afterwards no 10001 may be left.
        GameRun.Tap(Bag + "mUseDialogScript/mAdd");
        GameRun.Tap(Bag + "mUseDialogScript/mUseBtn");
        Assert.Equal(0, Count(10001));
        Assert.Equal(6, Count(10005));
        Assert.Equal(20, Count(10002));
        Assert.Equal(4, Count(10006));
        // Gold of 14000 together with the popup's "X 4000" means the used gifts paid 4000 on top
        // of 10000.
        Assert.Equal(14000, PlayerSelf.Instance.Gold);
        Assert.True(UIWindowManager.Instance.CheckUIIsOpen(WindowID.WindowID_GainPop));
        Assert.Contains("UIGainPopDlg(Clone)/mGold: X 4000", Player.Screen());
        Assert.Contains("\"Gold\": 14000", Saved(save));
    }

    [Fact]
    public void UseBelowTheUseLevelIsRefused()
    {
        if (GameRun.Elsewhere()) return;
        GameRun.Start();
        PlayerSelf.Instance.mBackPack.ItemAddById(10010, 1);
        OpenBag();
        Select(10010);
        GameRun.Tap(Bag + "mGoodsInfo/mUseBtn");
        // A refused use never opens the use dialog and shows the level message. The item stays and
        // no diamonds are granted.
        Assert.False(UIBag.Instance.mUseDialogScript.gameObject.activeSelf);
        Assert.Contains(Global.LevelNotEnoughToUse, Player.Screen());
        Assert.Equal(1, Count(10010));
        Assert.Equal(0, PlayerSelf.Instance.Diamond);
    }

    [Fact]
    public void SellTwoStonesGivesTheirPrice()
    {
        if (GameRun.Elsewhere()) return;
        string save = GameRun.Start();
        PlayerSelf.Instance.mBackPack.ItemAddById(10002, 10);
        OpenBag(1);
        GameRun.Tap(Bag + "mGoodsInfo/mSellBtn");
        // The sell count starts at 1 and mAdd makes it 2. Ten stones become 8, and gold goes from
        // 10000 to 10020, which is 10 per stone. The new gold appears both in the archive and on
        // the lobby label.
        GameRun.Tap(Bag + "mSellDialogScript/mAdd");
        GameRun.Tap(Bag + "mSellDialogScript/mSellBtn");
        Assert.Equal(8, Count(10002));
        Assert.Equal(10020, PlayerSelf.Instance.Gold);
        Assert.Contains("\"Gold\": 10020", Saved(save));
        Assert.Contains("UILobby/mResShow/mGoldValue: 10020", Player.Screen());
    }

    [Fact]
    public void SellCountStaysWithinTheStack()
    {
        if (GameRun.Elsewhere()) return;
        GameRun.Start();
        PlayerSelf.Instance.mBackPack.ItemAddById(10002, 3);
        OpenBag(1);
        GameRun.Tap(Bag + "mGoodsInfo/mSellBtn");
        // Minus at 1 stays at 1. Max sets the count to the stack of 3, and a further add cannot
        // pass it, so all three sell: 0 left and 10000 + 3 × 10 = 10030.
        GameRun.Tap(Bag + "mSellDialogScript/mMinus");
        Assert.Contains("mSellDialogScript/mSellNum: 1", Player.Screen());
        GameRun.Tap(Bag + "mSellDialogScript/mMaxBtn");
        GameRun.Tap(Bag + "mSellDialogScript/mAdd");
        GameRun.Tap(Bag + "mSellDialogScript/mSellBtn");
        Assert.Equal(0, Count(10002));
        Assert.Equal(10030, PlayerSelf.Instance.Gold);
    }

    [Fact]
    public void DetailListsTheStagesThatDropTheItem()
    {
        if (GameRun.Elsewhere()) return;
        GameRun.Start();
        PlayerSelf.Instance.mBackPack.ItemAddById(10004, 1);
        OpenBag(1);
        GameRun.Tap(Bag + "mGoodsInfo/mDetailBtn");
        Assert.True(UIWindowManager.Instance.CheckUIIsOpen(WindowID.WindowID_Detail));
        string screen = Player.Screen();
        // Item 10004's detail must name stages 10005 and 10006 as sources, using their data names,
        // and must not name stage 10001.
        foreach (int id in new[] { 10005, 10006 })
            Assert.Contains("BagItemSrcItem(Clone)/mSrcName: " + DataCache.GetFubenById(id).name, screen);
        Assert.DoesNotContain("BagItemSrcItem(Clone)/mSrcName: " + DataCache.GetFubenById(10001).name, screen);
    }

    [Fact]
    public void MallBuyAndPaidRechargeFlyTheirGains()
    {
        if (GameRun.Elsewhere()) return;
        GameRun.Start();
        GameRun.Tap("UILobby/mFunctionTop/mMallBtn");
        GameRun.Tap("UICanvas/NormalUIRoot/UIMall(Clone)/mGridRoot/MallItem(Clone)/mBuy");
        GameRun.Tap("UICanvas/PopupUIRoot/UIBuyDlg(Clone)/mBuyBtn");
        // The first mall item gives 10 stones for 500 gold. Its icon flies in the lobby gain
        // strip, which is hidden again within 70 frames.
        Assert.Equal(10, Count(10002));
        Assert.Equal(9500, PlayerSelf.Instance.Gold);
        Assert.Contains("UILobby/mUIGainFly/mGoodsRoot/GoodsGrid(Clone)/mIcon: [item_stone1]", Player.Screen());
        GameRun.Frames(70);
        Assert.False(UILobby.Instance.mUIGainFly.gameObject.activeSelf);

        // With answerPaid set, the recharge purchase is answered as paid. Two frames later 20000
        // gold has arrived (9500 to 29500), and the gain strip shows only gold, with no diamond or
        // item entries.
        AndroidBilling.answerPaid = true;
        GameRun.Tap("UILobby/mFunctionTop/mRechargeBtn");
        GameRun.Tap("UICanvas/NormalUIRoot/UIRecharge(Clone)/mItemRoot/ChargeItem(Clone)/mBuy");
        GameRun.Frames(2);
        Assert.Equal(29500, PlayerSelf.Instance.Gold);
        string screen = Player.Screen();
        Assert.Contains("UILobby/mUIGainFly/mGold: X 20000", screen);
        Assert.DoesNotContain("UILobby/mUIGainFly/mDiamond", screen);
        Assert.DoesNotContain("UILobby/mUIGainFly/mGoodsRoot/GoodsGrid(Clone)", screen);
    }
}
