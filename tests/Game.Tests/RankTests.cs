/*
 * Logs two players in turn onto one server so the rankings hold more than one entry. It then opens
 * the rankings as the second player and checks its fight-power row. It checks the ship list of a
 * player picked there, that ship's captain and sailor details, and the star list.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>Ranks: the fight-power and star lists show the server's players; checking one shows its ships, and a ship its captain and sailors.</summary>
    public class RankTests
    {
        [Fact]
        public void TheListsShowThePlayersAndCheckingOneShowsItsShipsCaptainAndSailors()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                game.EnterMainCity("1603");
                // The first player quits before the second enters, so only one client runs at a
                // time. Its account stays on the server, and the second player is read from
                // RankItem0001.
                Assert.Equal(0, game.Quit());
                game.EnterMainCity("1604");
                game.Command("send PlayerPanel OnRank");
                game.Command("send RankPanel OnClickToggle -3");   // the fight-power toggle (RankType 1)
                string item = GameSession.Part(game.WaitFor("RankItem0001", 10), "RankItem0001", "FightPowerObj");
                Assert.Contains("labName: label \"test1604 Lv.1\"", item);
                Assert.Contains("labFightPower: label \"2220\"", item);   // Fubuki 900 + Exeter 1320
                // Clicking the row opens the CheckPlayerTip. Waiting for the second ship item
                // means the whole ship list is built before it is sliced.
                game.Command("click RankItem0001");
                string tip = GameSession.Part(game.WaitFor("ShipItemForCheckPlayer0001", 10), "CheckPlayerTip", "sailorGrid");
                Assert.Contains("label: label \"Fubuki\"", tip);
                Assert.Contains("label_combat: label \"1320\"", tip);
                game.Command("click ShipItemForCheckPlayer0000");
                tip = GameSession.Part(game.WaitFor("SailorItemForCheckPlayer0000", 10), "sailorGrid", "staticTipInstance");
                Assert.Contains("labCaptain: label \"Fubuki\"", tip);
                // Removing carriage returns lets the expected newline and indentation between
                // captainIcon and its texture line match the screen dump whatever line endings the
                // output uses.
                Assert.Contains("captainIcon\n            icon: texture \"C_A_01\"", tip.Replace("\r", ""));
                game.Command("send RankPanel OnClickToggle -2");   // the stars toggle (RankType 2)
                // Neither player has played a stage, so the first star row shows 0 stages and 0
                // stars.
                Assert.Contains("labGuankaStar: label \"0\"", GameSession.Part(game.WaitFor("labGuankaCount: label \"0\"", 10), "RankItem0000", "RankItem0001"));
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
