/*
 * Runs the game end to end to check resource updating. The first player start against a server
 * launched with "--res 1" must show the 256 KB download message and loadObj before StartPanel
 * appears, and loadObj must be gone once StartPanel shows. A second start in the same session must
 * reach StartPanel without loadObj on any screen captured along the way.
 */
using Xunit;

namespace Game.Tests
{
    public class VersionCheckTests
    {
        [Fact]
        public void ANewerResourceVersionIsFetchedWithItsProgressOnceAndThenNoMore()
        {
            using (var game = new GameSession())
            {
                game.StartServer("--res 1");
                game.StartPlayer();
                string screen = game.WaitFor("Downloading update (256 KB)...", 20);
                Assert.Contains("loadObj", screen);
                Assert.DoesNotContain("StartPanel", screen);
                screen = game.WaitFor("StartPanel", 20);
                Assert.DoesNotContain("loadObj", screen);
                Assert.Equal(0, game.Quit());

                game.StartPlayer();
                screen = string.Empty;
                // Polls one second at a time for up to 20 tries and checks each captured screen,
                // not just the last, so loadObj on any intermediate screen fails the test.
                for (int i = 0; i < 20 && !screen.Contains("StartPanel"); i++)
                {
                    game.Command("wait 1");
                    screen = game.Command("screen");
                    Assert.DoesNotContain("loadObj", screen);
                }
                Assert.Contains("serverLabel: label \"S1 Atlantic\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
