/*
 * Checks the hero window through lobby taps: hero tabs, equipment strengthen and breakthrough,
 * skill upgrades, and the tips shown when material or gold runs short. Hero is the first partner
 * and Bag the player's backpack. Both are read afresh on each use, so changes made between taps
 * are seen. SetHelmet puts any helmet tier into the helmet slot so a case can start at a cap. The
 * strengthen case continues in Resumed, a fresh game on the same save that checks what was
 * written.
 */
using UnityEngine;
using Xunit;

public class HeroTests
{
    const string Role = "UICanvas/NormalUIRoot/UIRole(Clone)";
    const string Strength = Role + "/mTabPanel/mEquipStrengthNewScript";
    const string JinJie = Role + "/mTabPanel/mEquipJinJieScript";
    const string SkillUp = Role + "/mTabPanel/mSkillUpgradeScript/mSkillUpItems";
    const string Tip = "UICanvas/SystemTip/SystemTipItem(Clone)/mText: ";

    static PartnerInfo Hero { get { return PlayerSelf.Instance.GetFirstPartner(); } }
    static BackPack Bag { get { return PlayerSelf.Instance.mBackPack; } }

    static void SetHelmet(int id)
    {
        // Replaces the helmet slot with a new Equipment built from the data row of that id.
        Hero.EquipUpdate(Hero.GetEquipByType(EPartType.Toukui), new Equipment(DataCache.GetEquipById(id)));
    }

    [Fact]
    public void RoleButtonOpensTheHeroWindowWithATabPerHero()
    {
        if (GameRun.Elsewhere()) return;
        GameRun.Start();
        // the second hero's row lacks its last two skills and its ring
        DataHero row = DataCache.GetHeroById(10002);
        // The row is edited before AddPartner, so the added partner is built from the trimmed row.
        row.skill_5 = row.skill_6 = row.equip_4 = 0;
        PlayerSelf.Instance.AddPartner(10002, 1, false);
        GameRun.Tap("UILobby/mFunctionBottom/mRoleBtn");
        Assert.True(UIWindowManager.Instance.CheckUIIsOpen(WindowID.WindowID_Role));
        string screen = Player.Screen();
        Assert.Contains(Role + "/mTabPanel/mEquipScript/mName: 剑圣", screen);
        Assert.Contains(Role + "/mTabPanel/mEquipScript/mEquipGrids/0/mIcon: [toukui_1]", screen);
        Assert.Contains(Role + "/mTabPanel/mAttrAndSkillScript/mSkillGrids/0/mName: 疾风斩", screen);
        // Two heroes give two TabItem components under the tab panel.
        Assert.Equal(2, GameObject.Find(Role + "/mTabPanel").GetComponentsInChildren<TabItem>().Length);
        // the unselected tab goes first among its siblings: tapping it shows the second hero
        GameRun.Tap(Role + "/mTabPanel/RoleTabItem(Clone)/touchImg");
        screen = Player.Screen();
        Assert.Contains(Role + "/mTabPanel/mEquipScript/mName: 影刺", screen);
        // the grids it has no skill or ring for show nothing of the first hero's
        Assert.Contains(Role + "/mTabPanel/mAttrAndSkillScript/mSkillGrids/2/mName: ", screen);
        Assert.DoesNotContain(Role + "/mTabPanel/mAttrAndSkillScript/mSkillGrids/3/mName", screen);
        Assert.DoesNotContain(Role + "/mTabPanel/mEquipScript/mEquipGrids/3/mIcon", screen);
    }

