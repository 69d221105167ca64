/*
 * Enters a level-30 player's main city, opens the war center through PlayerPanel and checks that
 * it lists five modes. It then opens Arena, Peak arena, Military rank and Champion game one after
 * another, checking names, ranks and fight power on the panels that list players. Between modes,
 * the test returns to the center and waits for WarCenterPanel before the next click, so each click
 * lands on a freshly shown center.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>The war center: the main city's combat center lists its modes and opens each one's panel.</summary>
    public class WarCenterTests
    {
        [Fact]
        public void TheCenterListsItsModesAndOpensEach()
        {
            using (var game = new GameSession())
            {
                game.StartServer("--level 30");
                game.EnterMainCity("7701");
                game.Command("send PlayerPanel OnClimbingTower");
                // Waits for the last mode's label, so that all five entries are on the screen
                // before the list is checked.
                string center = GameSession.Part(game.WaitFor("nameLabel: label \"Champion game\"", 10), "WarCenterPanel", "panelObj");
                foreach (string name in new[] { "Arena", "Peak arena", "Climbing Tower", "Military rank", "Champion game" })
                    Assert.Contains("nameLabel: label \"" + name + "\"", center);
                Assert.DoesNotContain("Label_Open", GameSession.Part(center, "WarCenterPanel", "ShipFactory"));   // the modes after it open by level or by their own state

                game.Command("click Arena");
                string arena = game.WaitFor("label_name: label \"Henry\"", 10);
                Assert.Contains("ArenaPanel", arena);
                Assert.Contains("label_rank: label \"8\"", arena);

                // The arena panel is left and the center reopened through PlayerPanel, because the
                // next click needs WarCenterPanel on screen.
                game.Command("send ArenaPanel ReturnBack");
                game.Command("send PlayerPanel OnClimbingTower");
                game.WaitFor("WarCenterPanel", 10);
                game.Command("click PeakArena");
                string peak = game.WaitFor("label_name: label \"Arthur\"", 10);
                Assert.Contains("PeakArenaPanel", peak);
                Assert.Contains("label_fightPower: label \"1480\"", GameSession.Part(peak, "ArenaPlayerItem0000", "ArenaPlayerItem0001"));   // John: Mogami 1180 and the patrol boat 300

                game.Command("send PeakArenaPanel ReturnBack");
                game.Command("send PlayerPanel OnClimbingTower");
                game.WaitFor("WarCenterPanel", 10);
                game.Command("click MilitaryRank");
                Assert.Contains("MilitaryRankPanel", game.WaitFor("MilitaryRankPanel", 10));
                // Unlike the arena panels, MilitaryRankPanel is not followed by OnClimbingTower;
                // the test only waits for WarCenterPanel to show again.
                game.Command("send MilitaryRankPanel OnClosePanel");   // back to the war center
                game.WaitFor("WarCenterPanel", 10);
                game.Command("click ChampionGame");
                Assert.Contains("ChampionGamePanel", game.WaitFor("ChampionGamePanel", 10));
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
