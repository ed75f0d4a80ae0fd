using System.Linq;
using GameServer;
using Xunit;

/// <summary>
/// The towers, the challenge, the achievement battles and the soul field (D10, D11, D12, G07) as a new player reaches
/// them with ./start.
/// </summary>
public class TowerJobsTests
{
    [Fact]
    public void D12_AnAchievementBattleWaitsForTheOneBeforeItAndTheFirstIsWonByItsFight()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = run.InCity();
            Assert.False(game.Shows("AchieveBtn/Flag"));
            game.Click("AchieveBtn");
            game.Until(() => (game.Label("AchieveUI/mEnterConditionLbl") ?? "").Contains("(1/1)"));
            game.Until(() => game.Shows("AchieveBtn/Flag"));
            // the second battle, before the first is passed
            game.Click("Scenes/SceneCell#1");
            game.Click("AchieveUI/mEnterBtn");
            game.Until(() => game.ShowsText(HostRun.Text(DungeonArea.ErrorAchieveClosed)));
            game.Click("Scenes/SceneCell#0");
            game.Click("AchieveUI/mEnterBtn");
            game.Until(() => game.Level == "PvPScene" && game.Shows("MainControl") && !game.Shows("Camera2D/Ready"), 30f);
            game.Do("wait 2");
            game.Attack(() => !game.Shows("Attackstick"));
            game.Until(() => game.Label("SummaryUI/Win/Panel/BattleKillNumLabel") == "2");
            game.Until(() => run.Server.State.Roles().Single().AchievesPassed.Contains(6001));
        }
    }

    [Fact]
    public void D11_AChallengeQuestWhoseStageIsPassedIsSubmittedAndTheNextOneIsRefusedUnmet()
    {
        using (HostRun run = new HostRun("--new-role-quests", "1", "--new-role-scenes", "1,2"))
        {
            HostGame game = run.InCity();
            game.Click("HelpBtn");
            game.Until(() => game.Shows("Tabs/LeftBtnCell"));
            game.Click("Tabs/LeftBtnCell#2");
            game.Until(() => game.ShowsText("Challenge quests"));
            game.Click("MainPage/NewCell/JoinBtn");
            game.Until(() => game.Level == "ChallengeQuest" && game.ShowsText("Trial of Arms"), 30f);
            game.Click("Cells/Cell#0");
            game.Until(() => game.Shows("QuestDetail/m_submitButton"));
            game.Click("QuestDetail/m_submitButton");
            // done: its stamp, its award, and the quest after it listed
            game.Until(() => game.Shows("QuestDetail/m_finishPrint") && game.ShowsText("Trial of Ruins"));
            Assert.Contains(101, run.Server.State.Roles().Single().ChallengesDone);
            game.Click("QuestDetail/CloseBtn");
            game.Click("Cells/Cell#1");
            game.Until(() => game.Shows("QuestDetail/m_submitButton"));
            game.Click("QuestDetail/m_submitButton");
            game.Until(() => game.ShowsText(HostRun.Text(DungeonArea.ErrorChallengeUnmet)));
        }
    }

    /// <summary>
    /// The calendar's row (12 hero tower, 16 balance tower, 17 challenge), entered.
    /// </summary>
    static void EnterRow(HostGame game, int row)
    {
        game.Click("ActiveBtn");
        game.Until(() => game.Shows("ActivityUI/BtnList/Activity_Item_Cell_" + row));
        game.Click("ActivityUI/BtnList/Activity_Item_Cell_" + row);
        game.Click("ActivityUI/m_EnterBtn");
    }

    [Fact]
    public void D10_ABalanceTowerAttemptIsBoughtForItsDiamondsAndTheNextIsNotPaid()
    {
        using (HostRun run = new HostRun("--new-role-diamonds", "40"))
        {
            HostGame game = run.InCity();
            EnterRow(game, 16);
            game.Until(() => game.Level == "BalanceTowerUIScene" && game.Label("RedDiamond/Money/Lbl_Gold") == "40", 30f);
            game.Click("AddCountBtn");
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Label("RedDiamond/Money/Lbl_Gold") == "10" && run.Server.State.Roles().Single().BalanceBought == 1);
            // 30 more are not there: the code says how many are missing
            game.Click("AddCountBtn");
            game.Until(() => game.Do("dump").Contains("30 " + HostRun.Text(7006) + "\n" + HostRun.Text(40201)));
        }
    }

    [Fact]
    public void D11_TheBossChallengeIsFoughtOnceADayAndItsBoxGivesTheRanksReward()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = run.InCity();
            EnterRow(game, 17);
            game.Until(() => game.Level == "ChallengeBoss" && game.Label("Camera/Power") == "150", 30f);
            // no fight yet: no box
            game.Click("BoxBtn");
            game.Until(() => game.ShowsText(HostRun.Text(TowerArea.ErrorNoChallengeBox)));
            game.Click("BeginBtn");
            // the boss (the shadow wolf) waits mid-field; the role's taps fell it: the last boss counted off, the win with the damage
            game.Until(() => game.Level == "PvPScene" && game.Shows("Attackstick"), 30f);
            game.Attack(() => game.Shows("WinWindow"), 30);
            game.Until(() => game.Shows("WinWindow") && run.Server.State.Roles().Single().ChallengeScore > 0, 30f);
            Assert.Equal(1, ((dynamic)game.GameType("Client").GetProperty("ChallengeBossMgr").GetValue(null)).BossListIndex);

            // the result's exit leads back to the challenge: the box holds rank 1's reward, the day's fight is used
            game.Click("WinWindow/ExitBtn");
            game.Until(() => game.Level == "ChallengeBoss" && game.Shows("RankBtn"), 30f);
            game.Click("RankBtn");
            game.Until(() => game.Label("Rewards/Rank") == "Rank 1");
            game.Click("BoxBtn");
            game.Until(() => game.Label("BoxRewards/Reward0") == " +3  Healing Potion");
            game.Click("BeginBtn");
            game.Until(() => game.ShowsText(HostRun.Text(TowerArea.ErrorNoChallengeLeft)));
        }
    }

    [Fact]
    public void D10_AHeroTowerMatchFightsAnotherRoleItsLeavingIsLostAndTheDaysAttemptIsUsed()
    {
        using (HostRun run = new HostRun("--other-roles", "1"))
        {
            HostGame game = run.InCity();
            EnterRow(game, 12);
            game.Until(() => game.Level == "PushTowerUIScene" && game.Shows("MatchBtn"), 30f);
            game.Click("MatchBtn");
            // the fight against the other role: the kills and deaths shown
            game.Until(() => game.Level != "PushTowerUIScene" && game.Label("UIPushTowerGrade/KillCountLabel") == "Kills 0", 30f);
            // it runs: the clock goes, both sides have their life (the foe's level shown), the attack is made
            dynamic scene = game.GameType("SceneControl").GetField("mSelf").GetValue(null);
            Role me = run.Server.State.Roles().Find(r => r.TowerFoe != null), foe = me.TowerFoe;
            game.Until(() => scene.UseTime > 1 && scene.RoleModelGo.CUnderAttack.Life > 0 && scene.GetModelGo(foe.RoleId).CUnderAttack.Life > 0 && game.ShowsText("Lv" + foe.Level + " " + foe.Name));
            Assert.True(game.ShowsText("Lv.1 " + me.Name));
            game.Click("Attackstick");
            game.Until(() => scene.RoleModelGo.CAction.CurrStatus == 4);
            game.Click("ExitBtn");
            // left: lost, then back in the lobby, where the day's attempt is used
            game.Until(() => game.Shows("PushTower/Panel/LoseTitle") && game.Label("PushTower/Panel/Kill") == "0");
            game.Until(() => game.Level == "PushTowerUIScene" && game.Shows("MatchBtn"), 30f);
            game.Click("MatchBtn");
            game.Until(() => game.ShowsText(HostRun.Text(TowerArea.ErrorNoTowerLeft)));
        }
    }

    [Fact]
    public void D10_ABalanceTowerMatchFightsAnotherRoleAndItsLeavingReturnsToTheBalanceLobby()
    {
        using (HostRun run = new HostRun("--other-roles", "1"))
        {
            HostGame game = run.InCity();
            EnterRow(game, 16);
            game.Until(() => game.Level == "BalanceTowerUIScene" && game.Shows("MatchBtn"), 30f);
            game.Click("MatchBtn");
            game.Until(() => game.Level != "BalanceTowerUIScene" && game.Label("UIPushTowerGrade/KillCountLabel") == "Kills 0", 30f);
            // a greeting goes to the foe and shows above the role's own side
            game.Click("HeroBalanceMsgGo/GreetingBtn");
            game.Click("HeroBalanceMsgGo/Looks/Look5");
            game.Until(() => game.Label("HeroBalanceMsgGo/Group1/tempLableObject") == HostRun.Text(47676));
            game.Click("ExitBtn");
            game.Until(() => game.Level == "BalanceTowerUIScene" && game.Shows("MatchBtn") && run.Server.State.Roles().Exists(r => r.BalanceFought == 1), 30f);
            game.Click("MatchBtn");
            game.Until(() => game.ShowsText(HostRun.Text(TowerArea.ErrorNoTowerLeft)));
        }
    }

    [Fact]
    public void G07_ASoulFieldHoleIsOpenedForDiamondsAndItsCollectingIsHarvestedWhenDone()
    {
        using (HostRun run = new HostRun("--new-role-diamonds", "20"))
        {
            run.Server.State.NewRoleItems.Add(new[] { GrowthJobsTests.GreyWisp, 1, InventoryFormula.MakeSlot(GhostArea.GhostBag, 0) });
            HostGame game = run.InCity();
            game.Click("GhostBtn");
            game.Until(() => game.Level == "Ghost" && game.Shows("Camera/SoulCollectBtn") && game.Label("GhostUI/OnFightNumLbl") == "0/1");
            Assert.False(game.Shows("GhostUI/RedTipsObj"));
            game.Click("Camera/SoulCollectBtn");
            game.Until(() => game.Level == "SoulCollect" && game.Label("Camera/State") == "NotStart" && game.Shows("Door2/Holes/Hole8/LockSprite"), 30f);
            // no hole open: nothing to collect in
            game.Click("StartBtn");
            game.Until(() => game.ShowsText(HostRun.Text(TowerArea.ErrorNoOpenHole)));
            game.Click("Doors/Door1");
            game.Click("MessageBox/m_OkBtn");
            game.Until(() => game.Shows("Door1/Holes/Hole3") && !game.Shows("Door1/Holes/Hole3/LockSprite") && run.Server.State.Roles().Single().Diamond == 0);
            // the open door's soul list: the soul picked and sure lay it into the hole
            game.Click("Doors/Door1");
            game.Until(() => game.ShowsText("Grey Wisp"));
            game.Click("GhostBagRowCell/Cell0#0");
            game.Click("SoulList/List/SureBtn");
            game.Until(() => game.Shows("Door1/Holes/Hole3/HeadIcon"));
            game.Click("StartBtn");
            game.Until(() => game.Label("Camera/State") == "Collecting");
            for (int i = 0; i < 20 && game.Label("Camera/Harvest") != "20"; i++)
            {
                game.Click("HarvestBtn");
                game.Do("wait 1");
            }
            game.Until(() => game.Label("Camera/Harvest") == "20" && game.Label("Camera/State") == "NotStart" && game.Shows("Door1/Holes/Hole3/HeadIcon"));
            // a collecting done tells the ghost screen, whose red tip shows the harvest waiting
            game.Click("StartBtn");
            game.Do("wait 4");
            game.Click("CloseBtn");
            game.Until(() => game.Level == "GameHall" && game.Shows("GhostBtn"), 30f);
            game.Click("GhostBtn");
            game.Until(() => game.Level == "Ghost" && game.Label("GhostUI/OnFightNumLbl") == "0/1");
            Assert.True(game.Shows("GhostUI/RedTipsObj"));
        }
    }
}