    [Fact]
    public void StrengthenHelmetWithTwoMaterialsAndResumeAfterRestart()
    {
        if (GameRun.Elsewhere()) return;
        string save = GameRun.Start();
        DataCache.GetEquipById(1010020).expneed = 300; // the cap's own row is no step toward the cap
        // Two 10002 stones and one 10003 give 300 exp, which is 50 each plus 200. At 1 gold per 10
        // exp the confirm asks X 30, and gold goes from 10000 to 9970. The total still needed
        // drops by 300, from 2660 to 2360.
        Bag.ItemAddById(10002, 2);
        Bag.ItemAddById(10003, 1);
        GameRun.Tap("UILobby/mFunctionBottom/mStrengthBtn");
        Assert.Contains(Strength + "/mExpTotalNeed: 2660", Player.Screen());
        GameRun.Tap(Strength + "/mStrengthen");
        Assert.Contains(Role + "/mCailiaoConfirmDlg/mGoldNeed: X 30", Player.Screen());
        GameRun.Tap(Role + "/mCailiaoConfirmDlg/mConfirm");
        // 300 exp: levels 1-4 take 50+60+70+80, 40 left toward level 5's 90
        Equipment helmet = Hero.GetEquipByType(EPartType.Toukui);
        Assert.Equal(1010005, helmet.EditId);
        Assert.Equal(40, helmet.ExpCur);
        Assert.Equal(0, Bag.GetTotalNumById(10002) + Bag.GetTotalNumById(10003));
        Assert.Equal(9970, PlayerSelf.Instance.Gold);
        string screen = Player.Screen();
        Assert.Contains(Role + "/mStrengthenResult/mLevel2: 5/20", screen);
        Assert.Contains(Strength + "/mExpValue: 40/90", screen);
        Assert.Contains(Strength + "/mExpTotalNeed: 2360", screen);
        Player.Run("quit");
        // Restart reopens the save in a fresh game, where Resumed must find the level 5 helmet
        // with 40 exp and 9970 gold.
        GameRun.Restart(save, nameof(Resumed));
    }

    public static void Resumed(string save)
    {
        GameRun.Start(save);
        Assert.Equal(1010005, Hero.GetEquipByType(EPartType.Toukui).EditId);
        Assert.Equal(40, Hero.GetEquipByType(EPartType.Toukui).ExpCur);
        Assert.Equal(9970, PlayerSelf.Instance.Gold);
        GameRun.Tap("UILobby/mFunctionBottom/mStrengthBtn");
        Assert.Contains(Strength + "/mLevelValue: 5/20", Player.Screen());
    }

    [Fact]
    public void BreakThroughAHelmetAtItsCap()
    {
        if (GameRun.Elsewhere()) return;
        GameRun.Start();
        // A helmet at its level 20 cap breaks through with 1 of its 2 materials and 5000 of the
        // 10000 gold, reaching 1010021 at 21/40.
        SetHelmet(1010020);
        Bag.ItemAddById(10013, 2);
        GameRun.Tap("UILobby/mFunctionBottom/mJinJieBtn");
        string screen = Player.Screen();
        Assert.Contains(JinJie + "/mEquipNameDes: 铁盔", screen);
        Assert.Contains(JinJie + "/mCailiaoNumber: 2/1", screen);
        Assert.Contains(JinJie + "/mCost: 5000", screen);
        GameRun.Tap(JinJie + "/mJinJieBtn");
        Assert.Equal(1010021, Hero.GetEquipByType(EPartType.Toukui).EditId);
        Assert.Equal(1, Bag.GetTotalNumById(10013));
        Assert.Equal(5000, PlayerSelf.Instance.Gold);
        Assert.Contains(Role + "/mStrengthenResult/mLevel2: 21/40", Player.Screen());
    }

    [Fact]
    public void UpgradeASkillUpToTheHerosLevel()
    {
        if (GameRun.Elsewhere()) return;
        GameRun.Start();
        // Hero level 3 caps the skill at 3. From level 1 the taps pay 200 and then 300, and the
        // third tap spends nothing.
        Hero.Level = 3;
        GameRun.Tap("UILobby/mFunctionBottom/mSkillBtn");
        Assert.Contains(SkillUp + "/0/mCostValue: 200", Player.Screen());
        GameRun.Tap(SkillUp + "/0/mUpgrade");
        GameRun.Tap(SkillUp + "/0/mUpgrade");
        GameRun.Tap(SkillUp + "/0/mUpgrade");
        Assert.Equal(3, Hero.GetSkillChain(1002).mLevel);
        Assert.Equal(10000 - 200 - 300, PlayerSelf.Instance.Gold);
        Assert.Contains(SkillUp + "/0/mLevel: 3", Player.Screen());
    }

