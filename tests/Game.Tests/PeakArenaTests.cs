using Xunit;

namespace Game.Tests
{
    /// <summary>The peak arena: from the war center, its rivals (each with two teams), the player's two teams, a challenge and the ranking. One class a test.</summary>
    static class PeakArena
    {
        const string ShipItem = "GameManager/uiRoot/PanelManager/baseWindow/PeakArenaPanel/shipGroup/grid/ArenaShipItem";

        /// <summary>Enters the main city at level 30 and opens the peak arena from the war center; returns its screen once it shows the player's rank.</summary>
        public static string Open(GameSession game, string id, string rank)
        {
            game.StartServer("--level 30");
            game.EnterMainCity(id);
            game.Command("send PlayerPanel OnClimbingTower");
            game.WaitFor("WarCenterPanel", 10);
            game.Command("click PeakArena");
            return game.WaitFor("label_rank: label \"" + rank + "\"", 15);
        }

        /// <summary>Puts the first ship of the list (the Fubuki) into the first team and the next (the Exeter) into the second; returns the screen once the second team shows it.</summary>
        public static string SaveTeams(GameSession game)
        {
            game.Command("click " + ShipItem);
            game.WaitFor("label_name: label \"Fubuki\"", 10);
            game.Command("send PeakArenaPanel SelectTeam2");
            game.Command("click " + ShipItem);
            return game.WaitFor("label_fightPower: label \"5748\"", 10);   // both teams' power
        }
    }

    public class PeakArenaTeamTests
    {
        [Fact]
        public void TheTwoTeamsAreSavedAndARivalsTwoTeamsShow()
        {
            using (var game = new GameSession())
            {
                string peak = PeakArena.Open(game, "7621", "8");
                Assert.Contains("label_times: label \"5\"", peak);
                Assert.Contains("label_name: label \"Arthur\"", GameSession.Part(peak, "ArenaPlayerItem0003", "enemyGrid"));
                game.Command("send ArenaPlayerItem0003 Challenge");   // no ship in either team yet
                game.WaitFor("A fleet needs at least one ship.", 10);

                peak = PeakArena.SaveTeams(game);
                Assert.Contains("label_name: label \"Exeter\"", GameSession.Part(peak, "fleetGrid", "storeGrid"));
                game.Command("send PeakArenaPanel SelectTeam1");
                peak = game.WaitFor("label_name: label \"Fubuki\"", 10);
                Assert.DoesNotContain("Exeter", GameSession.Part(peak, "fleetGrid", "storeGrid"));

                game.Command("send ArenaPlayerItem0000 CheckFleet");   // John, rank 4: the Mogami and the patrol boat
                string check = game.WaitFor("CheckFleetTeam", 10);
                check = GameSession.Part(check, "CheckFleetTeam", "labMedal");
                Assert.Contains("label: label \"Mogami\"", GameSession.Part(check, "team1Grid", "team2Grid"));
                Assert.Contains("label: label \"Patrol boat\"", GameSession.Part(check, "team2Grid", "sailorGrid"));
                Assert.Contains("label_combat: label \"300\"", check);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class PeakArenaChallengeTests
    {
        [Fact]
        public void BeatingTheRivalAboveTakesItsRankInTheRanking()
        {
            using (var game = new GameSession())
            {
                PeakArena.Open(game, "7622", "8");
                PeakArena.SaveTeams(game);
                game.Command("send ArenaPlayerItem0003 Challenge");   // Arthur, rank 7: one team, the patrol boat
                game.WaitFor("labWin: label \"Victory\"", 150);
                Assert.Contains("Game Over Win", game.AllOutput);
                game.Command("send ArenaFightBalancePanel ReturnBack");
                string peak = game.WaitFor("label_rank: label \"7\"", 60);
                Assert.Contains("label_times: label \"4\"", peak);
                Assert.Contains("label_point: label \"30\"", peak);
                Assert.DoesNotContain("label_name: label \"Arthur\"", peak);

                game.Command("send PeakArenaPanel ReturnBack");
                game.Command("send PlayerPanel OnRank");
                game.Command("send RankPanel OnClickToggle 2");   // the peak arena toggle (RankType 6)
                string rank = game.WaitFor("labName: label \"test7622 Lv.30\"", 10);
                Assert.Contains("labName: label \"test7622 Lv.30\"", GameSession.Part(rank, "RankItem0006", "labAlliance"));
                Assert.Contains("labName: label \"Arthur Lv.1\"", GameSession.Part(rank, "RankItem0007", "labAlliance"));
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
