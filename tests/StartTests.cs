/*
 * Checks a fresh start and a resume through the running game. A new game lands in Lobby with 10000
 * gold and the default hero, whose skill chains match their data, and quitting saves so that a
 * restart finds the changed gold.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartReachesTheLobbyWithANewGame()
    {
        if (GameRun.Elsewhere()) return;
        GameRun.Start();
        Assert.Equal("Lobby", Application.loadedLevelName);
        Assert.Contains("UILobby/mResShow/mGoldValue: 10000", Player.Screen());
        Assert.Equal(Global.DefPartId, PlayerSelf.Instance.GetFirstPartner().EditId);
    }

    [Fact]
    public void ANewGamesHeroHoldsEachSkillOfItsChainsOnce()
    {
        if (GameRun.Elsewhere()) return;
        GameRun.Start();
        foreach (SkillChain chain in PlayerSelf.Instance.GetFirstPartner().SkillChains)
        {
            DataSkillChain data = DataCache.GetSkillChainById(chain.Id);
            int[] ids = { data.skill01, data.skill02, data.skill03, data.skill04, data.skill05, data.skill06 };
            // mSkills holds one entry for each of the six configured ids that DataCache resolves
            // to a skill, so unknown ids are dropped; mSkillsAuto holds 6 whatever the data says.
            Assert.Equal(ids.Where(id => DataCache.GetSkillById(id) != null).Count(), chain.mSkills.Count);
            Assert.Equal(6, chain.mSkillsAuto.Count);
        }
    }

    [Fact]
    public void QuitSavesAndTheNextStartResumes()
    {
        if (GameRun.Elsewhere()) return;
        string save = GameRun.Start();
        PlayerSelf.Instance.Gold = 12345;
        Player.Run("quit");
        // Restart runs Resumed on the same save after the quit has written it.
        GameRun.Restart(save, nameof(Resumed));
    }

    public static void Resumed(string save)
    {
        GameRun.Start(save);
        Assert.Equal(12345, PlayerSelf.Instance.Gold);
        Assert.Contains("UILobby/mResShow/mGoldValue: 12345", Player.Screen());
        // The resumed save still holds exactly one hero.
        Assert.Single(PlayerSelf.Instance.mPartners);
    }
}
