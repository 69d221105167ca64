/*
 * Plays one material run as player 7701. The test opens the resource stage from the war center and
 * checks three tries, the title and 6 energy. It then sees the sweep refused for VIP level, fights
 * to the end panel, and checks 3K steel and 3K oil there. After exiting, the tries drop to 2. Each
 * step waits on screen text before the next command, so that command reaches the panel it names.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>The resource stages, opened from the war center: their tries, a fight to the end panel with its rewards, the sweep's VIP tip. One class a test.</summary>
    public class ResourceGuankaTests
    {
        [Fact]
        public void AMaterialRunIsWonForItsSteelAndOilAndATryIsUsed()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                game.EnterMainCity("7701");
                game.Command("send PlayerPanel OnClimbingTower");
                game.Command("send ResourceGuanka_Building OnClick");
                // The stage panel counts as open once the tries label reads 3. Only then are the
                // title and energy read from that same screen.
                string screen = game.WaitFor("labTimes: label \"3\"", 15);
                Assert.Contains("labTitle: label \"Material run\"", screen);
                Assert.Contains("labEnergy: label \"6\"", screen);

                game.Command("send ResourceGuankaPanel OnSweep");
                Assert.Contains("contentLabel: label \"Sweeping needs a higher VIP level.\"", game.Command("screen"));

                game.Command("send ResourceGuankaPanel OnFight");
                screen = game.WaitFor("labName: label \"Oil\"", 150);
                Assert.Contains("Game Over Win", game.AllOutput);
                Assert.Matches("labName: label \"Steel\"\\s+labCount: label \"3K\"", screen);
                Assert.Matches("labName: label \"Oil\"\\s+labCount: label \"3K\"", screen);

                game.Command("send ResourceGuankaEndPanel Exit");
                Assert.Contains("labTimes: label \"2\"", game.WaitFor("labTimes: label \"2\"", 60));
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
