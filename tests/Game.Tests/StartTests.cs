/*
 * Starts the player alone and checks the start panel and a clean quit, then points it at a closed
 * port and checks that the no-reconnection tip appears.
 */
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheReleaseStartShowsTheStartPanelAndQuitsCleanly()
        {
            using (var game = new GameSession())
            {
                game.StartPlayer();
                // No label is awaited, so the test waits a fixed time before reading the screen.
                game.Command("wait 8");
                string screen = game.Command("screen");
                Assert.Contains("StartPanel", screen);
                Assert.Contains("accountLabel: label \"Guest\"", screen);
                Assert.Contains("serverLabel: label \"", screen);
                Assert.Equal(0, game.Quit());
                // AllOutput covers the whole run, so an exception logged at any point fails the
                // test.
                Assert.DoesNotContain("Exception", game.AllOutput);
            }
        }

        [Fact]
        public void AnUnreachableLoginServerShowsTheNoReconnectionTip()
        {
            using (var game = new GameSession())
            {
                // Set before StartPlayer, so the first login attempt already fails.
                game.PointAtClosedPort();
                game.StartPlayer();
                string screen = game.WaitFor("NoReconnectionTip", 15);
                Assert.Contains("StartPanel", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
