using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class BattleTests
{
    const string FbList = "UICanvas/NormalUIRoot/UIFBSelect(Clone)";
    const string Attack = "UIBattle/mSkillPanelRight/mSkillBtns/0/mIcon";

    static RoleManager Roles { get { return GameSystem.Instance.mClient.mRoleManager; } }
    static Partner Hero { get { return RoleUtility.GetCurControlPartner(); } }

    /// From the lobby: the dungeon list, the stage in that slot of the first chapter, the loading, and the fight running.
    static void EnterStage(int slot)
    {
        GameRun.Tap("UILobby/mFbEnter/mNormalFb");
        GameRun.Tap(FbList + "/mItems/" + slot + "/mTouch");
        for (int i = 0; i < 300 && !(ToolUtility.GetBattleMode() is BattleMode m && m.mState == BattleMode.State.Run && Hero != null); i++)
            GameRun.Frames(1);
    }

    /// Plays the fight as a player does: walks with the on-screen keys toward the nearest monster (or right to the next
    /// wave) and taps attack when it is close, until the condition holds or the frames run out.
    static void Fight(System.Func<bool> until, int frames = 3000)
    {
        string held = null;
        Role enemy = null;
        for (int i = 0; i < frames && !until(); i++)
        {
            Partner hero = Hero;
            if (hero == null) { GameRun.Frames(1); continue; }
            if (enemy == null || enemy.IsDead || enemy.mRoleControl == null)
                enemy = Roles.GetAllAliveEnemy().OrderBy(e => Mathf.Abs(e.GetPositionZ() - hero.GetPositionZ())).FirstOrDefault();
            float dz = enemy == null ? 1 : enemy.GetPositionZ() - hero.GetPositionZ();
            Direction toward = dz > 0 ? Direction.Right : Direction.Left;
            string key = enemy == null || Mathf.Abs(dz) > 1.6f || Mathf.Abs(dz) > 0.3f && hero.mRoleControl.CurDir != toward
                ? (toward == Direction.Right ? "UIBattle/mDirectionkey/DirectionKeyRight" : "UIBattle/mDirectionkey/mLeftKey") : null;
            if (key != held && held != null) { Pointer.Up(GameObject.Find(held)); held = null; }
            if (key != null && held == null) { Pointer.Down(GameObject.Find(key)); held = key; }
            if (key == null && i % 4 == 0) Pointer.Tap(GameObject.Find(Attack));
            GameRun.Frames(1);
        }
        if (held != null) Pointer.Up(GameObject.Find(held));
    }

    static string Log(string s) { System.IO.File.AppendAllText("/tmp/scratch/log.txt", s + "\n"); return s; }
    static string State()
    {
        var rm = GameSystem.Instance.mClient.mRoleManager;
        var sb = new System.Text.StringBuilder();
        sb.Append("t=" + Time.time.ToString("0.0") + " ");
        foreach (var p in rm.mPartners) sb.Append($"P{p.EId} z={p.GetPositionZ():0.00} hp={p.mRoleBattleAttr.Hp} st={(RoleState)p.fsm.CurrentState.Id}; ");
        foreach (var e in rm.GetAllAliveEnemy()) sb.Append($"E{e.EId} z={e.GetPositionZ():0.00} hp={e.mRoleBattleAttr.Hp} st={(RoleState)e.fsm.CurrentState.Id}; ");
        sb.Append($"gold={PlayerSelf.Instance.Gold} state={ToolUtility.GetBattleMode()?.mState} step={PlayerSelf.Instance.fbManager.mStepId} dia={PlayerSelf.Instance.Diamond} ts={Time.timeScale}");
        return sb.ToString();
    }
    [Fact]
    public void Explore()
    {
        if (GameRun.Elsewhere()) return;
        System.IO.File.WriteAllText("/tmp/scratch/log.txt", "");
        GameRun.Start();
        EnterStage(0);
        for (int i = 0; i < 30; i++) { Fight(() => ToolUtility.GetBattleMode().mState == BattleMode.State.End, 30); Log(State()); }
        GameRun.Frames(90);
        Log(Player.Screen());
    }
}
