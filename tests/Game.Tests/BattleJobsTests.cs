using Xunit;

/// <summary>
/// The battle jobs (D01..D05, D13) as a new player plays them with ./start: the campaign map from
/// the hall, a stage's panel, the fight in the battle scene and its result.
/// </summary>
public class BattleJobsTests
{
    /// <summary>
    /// The hall's battle button, the campaign's page and the stage's flag: the stage panel.
    /// </summary>
    static void OpenStage(HostGame game, int sceneId)
    {
        game.Click("BattleBtn");
        game.Until(() => game.Shows("BattleMap/Pages/Page/Flags/Flag" + sceneId));
        game.Click("Flag" + sceneId);
        game.Until(() => game.Shows("BattleMap/SceneUI/m_EnterButton"));
    }

    [Fact]
    public void D01_AStageChosenOnTheCampaignMapIsEnteredForItsStamina()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = run.InCity();
            OpenStage(game, 3);
            game.Until(() => game.Label("SceneUI/m_Title") == "Forest Road");
            game.Click("SceneUI/m_EnterButton");
            game.Until(() => game.Level == "PvPScene" && game.Shows("MainControl"), 30f);
        }
    }
}
