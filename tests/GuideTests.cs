/*
 * Checks the guide chains as a player meets them: the bag chain from lobby load to a save that
 * keeps it finished, the strengthen chain that runs only after it, skipping a chain whose target
 * is missing, and the first-fight chain. Pointing is the probe for every step. Progress is read
 * from PlayerSelf.Instance.mGuide by chain index. The restart case continues in
 * NoGuideAfterRestart, a fresh game that GameRun.Restart opens on the same save folder.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GuideTests
{
    const string Guide = "UICanvas/PopupUIRoot/UIGuide(Clone)";
    const string Bag = "UICanvas/NormalUIRoot/UIBag(Clone)";
    const string Role = "UICanvas/NormalUIRoot/UIRole(Clone)";

    /// The guide is up and its finger points at a target that was found.
    static bool Pointing()
    {
        // Both parts are needed, because the guide window can be open while its finger is absent.
        return UIWindowManager.Instance.CheckUIIsOpen(WindowID.WindowID_Guide) && GameObject.Find(Guide + "/mClickFiger") != null;
    }

    [Fact]
    public void TheBagChainRunsFromTheLobbyLoadToTheSavedProgress()
    {
        if (GameRun.Elsewhere()) return;
        string save = GameRun.Start();
        Assert.True(Pointing());
        GameRun.Tap("UILobby/mFunctionBottom/mBagBtn");
        // The finger is gone right after the tap and back once 20 frames let the bag build.
        Assert.False(Pointing());
        GameRun.Frames(20);
        Assert.True(Pointing());
        GameRun.Tap(Bag + "/mGridsRoot/GoodsGrid(Clone)/mTouch");
        Assert.True(Pointing());
        GameRun.Tap(Bag + "/mGoodsInfo/mUseBtn");
        Assert.False(Pointing());
        // Using the gift finishes chain 0.
        Assert.True(PlayerSelf.Instance.mGuide[0].isOver);
        // After quit, Restart runs NoGuideAfterRestart in a fresh game on the same save. There
        // chain 0 must still be over and no finger may show.
        Player.Run("quit");
        GameRun.Restart(save, nameof(NoGuideAfterRestart));
    }

    public static void NoGuideAfterRestart(string save)
    {
        GameRun.Start(save);
        Assert.False(Pointing());
        Assert.True(PlayerSelf.Instance.mGuide[0].isOver);
    }

    [Fact]
    public void TheStrengthenChainWaitsForTheBagChainThenRunsToItsEnd()
    {
        if (GameRun.Elsewhere()) return;
        GameRun.Start();
        PlayerSelf.Instance.mBackPack.ItemAddById(10002, 10);
        GameRun.Tap("UILobby/mFunctionBottom/mBagBtn");
        GameRun.Tap(Bag + "/mCloseBtn"); // fires ToukuiCanStrengthen while the bag chain is not over
        // Closing the bag before chain 0 is over starts nothing.
        Assert.False(Pointing());
        GameRun.Tap("UILobby/mFunctionBottom/mBagBtn");
        GameRun.Frames(20);
        // Skipping finishes chain 0. With 10 stones in the bag, closing the bag now points for
        // chain 1, which then follows strength, strengthen and confirm to its end.
        GameRun.Tap(Guide + "/mJumpBtn");
        Assert.True(PlayerSelf.Instance.mGuide[0].isOver);
        GameRun.Tap(Bag + "/mCloseBtn");
        Assert.True(Pointing());
        GameRun.Tap("UILobby/mFunctionBottom/mStrengthBtn");
        Assert.True(Pointing());
        GameRun.Tap(Role + "/mTabPanel/mEquipStrengthNewScript/mStrengthen");
        Assert.True(Pointing());
        GameRun.Tap(Role + "/mCailiaoConfirmDlg/mConfirm");
        Assert.False(Pointing());
        Assert.True(PlayerSelf.Instance.mGuide[1].isOver);
    }

    [Fact]
    public void AStepWhoseTargetIsMissingSkipsItsChainAndTheNextChainRuns()
    {
        if (GameRun.Elsewhere()) return;
        GameRun.Start();
        PlayerSelf.Instance.mBackPack.DeleteProp(10001, 1); // the gift that the bag step points at
        PlayerSelf.Instance.mBackPack.ItemAddById(10002, 10);
        GameRun.Tap("UILobby/mFunctionBottom/mBagBtn");
        GameRun.Frames(20);
        // Without its target the bag step shows no finger, yet chain 0 counts as over, and closing
        // the bag points for the next chain.
        Assert.False(Pointing());
        Assert.True(PlayerSelf.Instance.mGuide[0].isOver);
        GameRun.Tap(Bag + "/mCloseBtn");
        Assert.True(Pointing());
    }

    [Fact]
    public void TheFirstFightChainEndsOnTheRightKeyAndClearsTheFirstFightFlag()
    {
        if (GameRun.Elsewhere()) return;
        GameRun.Start();
        GameRun.Tap(Guide + "/mJumpBtn");
        PlayerSelf.Instance.SetPartnersForFight(new List<int> { Global.DefPartId });
        // Skips the bag chain, sets the default partner to fight and loads the fight directly. One
        // D press ends chain 2 and clears FirstFight.
        ToolUtility.ChangeScene(10001, "Fight", "Loading");
        GameRun.Frames(150);
        Assert.Equal("Fight", Application.loadedLevelName);
        Assert.True(Pointing());
        Player.Run("key D");
        Assert.False(Pointing());
        Assert.False(PlayerSelf.Instance.FirstFight);
        Assert.True(PlayerSelf.Instance.mGuide[2].isOver);
    }
}
