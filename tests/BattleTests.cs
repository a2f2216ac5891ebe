/*
 * Plays battles end to end through lobby taps, on-screen keys, keyboard input and stepped frames,
 * then checks roles, rewards, stage states, the clock and the battle UI. EnterStage takes the
 * lobby into a stage and waits until the battle mode runs with a controlled hero. MeetTheWave
 * holds the right key until enemies spawn. Fight steers toward a chosen enemy and taps attack
 * until a condition holds. Toughen gives a role 10000 HP so it survives measured hits. Several
 * cases edit DataCache rows or battle attributes after GameRun.Start and before entering, so the
 * stage starts with the edited values.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class BattleTests
{
    const string FbList = "UICanvas/NormalUIRoot/UIFBSelect(Clone)";
    const string Attack = "UIBattle/mSkillPanelRight/mSkillBtns/0/mIcon";

    /// <summary>
    /// Both properties read live objects on each use. Hero can be null while a scene loads, which
    /// EnterStage and Fight both wait out.
    /// </summary>
    static RoleManager Roles { get { return GameSystem.Instance.mClient.mRoleManager; } }
    static Partner Hero { get { return RoleUtility.GetCurControlPartner(); } }

    /// From the lobby: the dungeon list, the stage in that slot of the first chapter, the loading, and the fight running.
    static void EnterStage(int slot)
    {
        GameRun.Tap("UILobby/mFbEnter/mNormalFb");
        GameRun.Tap(FbList + "/mItems/" + slot + "/mTouch");
        // Steps one frame at a time, for at most 300 frames, until the mode is a BattleMode in Run
        // state and a hero is controlled. A timeout does not throw; the caller's asserts are what
        // fail.
        for (int i = 0; i < 300 && !(ToolUtility.GetBattleMode() is BattleMode m && m.mState == BattleMode.State.Run && Hero != null); i++)
            GameRun.Frames(1);
    }

    /// Plays the fight as a player does: walks with the on-screen keys toward the nearest monster (or right to the next
    /// wave) and taps attack when it is close, until the condition holds or the frames run out.
    static void Fight(System.Func<bool> until, int frames = 3000, System.Func<Role, bool> pick = null)
    {
        // held remembers the pressed direction key, so it is released before another key is
        // pressed and when the loop ends.
        string held = null;
        Role enemy = null;
        for (int i = 0; i < frames && !until(); i++)
        {
            Partner hero = Hero;
            if (hero == null) { GameRun.Frames(1); continue; }
            // Retargets only when the current enemy is gone, dead or without control. It picks the
            // living enemy, filtered by pick, that is nearest along z.
            if (enemy == null || enemy.IsDead || enemy.mRoleControl == null)
                enemy = Roles.GetAllAliveEnemy().Where(e => pick == null || pick(e)).OrderBy(e => Mathf.Abs(e.GetPositionZ() - hero.GetPositionZ())).FirstOrDefault();
            // With no enemy, dz defaults to 1, so the hero walks right toward the next wave.
            float dz = enemy == null ? 1 : enemy.GetPositionZ() - hero.GetPositionZ();
            Direction toward = dz > 0 ? Direction.Right : Direction.Left;
            // The hero walks when farther than 1.6, or when farther than 0.3 and facing away;
            // otherwise it stops. For example, dz = 1.0 while facing right gives no key, so it
            // attacks. dz = -1.0 while facing right holds the left key to turn and close in.
            string key = enemy == null || Mathf.Abs(dz) > 1.6f || Mathf.Abs(dz) > 0.3f && hero.mRoleControl.CurDir != toward
                ? (toward == Direction.Right ? "UIBattle/mDirectionkey/DirectionKeyRight" : "UIBattle/mDirectionkey/mLeftKey") : null;
            if (key != held && held != null) { Pointer.Up(GameObject.Find(held)); held = null; }
            if (key != null && held == null) { Pointer.Down(GameObject.Find(key)); held = key; }
            // Attack is tapped on every fourth frame while the hero is in range.
            if (key == null && i % 4 == 0) Pointer.Tap(GameObject.Find(Attack));
            GameRun.Frames(1);
        }
        // Releases the key still held so the next step does not start with it down.
        if (held != null) Pointer.Up(GameObject.Find(held));
    }

    /// <summary>
    /// Ended reads the mode without a null check, so it needs a battle mode to exist.
    /// </summary>
    static bool Ended() { return ToolUtility.GetBattleMode().mState == BattleMode.State.End; }

    [Fact]
    public void DungeonListTakesTheHeroesIntoTheOpenStage()
    {
        if (GameRun.Elsewhere()) return;
        GameRun.Start();
        PlayerSelf.Instance.AddPartner(10002);
        GameRun.Tap("UILobby/mFbEnter/mNormalFb");
        // The first stage's name shows in slot 0 without a lock flag, and slot 1 carries one.
        Assert.Contains(FbList + "/mItems/0/mName: 村口遇袭", Player.Screen());
        Assert.False(GameObject.Find(FbList + "/mItems/0/mLockFlag"));
        Assert.True(GameObject.Find(FbList + "/mItems/1/mLockFlag"));

        // Tapping the locked slot loads nothing: 90 frames later the scene is still Lobby.
        GameRun.Tap(FbList + "/mItems/1/mTouch");
        GameRun.Frames(90);
        Assert.Equal("Lobby", Application.loadedLevelName);

        GameRun.Tap(FbList + "/mItems/0/mTouch");
        GameRun.Frames(90);
        Assert.Equal("Fight", Application.loadedLevelName);
        Assert.Equal(10001, ToolUtility.GetBattleMode().mSceneId);
        // Both owned partners enter the fight, and the controlled hero is the first partner in
        // GetPartnersBySort order.
        Assert.Equal(new[] { 10001, 10002 }, Roles.mPartners.Select(p => p.EId).OrderBy(id => id));
        Assert.Equal(PlayerSelf.Instance.GetPartnersBySort()[0].EditId, Hero.EId);
    }

    [Fact]
    public void HeroWalksMeetsAWaveAndKillsItForGoldAndExp()
    {
        if (GameRun.Elsewhere()) return;
        GameRun.Start();
        EnterStage(0);
        // Holding keyboard D for 15 frames must move the hero more than one unit to the right.
        float z = Hero.GetPositionZ();
        Input.Press(KeyCode.D);
        GameRun.Frames(15);
        Input.Release(KeyCode.D);
        GameRun.Frames(2);
        Assert.True(Hero.GetPositionZ() > z + 1);

        // Holding the on-screen right key until enemies exist takes the hero past z 6. The wave
        // then has 30 frames before its two monsters are counted.
        Player.Run("down UIBattle/mDirectionkey/DirectionKeyRight");
        for (int i = 0; i < 300 && Roles.GetAllAliveEnemyCount() == 0; i++) GameRun.Frames(1);
        Player.Run("up UIBattle/mDirectionkey/DirectionKeyRight");
        Assert.True(Hero.GetPositionZ() > 6);
        GameRun.Frames(30);
        Assert.Equal(2, Roles.GetAllAliveEnemyCount());
        Assert.Equal(LayerMask.NameToLayer("Enemy"), Roles.GetAllAliveEnemy()[0].mRoleGO.layer);
        Assert.Equal(LayerMask.NameToLayer("Player"), Hero.mRoleGO.layer);
        // Waits until the hero has lost HP, then checks that the head label shows the current
        // value.
        for (int i = 0; i < 300 && Hero.mRoleBattleAttr.Hp == Hero.mRoleBattleAttr.HpMax; i++) GameRun.Frames(1);
        Assert.Contains("UIBattle/mPartnerHead/mHpValueLeft: " + Hero.mRoleBattleAttr.Hp, Player.Screen());
        Assert.True(Hero.mRoleBattleAttr.Hp < Hero.mRoleBattleAttr.HpMax);

        // Clearing this wave pays 100 gold and 120 exp to partner 10001.
        int gold = PlayerSelf.Instance.Gold, exp = PlayerSelf.Instance.GetPartnerInfo(10001).Exp;
        Fight(() => Roles.GetAllAliveEnemyCount() == 0);
        Assert.Equal(gold + 100, PlayerSelf.Instance.Gold);
        Assert.Equal(exp + 120, PlayerSelf.Instance.GetPartnerInfo(10001).Exp);
        Assert.Equal(0, Roles.GetAllAliveEnemyCount());
    }

    [Fact]
    public void KillingTheLastWaveWinsOpensTheNextStageAndGoesOn()
    {
        if (GameRun.Elsewhere()) return;
        GameRun.Start();
        EnterStage(0);
        // The win gives 20 diamonds, marks 10001 Passed and unlocks 10002. After 120 frames the
        // victory dialog shows the gain, and its next button loads scene 10002.
        Fight(Ended);
        Assert.Equal(20, PlayerSelf.Instance.Diamond);
        Assert.Equal(FubenManagerNew.FBState.Passed, PlayerSelf.Instance.fbManager.GetTargetState(10001));
        Assert.Equal(FubenManagerNew.FBState.UnLock, PlayerSelf.Instance.fbManager.GetTargetState(10002));
        GameRun.Frames(120);
        Assert.Contains("UIBattle/mVictoryDlg/mDiamondGain: 20", Player.Screen());

        GameRun.Tap("UIBattle/mVictoryDlg/mNextBtn");
        GameRun.Frames(90);
        Assert.Equal(10002, ToolUtility.GetBattleMode().mSceneId);
        Assert.NotNull(Hero);
    }

    [Fact]
    public void AVictoryWithoutDropsOnAStageWithNoNextOneShowsNoNextButton()
    {
        if (GameRun.Elsewhere()) return;
        GameRun.Start();
        // nextId 0 and empty drops for both monster groups: the victory dialog still offers again,
        // but no next button.
        DataCache.GetFubenById(10001).nextId = 0;
        foreach (int group in new[] { 1011, 1012 })
            foreach (MonsterInfo m in DataCache.GetMonsterGroupById(group).mMonstersList) m.mDrops = "";
        EnterStage(0);
        Fight(Ended);
        GameRun.Frames(120);
        Assert.True(GameObject.Find("UIBattle/mVictoryDlg/mAgainBtn"));
        Assert.False(GameObject.Find("UIBattle/mVictoryDlg/mNextBtn"));
    }

    /// Walks into the next wave and stands there with 1 HP until the monsters kill the hero.
    static void DieInTheWave()
    {
        // HP 1 lets the first hit kill. Then it waits up to 900 frames for no living partner, plus
        // two frames more.
        Hero.mRoleBattleAttr.Hp = 1;
        MeetTheWave();
        for (int i = 0; i < 900 && Roles.GetPartnerAliveCount() > 0; i++) GameRun.Frames(1);
        GameRun.Frames(2);
    }

    [Fact]
    public void ADeadHeroStopsTheClockRevivesForDiamondsThenLosesAndExits()
    {
        if (GameRun.Elsewhere()) return;
        GameRun.Start();
        EnterStage(0);
        Fight(Ended);
        GameRun.Frames(120);
        // Replays the same stage while holding the 20 diamonds just won.
        GameRun.Tap("UIBattle/mVictoryDlg/mAgainBtn");
        GameRun.Frames(90);
        Assert.Equal(20, PlayerSelf.Instance.Diamond);

        DieInTheWave();
        // With 20 diamonds the failure dialog shows them and has no recharge button.
        Assert.Contains("UIBattle/mFightFailed/mCurHave: 20", Player.Screen());
        Assert.Null(GameObject.Find("UIBattle/mFightFailed/mRechargeBtn"));
        // The clock stands still while the hero is dead: 60 frames leave mTimeOut unchanged.
        float left = ToolUtility.GetBattleMode().mTimeOut;
        GameRun.Frames(60);
        Assert.Equal(left, ToolUtility.GetBattleMode().mTimeOut);
        // Revive spends all 20 diamonds and closes the dialog. It puts the hero into the revive
        // state, invincible and at full HP, and 30 frames later the clock is running again.
        GameRun.Tap("UIBattle/mFightFailed/mReviveBtn");
        Assert.Equal(0, PlayerSelf.Instance.Diamond);
        Assert.False(GameObject.Find("UIBattle/mFightFailed"));
        Assert.Equal(RoleState.RoleStateRevive, (RoleState)Hero.fsm.CurrentState.Id);
        Assert.True(Hero.IsWudi);
        Assert.Equal(Hero.mRoleBattleAttr.HpMax, Hero.mRoleBattleAttr.Hp);
        GameRun.Frames(30);
        Assert.True(ToolUtility.GetBattleMode().mTimeOut < left);

        // At 0 diamonds the second death offers recharge instead of revive. Tapping it grants
        // nothing and leaves the hero dead, and exit goes back to the lobby.
        DieInTheWave();
        Assert.Null(GameObject.Find("UIBattle/mFightFailed/mReviveBtn"));
        GameRun.Tap("UIBattle/mFightFailed/mRechargeBtn");
        GameRun.Frames(5);
        Assert.Equal(0, PlayerSelf.Instance.Diamond);
        Assert.Equal(0, Roles.GetPartnerAliveCount());
        GameRun.Tap("UIBattle/mFightFailed/mExitBtn");
        GameRun.Frames(90);
        Assert.Equal("Lobby", Application.loadedLevelName);
    }

    [Fact]
    public void PauseStopsTimeUntilContinueAndExitLeaves()
    {
        if (GameRun.Elsewhere()) return;
        GameRun.Start();
        EnterStage(0);
        GameRun.Frames(30);
        GameRun.Tap("UIBattle/mPauseBtn");
        // With pause, timeScale is 0: holding right for 60 frames changes neither the clock nor
        // the hero's z.
        float left = ToolUtility.GetBattleMode().mTimeOut, z = Hero.GetPositionZ();
        Assert.True(GameObject.Find("UIBattle/mPauseMenu"));
        Player.Run("down UIBattle/mDirectionkey/DirectionKeyRight");
        GameRun.Frames(60);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(left, ToolUtility.GetBattleMode().mTimeOut);
        Assert.Equal(z, Hero.GetPositionZ());

        // Continue closes the menu and lets both move again. Leaving through the menu reaches the
        // lobby with timeScale back at 1.
        GameRun.Tap("UIBattle/mPauseMenu/mContinue");
        GameRun.Frames(30);
        Assert.False(GameObject.Find("UIBattle/mPauseMenu"));
        Assert.True(Hero.GetPositionZ() > z);
        Assert.True(ToolUtility.GetBattleMode().mTimeOut < left);

        GameRun.Tap("UIBattle/mPauseBtn");
        GameRun.Tap("UIBattle/mPauseMenu/mEixtToMenu");
        GameRun.Frames(90);
        Assert.Equal("Lobby", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TheTimeLimitRunsOutIntoTheNoTimeDialog()
    {
        if (GameRun.Elsewhere()) return;
        GameRun.Start();
        EnterStage(0);
        GameRun.Frames(60);
        // Counting 30 frames to a second, as the 16 * 30 and 5 * 30 waits below do, 60 + 178 × 30
        // frames make 180 seconds. The clock reads 00:00, the battle has ended and 10002 stays
        // locked.
        Assert.Contains("UIBattle/mCountDown/mTime: 02:5", Player.Screen());
        GameRun.Frames(178 * 30);
        Assert.Contains("UIBattle/mCountDown/mTime: 00:00", Player.Screen());
        Assert.True(Ended());
        Assert.Equal(FubenManagerNew.FBState.Locked, PlayerSelf.Instance.fbManager.GetTargetState(10002));
        GameRun.Tap("UIBattle/mFailedWithoutTime/mConfirm");
        GameRun.Frames(90);
        Assert.Equal("Lobby", Application.loadedLevelName);
    }

    [Fact]
    public void ABuffItemBuffsTheHeroOncePerTypeAndOneMissingIsQuickBought()
    {
        if (GameRun.Elsewhere()) return;
        GameRun.Start();
        PlayerSelf.Instance.mBackPack.ItemAddById(10006, 2);
        EnterStage(0);
        // Slot 0 shows the 2 owned items 10006. One tap spends one and multiplies attack by 1.3.
        float attack = Hero.mRoleBattleAttr.Attack;
        Assert.Contains("UIBattle/mBuffPanel/mBuffItems/0/mNumber: 2", Player.Screen());
        GameRun.Tap("UIBattle/mBuffPanel/mBuffItems/0/mTouch");
        Assert.Equal(1, PlayerSelf.Instance.mBackPack.GetTotalNumById(10006));
        Assert.Equal(attack * 1.3f, Hero.mRoleBattleAttr.Attack, 3);
        Assert.Contains("UIBattle/mBuffPanel/mBuffItems/0/mNumber: 1", Player.Screen());
        // Taps while the buff holds spend nothing, even after 16 seconds. Five seconds later
        // attack is back to its base value.
        GameRun.Tap("UIBattle/mBuffPanel/mBuffItems/0/mTouch");
        GameRun.Frames(16 * 30);
        GameRun.Tap("UIBattle/mBuffPanel/mBuffItems/0/mTouch");
        Assert.Equal(1, PlayerSelf.Instance.mBackPack.GetTotalNumById(10006));
        GameRun.Frames(5 * 30);
        Assert.Equal(attack, Hero.mRoleBattleAttr.Attack, 3);

        // Item 10007 in slot 1 is not owned, so the tap pauses the game behind a message box. OK
        // at 0 diamonds buys nothing and resumes.
        GameRun.Tap("UIBattle/mBuffPanel/mBuffItems/1/mTouch");
        Assert.Equal(0, Time.timeScale);
        GameRun.Tap("UICanvas/PopupUIRoot/UIMessageBox(Clone)/mBtnOk");
        Assert.Equal(0, PlayerSelf.Instance.mBackPack.GetTotalNumById(10007));
        Assert.Equal(1, Time.timeScale);

        // With 20 diamonds, OK buys one for 15 (20 to 5). The next tap uses it at once, making the
        // hero invincible.
        PlayerSelf.Instance.Diamond = 20;
        GameRun.Tap("UIBattle/mBuffPanel/mBuffItems/1/mTouch");
        GameRun.Tap("UICanvas/PopupUIRoot/UIMessageBox(Clone)/mBtnOk");
        Assert.Equal(5, PlayerSelf.Instance.Diamond);
        GameRun.Tap("UIBattle/mBuffPanel/mBuffItems/1/mTouch");
        Assert.True(Hero.IsWudi);
        Assert.Equal(0, PlayerSelf.Instance.mBackPack.GetTotalNumById(10007));
    }

    static void Toughen(Role role)
    {
        // 10000 HP keeps the monster alive through several hits, so each drop can be compared with
        // an exact figure.
        role.mRoleBattleAttr.HpMax = 10000;
        role.mRoleBattleAttr.Hp = 10000;
    }

    /// Walks right until the next wave has spawned and come out of its birth.
    static List<Role> MeetTheWave()
    {
        // Holds right for up to 600 frames, then allows 45 frames. The returned list is the live
        // one at that moment, so index 0 is whichever enemy it holds first.
        Player.Run("down UIBattle/mDirectionkey/DirectionKeyRight");
        for (int i = 0; i < 600 && Roles.GetAllAliveEnemyCount() == 0; i++) GameRun.Frames(1);
        Player.Run("up UIBattle/mDirectionkey/DirectionKeyRight");
        GameRun.Frames(45);
        return Roles.GetAllAliveEnemy();
    }

    [Fact]
    public void AHitDealsSkillAttackLessDefenseAndACritDoubles()
    {
        if (GameRun.Elsewhere()) return;
        GameRun.Start();
        EnterStage(0);
        Role monster = MeetTheWave()[0];
        Toughen(monster);
        // Crit 0 rules out a critical. The expected hit is attack × 1.0 − 5, rounded: for example,
        // attack 25 gives 20, leaving 9980.
        Hero.mRoleBattleAttr.Crit = 0;
        int hit = Mathf.RoundToInt(Hero.mRoleBattleAttr.Attack * 1.0f - 5);
        Fight(() => monster.mRoleBattleAttr.Hp < 10000, 600, e => e == monster);
        Assert.Equal(10000 - hit, monster.mRoleBattleAttr.Hp);
        Assert.Contains("Hud/HudText(Clone): -" + hit, Player.Screen());

        // Crit 1 makes the next hit critical and doubled, so HP reaches 10000 − hit − 2 × hit =
        // 10000 − 3 × hit.
        Hero.mRoleBattleAttr.Crit = 1;
        Fight(() => monster.mRoleBattleAttr.Hp < 10000 - hit, 600, e => e == monster);
        Assert.Equal(10000 - 3 * hit, monster.mRoleBattleAttr.Hp);
    }

    [Fact]
    public void AHitKnocksBackOnlyAMonsterLessToughThanTheBlow()
    {
        if (GameRun.Elsewhere()) return;
        GameRun.Start();
        EnterStage(0);
        Role monster = MeetTheWave()[0];
        Toughen(monster);
        System.Func<bool> knocked = () => monster.checkInState(RoleState.RoleStateHurtBack) || monster.checkInState(RoleState.RoleStateHurtFly);
        Hero.mRoleBattleAttr.Crit = 0;
        // At Tough 100 the fight goes on until HP is below 9600, and no knock state may appear on
        // the way.
        monster.mRoleBattleAttr.Tough = 100;
        bool wasKnocked = false;
        // |= keeps wasKnocked true once seen, because the knock state may have passed before the
        // loop ends.
        Fight(() => (wasKnocked |= knocked()) || monster.mRoleBattleAttr.Hp < 9600, 900, e => e == monster);
        Assert.False(wasKnocked);

        // At Tough 49 the very next hit must leave the monster knocked back or flying.
        monster.mRoleBattleAttr.Tough = 49;
        int hp = monster.mRoleBattleAttr.Hp;
        Fight(() => monster.mRoleBattleAttr.Hp < hp, 600, e => e == monster);
        Assert.True(knocked());
    }

    [Fact]
    public void EachSectionsWaveComesOnlyAfterThePreviousOneDies()
    {
        if (GameRun.Elsewhere()) return;
        GameRun.Start();
        EnterStage(0);
        GameRun.Frames(60);
        // No enemy exists at the start and the go flag shows. The flag hides once the two-monster
        // wave spawns.
        Assert.Equal(0, Roles.GetAllAliveEnemyCount());
        Assert.True(GameObject.Find("UIBattle/mGoFlag"));
        Assert.Equal(2, MeetTheWave().Count);
        Assert.False(GameObject.Find("UIBattle/mGoFlag"));
        foreach (Role m in Roles.GetAllAliveEnemy()) Toughen(m);
        // The toughened wave stays alive while the hero is moved to z 20. Sixty frames later there
        // are still only two enemies, so the next wave is waiting for this one.
        Hero.mRoleControl.transform.position = new Vector3(0, 0, 20);
        GameRun.Frames(60);
        Assert.Equal(2, Roles.GetAllAliveEnemyCount());

        // HP 1 lets each monster die to one hit. Then the go flag returns, the next wave has three
        // monsters, and the stage is not over.
        foreach (Role m in Roles.GetAllAliveEnemy()) m.mRoleBattleAttr.Hp = 1;
        Fight(() => Roles.GetAllAliveEnemyCount() == 0);
        Assert.True(GameObject.Find("UIBattle/mGoFlag"));
        Assert.Equal(3, MeetTheWave().Count);
        Assert.False(Ended());
    }

    [Fact]
    public void AWaveOfMonstersWithoutDataIsPassedAndTheStageWon()
    {
        if (GameRun.Elsewhere()) return;
        GameRun.Start();
        // Every monster of group 1012 gets id 1. After the first wave is cleared, walking right
        // must still end the stage within 600 frames.
        foreach (MonsterInfo m in DataCache.GetMonsterGroupById(1012).mMonstersList) m.mMonsterId = 1;
        EnterStage(0);
        MeetTheWave();
        Fight(() => Roles.GetAllAliveEnemyCount() == 0);
        Player.Run("down UIBattle/mDirectionkey/DirectionKeyRight");
        for (int i = 0; i < 600 && !Ended(); i++) GameRun.Frames(1);
        Assert.True(Ended());
    }

    [Fact]
    public void TheBossKillTakesItsWaveAndWinsTheStage()
    {
        if (GameRun.Elsewhere()) return;
        GameRun.Start();
        // Setting mStepId to 10004 and calling Init makes the stage in slot 3 enterable. Attack ×
        // 5 and 10000 HP shorten the fight and keep the hero alive.
        PlayerSelf.Instance.fbManager.mStepId = 10004;
        PlayerSelf.Instance.fbManager.Init();
        EnterStage(3);
        Hero.mRoleBattleAttr.Attack *= 5;
        Toughen(Hero);
        // Thirty frames after the boss appears, its HP bar shows and three enemies live.
        Fight(() => Roles.GetAllAliveEnemy().Any(e => e is Boss));
        GameRun.Frames(30);
        Assert.True(GameObject.Find("UIBattle/mBossHp"));
        Assert.Equal(3, Roles.GetAllAliveEnemyCount());
        int gold = PlayerSelf.Instance.Gold;
        // Only the boss is targeted. Its death must leave no enemies and pay 1000 + 60 + 60 gold,
        // then hide the bar, end the stage, unlock 10005 and show 50 diamonds.
        Fight(() => Roles.GetAllAliveEnemy().All(e => !(e is Boss)), 3000, e => e is Boss);
        Assert.Equal(0, Roles.GetAllAliveEnemyCount());
        Assert.Equal(gold + 1000 + 60 + 60, PlayerSelf.Instance.Gold);
        Assert.False(GameObject.Find("UIBattle/mBossHp"));
        Assert.True(Ended());
        Assert.Equal(FubenManagerNew.FBState.UnLock, PlayerSelf.Instance.fbManager.GetTargetState(10005));
        GameRun.Frames(120);
        Assert.Contains("UIBattle/mVictoryDlg/mDiamondGain: 50", Player.Screen());
    }

    [Fact]
    public void TheTrialRowTakesANewHeroWhoseFullScreenSkillHitsAndIsDragged()
    {
        if (GameRun.Elsewhere()) return;
        GameRun.Start();
        PlayerSelf.Instance.AddPartner(10002);
        PlayerSelf.Instance.AddPartner(10003);
        GameRun.Tap("UILobby/mFbEnter/mNormalFb");
        GameRun.Tap(FbList + "/mShiWanBtn");
        // The trial box starts a BattleSWMode, polled as EnterStage polls. Its hero is 10004,
        // which the player does not own.
        GameRun.Tap("UICanvas/PopupUIRoot/UIShiWanBox(Clone)/mShiWan");
        for (int i = 0; i < 300 && !(ToolUtility.GetBattleMode() is BattleMode m && m.mState == BattleMode.State.Run && Hero != null); i++)
            GameRun.Frames(1);
        Assert.IsType<BattleSWMode>(ToolUtility.GetBattleMode());
        Assert.Equal(10004, Hero.EId);

        List<Role> wave = MeetTheWave();
        float z = Hero.GetPositionZ();
        // One monster stands 5 behind the hero and one stands 1 ahead, so damage to both shows the
        // skill reaches both sides.
        wave[0].mRoleControl.transform.position = new Vector3(0, 0, z - 5);
        wave[1].mRoleControl.transform.position = new Vector3(0, 0, z + 1);
        // Pressing and releasing right faces the hero right, and z is read again afterwards.
        Player.Run("down UIBattle/mDirectionkey/DirectionKeyRight");
        Player.Run("up UIBattle/mDirectionkey/DirectionKeyRight");
        z = Hero.GetPositionZ();
        // Skill slot 5 hurts both monsters, opens the mBaPingTouch area and puts the hero in the
        // BaPing skill state.
        GameRun.Tap("UIBattle/mSkillPanelRight/mSkillBtns/5/mTouch");
        GameRun.Frames(30);
        Assert.True(wave.All(m => m.mRoleBattleAttr.Hp < m.mRoleBattleAttr.HpMax));
        Assert.True(GameObject.Find("UIBattle/mBaPingTouch"));
        Assert.True(Hero.checkInState(RoleState.RoleStateBaPingSkill));
        // The drag point is the screen position two units left of the hero. The hero follows it to
        // z − 2 and faces left, snaps back to z on release, and stands again within 90 frames.
        Vector3 left = Camera.main.WorldToScreenPoint(Hero.mRoleControl.transform.position + new Vector3(0, 0, -2));
        Player.Run($"down UIBattle/mBaPingTouch {left.x} {left.y}");
        GameRun.Frames(5);
        Assert.Equal(z - 2, Hero.GetPositionZ(), 2);
        Assert.Equal(Direction.Left, Hero.mRoleControl.CurDir);
        Player.Run("up UIBattle/mBaPingTouch");
        Assert.Equal(z, Hero.GetPositionZ());
        GameRun.Frames(90);
        Assert.False(GameObject.Find("UIBattle/mBaPingTouch"));
        Assert.True(Hero.checkInState(RoleState.RoleStateStand));
    }
}
