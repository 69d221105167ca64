/*
 * Drives the game through text commands to check the arena. The static helper enters the main
 * city, opens the arena and returns the screen once the player's rank is shown. Each test then
 * challenges the ArenaPlayerItem0003 entry and reads the result panel and the refreshed ranking.
 * The first test beats a rival ranked one above, takes its rank and spends a try. The second first
 * enters as one player and quits, then enters as another who finds that shipless player as its
 * rival and wins without any fight panel.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>The arena: from the main city, the ranking's rivals, a challenge, its result and the ranks swapped. One class a test.</summary>
    static class Arena
    {
        /// <summary>Enters the main city with the picker and opens the arena; returns its screen once it shows the player's rank.</summary>
        public static string Open(GameSession game, string id, string rank)
        {
            game.EnterMainCity(id);
            game.Command("send PlayerPanel OnArena");
            // Waiting on the rank label, not on the panel name, means the returned screen already
            // holds the filled ranking; the caller passes the rank expected for that player.
            return game.WaitFor("label_rank: label \"" + rank + "\"", 15);
        }
    }

    public class ArenaTests
    {
        [Fact]
        public void BeatingTheRivalAboveTakesItsRank()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                string arena = Arena.Open(game, "7601", "8");
                Assert.Contains("label_times: label \"5\"", arena);
                // Part narrows the checks to the text from the rival entry up to its fleetGrid, so
                // the name, rank and power below cannot match another row.
                string rival = GameSession.Part(arena, "ArenaPlayerItem0003", "fleetGrid");
                Assert.Contains("label_name: label \"Henry\"", rival);
                Assert.Contains("label_rank: label \"7\"", rival);
                Assert.Contains("label_fightPower: label \"300\"", rival);

                game.Command("send ArenaPlayerItem0003 Challenge");
                game.WaitFor("labWin: label \"Victory\"", 150);
                // After the victory label, two more seconds pass before the screen is read, so the
                // rank and gold digits are taken from the result panel as it then stands.
                game.Command("wait 2");
                string result = game.Command("screen");
                Assert.Contains("Game Over Win", game.AllOutput);
                // Carriage returns are stripped so that this pattern, with a digit sprite on the
                // line under its number node, matches whatever line endings the dump uses. The won
                // rank, 7, is the rival's old one.
                Assert.Contains("rankingNumWin\n            Digit0: sprite \"7\"", result.Replace("\r", ""));
                Assert.Contains("goldNumWin\n            Digit0: sprite \"0\"\n            Digit1: sprite \"0\"\n            Digit2: sprite \"0\"\n            Digit3: sprite \"1\"", result.Replace("\r", ""));

                game.Command("send ArenaFightBalancePanel ReturnBack");
                // Back in the arena, the player's own rank reads 7, the tries drop from 5 to 4,
                // and the list shows Drake and no longer Henry.
                arena = game.WaitFor("label_rank: label \"7\"", 60);
                Assert.Contains("label_times: label \"4\"", arena);
                Assert.Contains("label_name: label \"Drake\"", arena);
                Assert.DoesNotContain("label_name: label \"Henry\"", arena);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class ArenaRivalWithoutShipsTests
    {
        [Fact]
        public void ARivalWithoutShipsShowsItsTipAndLosesItsRank()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                // The first run only gives player 7602 an arena rank, 8. The same session then
                // enters again as 7603, at rank 9.
                Arena.Open(game, "7602", "8");
                Assert.Equal(0, game.Quit());

                string arena = Arena.Open(game, "7603", "9");
                string rival = GameSession.Part(arena, "ArenaPlayerItem0003", "fleetGrid");
                Assert.Contains("label_name: label \"test7602\"", rival);
                Assert.Contains("label_fightPower: label \"0\"", rival);

                game.Command("send ArenaPlayerItem0003 Challenge");
                // A shipless rival ends the challenge with this tip instead of a battle, so a
                // short wait is enough and no FightPanel appears afterwards.
                game.WaitFor("The rival has no ships: you win.", 10);
                game.Command("wait 1");
                string result = game.Command("screen");
                Assert.Contains("labWin: label \"Victory\"", result);
                Assert.Contains("rankingNumWin\n            Digit0: sprite \"8\"", result.Replace("\r", ""));
                Assert.DoesNotContain("FightPanel", result);

                game.Command("send ArenaFightBalancePanel ReturnBack");
                // The player takes rank 8, the rival's old rank, and the rival is gone from the
                // shown list.
                arena = game.WaitFor("label_rank: label \"8\"", 60);
                Assert.DoesNotContain("label_name: label \"test7602\"", arena);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
