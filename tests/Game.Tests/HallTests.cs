using Xunit;

/// <summary>
/// The hall's screen layer and HUD as a new player reaches them with ./start.
/// </summary>
public class HallTests
{
    [Fact]
    public void AHallButtonBringsItsScreenInAndTapsAgainHideIt()
    {
        using (HostRun run = new HostRun())
        {
            HostGame game = run.InCity();
            Assert.False(game.Shows("MainUIPanel/OptionsUI"));
            game.Click("OptionsBtn");
            game.Until(() => game.Shows("MainUIPanel/OptionsUI/OptionsUI"));
            game.Click("OptionsBtn");
            game.Until(() => !game.Shows("MainUIPanel/OptionsUI"));
        }
    }
}
