using System.Linq;
using GameServer;
using Xunit;

/// <summary>
/// The towers, the challenge and the achievement battles (D10, D11, D12) as a new player reaches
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
            game.Click("AchieveBtn");
            game.Until(() => (game.Label("AchieveUI/mEnterConditionLbl") ?? "").Contains("(1/1)"));
            // the second battle, before the first is passed
            game.Click("Scenes/SceneCell#1");
            game.Click("AchieveUI/mEnterBtn");
            game.Until(() => game.ShowsText(HostRun.Text(DungeonArea.ErrorAchieveClosed)));
            game.Click("Scenes/SceneCell#0");
            game.Click("AchieveUI/mEnterBtn");
            game.Until(() => game.Level == "PvPScene" && game.Shows("MainControl") && !game.Shows("Camera2D/Ready"), 30f);
            game.Do("wait 2");
            for (int i = 0; i < 20 && game.Shows("Attackstick"); i++)
            {
                game.Click("Attackstick");
                game.Do("wait 0.6");
            }
            game.Until(() => game.Label("SummaryUI/Win/Panel/BattleKillNumLabel") == "2");
            game.Until(() => run.Server.State.Roles().Single().AchievesPassed.Contains(6001));
        }
    }
}
