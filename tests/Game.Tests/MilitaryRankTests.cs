/*
 * Three end-to-end tests of the military rank panel, reached from the war center. They share
 * MilitaryRank.Open, which enters the city and waits for the Ensign rank. The first fights a rival
 * for exploits and then promotes. The second looks at another player's resources, buys protection
 * and reads the ranking. The third spends the war orders until a fight is refused. Fights are
 * awaited through their result panel and a return to the rank panel before the next step reads any
 * labels.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>The military rank: from the war center, rivals of a rank are fought for exploits, exploits lead to a promotion fight, protection is bought, a rival player's resources are looked at, the ranking lists the server's players. One class a test.</summary>
    static class MilitaryRank
    {
        /// <summary>Enters the main city (level 30, rank 1 opens at 15), puts the Exeter into the fleet beside the Fubuki if asked, opens the war center's military rank; returns the screen with the rivals of rank 1.</summary>
        public static string Open(GameSession game, string id, bool withExeter = false)
        {
            game.EnterMainCity(id);
            // The Exeter is added only when asked, so only the promotion test's fleet holds it.
            if (withExeter) Ships.AddExeter(game);
            game.Command("send PlayerPanel OnClimbingTower");
            game.Command("click MilitaryRank");
            return game.WaitFor("labCurrentRank: label \"Ensign\"", 15);
        }
    }

    public class MilitaryRankTests
    {
        [Fact]
        public void ARivalOfTheNextRankIsBeatenForExploitsThatPromote()
        {
            using (var game = new GameSession())
            {
                game.StartServer("--level 30");
                string panel = MilitaryRank.Open(game, "9101", true);
                Assert.Contains("labCurrentOrders: label \"10\"", panel);
                Assert.Contains("labCurrentExploit: label \"0/1000\"", panel);
                // The rivals of the current rank show 300 fight power.
                Assert.Contains("labFightPower: label \"300\"", GameSession.Part(panel, "MilitaryPlayer1", "MilitaryPlayer2"));

                // Selecting the next rank's item lists stronger rivals, which shows as 760 fight
                // power.
                game.Command("send MilitaryRankItem0001 OnSelectMilitaryRank");
                Assert.Contains("labFightPower: label \"760\"", game.WaitFor("labFightPower: label \"760\"", 10));
                game.Command("send MilitaryPlayer1 OnFight");
                // One win gives 1100 exploits, above the 1000 needed.
                string result = game.WaitFor("labExploit: label \"1100\"", 150);
                Assert.Contains("labExploit: label \"1100\"", result);
                Assert.Contains("MilitaryRankFightBalancePanel", result);

                game.Command("send MilitaryRankFightBalancePanel ReturnBack");
                panel = game.WaitFor("labCurrentExploit: label \"1100/1000\"", 60);
                // Orders fall from 10 to 5, so each fight spends 5.
                Assert.Contains("labCurrentOrders: label \"5\"", panel);
                // With the exploits above the need, OnPromoted shows the promotion tip. The
                // promotion fight follows.
                game.Command("send MilitaryRankPanel OnPromoted");
                Assert.Contains("labJinjiTip: label \"You can be promoted\"", game.WaitFor("You can be promoted", 5));
                game.Command("send MilitaryRankPanel OnPromoteFight");
                result = game.WaitFor("labRank: label \"Lieutenant\"", 150);
                Assert.Contains("promoteObj", result);

                game.Command("send MilitaryRankFightBalancePanel ReturnBack");
                panel = game.WaitFor("labCurrentRank: label \"Lieutenant\"", 60);
                // The exploits carry over: 1100 against the Lieutenant's need of 3000.
                Assert.Contains("labCurrentExploit: label \"1100/3000\"", panel);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class MilitaryRankRivalTests
    {
        [Fact]
        public void ARivalPlayersResourcesAreSeenProtectionIsBoughtAndTheRankingListsBoth()
        {
            using (var game = new GameSession())
            {
                game.StartServer("--level 30");
                game.EnterMainCity("9111");
                // The first session quits so that its account stays on the server as a rival for
                // the second account.
                Assert.Equal(0, game.Quit());
                string panel = MilitaryRank.Open(game, "9112");
                Assert.Contains("labName: label \"test9111\"", GameSession.Part(panel, "MilitaryPlayer1", "MilitaryPlayer2"));

                game.Command("send MilitaryPlayer1 OnSpyOn");
                game.Command("send MilitaryRankPanel OnSpyOn");
                string tip = game.WaitFor("labPlayerName: label \"test9111\"", 10);
                // Part stops at the player-name label, so the 2K read is the first count in the
                // resource tip.
                Assert.Contains("labCount: label \"2K\"", GameSession.Part(tip, "MilitaryPlayerResourceTip", "labPlayerName"));

                game.Command("send MilitaryRankPanel OnOpenAvoidWar");
                game.Command("send MilitaryRankPanel OnAvoidWar");
                // OnAvoidWar with no time chosen is refused with a tip. AvoidWar2 is then chosen
                // before the next try.
                Assert.Contains("Choose a protection time first.", game.WaitFor("Choose a protection time first.", 5));
                game.Command("send AvoidWar2 OnChecked");
                game.Command("send MilitaryRankPanel OnAvoidWar");
                Assert.Contains("labAvoidBuyCost: label \"60\"", game.WaitFor("labAvoidBuyCost: label \"60\"", 5));
                game.Command("send MilitaryRankPanel OnConfrimAvoidWar");
                // A timer starting at 07:59 and the bought tip show that protection is running.
                panel = game.WaitFor("labTime: label \"07:59", 10);
                Assert.Contains("Gift bought.", panel);

                game.Command("send MilitaryRankPanel OnShowMilitaryRanking");
                string ranking = game.WaitFor("labMilitaryExploit", 10);
                // The first account appears in the ranking at rank Ensign.
                Assert.Contains("test9111", ranking);
                Assert.Contains("labMilitrayRank: label \"Ensign\"", ranking);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class MilitaryRankOrdersTests
    {
        [Fact]
        public void WithoutWarOrdersAFightShowsTheTip()
        {
            using (var game = new GameSession())
            {
                game.StartServer("--level 30");
                MilitaryRank.Open(game, "9121");
                // The loop runs twice, orders 10 → 5 → 0. Each time it waits for the count to drop
                // before the next fight.
                for (int orders = 5; orders >= 0; orders -= 5)
                {
                    game.Command("send MilitaryPlayer1 OnFight");
                    game.WaitFor("MilitaryRankFightBalancePanel", 150);
                    game.Command("send MilitaryRankFightBalancePanel ReturnBack");
                    game.WaitFor("labCurrentOrders: label \"" + orders + "\"", 60);
                }
                // With 0 orders a third fight is refused: the tip shows, the rank panel stays, and
                // no FightPanel opens.
                game.Command("send MilitaryPlayer1 OnFight");
                string screen = game.WaitFor("No attempts left today.", 10);
                Assert.Contains("contentLabel: label \"No attempts left today.\"", screen);
                Assert.Contains("MilitaryRankPanel", screen);
                Assert.DoesNotContain("FightPanel", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