    [Fact]
    public void ShortOfMaterialOrGoldShowsTheTipAndChangesNothing()
    {
        if (GameRun.Elsewhere()) return;
        GameRun.Start();
        GameRun.Tap("UILobby/mFunctionBottom/mStrengthBtn");
        GameRun.Tap(Strength + "/mStrengthen");
        // With no material the tip is StrengthenError1. One 50-exp stone costs 5 gold at 1 per 10
        // exp, more than the 4 held, so the tip is StrengthenError2, no confirm dialog opens and
        // the helmet is unchanged.
        Assert.Contains(Tip + Global.StrengthenError1, Player.Screen());
        Bag.ItemAddById(10002, 1);
        PlayerSelf.Instance.Gold = 4;
        GameRun.Tap(Strength + "/mStrengthen");
        Assert.Contains(Tip + Global.StrengthenError2, Player.Screen());
        Assert.False(GameObject.Find(Role + "/mCailiaoConfirmDlg"));
        Assert.Equal(1010001, Hero.GetEquipByType(EPartType.Toukui).EditId);

        SetHelmet(1010020);
        GameRun.Tap(Role + "/mCloseBtn");
        GameRun.Tap("UILobby/mFunctionBottom/mJinJieBtn");
        GameRun.Tap(JinJie + "/mJinJieBtn");
        // With no material the breakthrough tip is JinJieError1. With one material but 4 gold
        // against 5000 it is JinJieError2, and nothing is spent.
        Assert.Contains(Tip + Global.JinJieError1, Player.Screen());
        Bag.ItemAddById(10013, 1);
        GameRun.Tap(JinJie + "/mJinJieBtn");
        Assert.Contains(Tip + Global.JinJieError2, Player.Screen());
        Assert.Equal(1010020, Hero.GetEquipByType(EPartType.Toukui).EditId);
        Assert.Equal(1, Bag.GetTotalNumById(10013));
        Assert.Equal(4, PlayerSelf.Instance.Gold);

        Hero.Level = 2;
        GameRun.Tap(Role + "/mCloseBtn");
        GameRun.Tap("UILobby/mFunctionBottom/mSkillBtn");
        // The 4 gold cannot pay the 200 cost, so the skill stays at 1 and the cost shows red.
        GameRun.Tap(SkillUp + "/0/mUpgrade");
        Assert.Equal(1, Hero.GetSkillChain(1002).mLevel);
        Assert.Equal(Color.red, GameObject.Find(SkillUp + "/0/mCostValue").GetComponent<UnityEngine.UI.Text>().color);
    }

    [Fact]
    public void StrengthenStopsAtTheCapWithinTheGoldAndPurpleShowsTheFullView()
    {
        if (GameRun.Elsewhere()) return;
        GameRun.Start();
        // gold 150 pays for 1500 exp: 7 of the 200-exp stones would pass it, so 7 are taken
        Bag.ItemAddById(10003, 20);
        PlayerSelf.Instance.Gold = 150;
        GameRun.Tap("UILobby/mFunctionBottom/mStrengthBtn");
        GameRun.Tap(Strength + "/mStrengthen");
        Assert.Contains(Role + "/mCailiaoConfirmDlg/mGoldNeed: X 140", Player.Screen());
        GameRun.Tap(Role + "/mCailiaoConfirmDlg/mConfirm");
        // Seven stones are spent, 20 to 13, and gold goes from 150 − 140 to 10.
        Assert.Equal(13, Bag.GetTotalNumById(10003));
        Assert.Equal(10, PlayerSelf.Instance.Gold);

        // more exp than the tier holds: the helmet stops at 20/20 and the strengthen button gives way to breakthrough
        PlayerSelf.Instance.Gold = 10000;
        // The 13 remaining stones, 2600 exp, are more than the tier holds. The helmet stops at
        // 1010020, the first-breakthrough flag is set, and the strengthen button gives way to one
        // that opens breakthrough.
        GameRun.Tap(Strength + "/mStrengthen");
        GameRun.Tap(Role + "/mCailiaoConfirmDlg/mConfirm");
        Assert.Equal(1010020, Hero.GetEquipByType(EPartType.Toukui).EditId);
        Assert.True(PlayerSelf.Instance.FirstStrengthToJinjie);
        Assert.False(GameObject.Find(Strength + "/mStrengthen"));
        GameRun.Tap(Strength + "/mJinjieBtn");
        Assert.Contains(JinJie + "/mEquipNameSrc: 布帽", Player.Screen());

        // At 1010061 the breakthrough panel is absent and the full view shows 61/80 instead.
        SetHelmet(1010061);
        GameRun.Tap(Role + "/mCloseBtn");
        GameRun.Tap("UILobby/mFunctionBottom/mJinJieBtn");
        Assert.False(GameObject.Find(JinJie));
        Assert.Contains(Role + "/mTabPanel/mEquipJinJieFullSpt/mEquipLevel: 61/80", Player.Screen());
    }
}
