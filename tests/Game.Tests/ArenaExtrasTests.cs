/*
 * Exercises the arena through a game session. The tests check rivals' fleets and the arena
 * ranking, buy challenges at a price that climbs with each buy, clear a cooldown with diamonds,
 * spend win points in the arena store and run out of daily challenges. Arena.Open takes a player
 * id and returns the arena screen. Each test then sends panel events and waits for the labels that
 * show the result. The store test first runs Arena.Open for a second id and quits, and its later
 * challenge comment names that player as a rival with no ships.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>The arena's extras: a rival's fleet, the ranking, challenges and the cooldown bought for diamonds, the arena store. One class a test.</summary>
    public class ArenaRivalFleetTests
    {
        [Fact]
        public void CheckingTwoRivalsShowsTheirShipsAndTheRankingShowsTheTop()
        {
            using (var game = new GameSession())
            {
                game.StartServer("--level 30");   // the ranking's arena toggle opens at the combat center's level 10
                Arena.Open(game, "7611", "8");
                game.Command("send ArenaPlayerItem0003 CheckFleet");
                // The slice from enemyGrid to fleetGrid holds only the checked rival's ships.
                string fleet = GameSession.Part(game.WaitFor("label_name: label \"Patrol boat\"", 10), "enemyGrid", "fleetGrid");
                Assert.Contains("label_fightPower: label \"300\"", fleet);
                game.Command("send ArenaPlayerItem0002 CheckFleet");
                fleet = GameSession.Part(game.WaitFor("label_fightPower: label \"760\"", 10), "enemyGrid", "fleetGrid");
                // After the second check the patrol boat is gone, so the fleet view shows only the
                // newest rival checked.
                Assert.DoesNotContain("Patrol boat", fleet);

                game.Command("send ArenaPanel ReturnBack");
                game.Command("send PlayerPanel OnRank");
                game.Command("send RankPanel OnClickToggle -1");   // the arena toggle (RankType 3)
                string rank = game.WaitFor("labName: label \"Henry Lv.1\"", 10);
                // The first ranking item is read on its own slice for the top player's name and
                // fight power.
                Assert.Contains("labName: label \"Smith Lv.7\"", GameSession.Part(rank, "RankItem0000", "RankItem0001"));
                Assert.Contains("labArenaFightPower: label \"2350\"", GameSession.Part(rank, "RankItem0000", "RankItem0001"));
                // The player's own ranking line carries its --level 30 start.
                Assert.Contains("labName: label \"test7611 Lv.30\"", rank);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class ArenaBuyChallengesTests
    {
        [Fact]
        public void TheBuyShowsItsPriceFirstAndEachBuyCostsMore()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                Arena.Open(game, "7612", "8");
                game.Command("send ArenaPanel BuyChallengeTime");
                // The first send shows the price without buying: 20 diamonds, with 5 challenges
                // held.
                string arena = game.WaitFor("label_timePrice: label \"20\"", 10);
                Assert.Contains("label_times: label \"5\"", arena);
                game.Command("send ArenaPanel SureBuyChallengeTime");
                arena = game.WaitFor("label_timePrice: label \"40\"", 10);
                // One buy adds 5 challenges and costs 20 diamonds (480 left). The next price shown
                // is 40.
                Assert.Contains("label_times: label \"10\"", arena);
                Assert.Contains("labDiamond: label \"480\"", arena);
                // Each loop buy pays the price shown before it, which then rises by 20:
                // 40+60+80+100+120 = 400 spent. That leaves 80 diamonds and 10 + 5 x 5 = 35
                // challenges, with 140 shown next.
                foreach (string price in new[] { "60", "80", "100", "120", "140" })
                {
                    game.Command("send ArenaPanel SureBuyChallengeTime");
                    arena = game.WaitFor("label_timePrice: label \"" + price + "\"", 10);
                }
                Assert.Contains("label_times: label \"35\"", arena);
                Assert.Contains("labDiamond: label \"80\"", arena);
                game.Command("send ArenaPanel SureBuyChallengeTime");   // 140 > 80
                arena = game.WaitFor("RechargeTip", 10);
                // The refused buy leaves the challenges at 35.
                Assert.Contains("label_times: label \"35\"", arena);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class ArenaCooldownTests
    {
        [Fact]
        public void AGivenUpChallengeStartsTheCooldownThatDiamondsClear()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                string arena = Arena.Open(game, "7613", "8");
                Assert.Contains("label_cdPrice: label \"50\"", arena);
                game.Command("send ArenaPlayerItem0000 Challenge");
                game.WaitFor("FightPanel", 60);
                // Exiting the fight through the exit tip gives the challenge up, which the Defeat
                // screen confirms.
                game.Command("send FightPanel ExitFight");
                game.Command("send ExitFightTips Exit");
                game.WaitFor("labFail: label \"Defeat\"", 30);
                game.Command("send ArenaFightBalancePanel ReturnBack");
                arena = game.WaitFor("label_rank: label \"8\"", 60);
                // One challenge is used (4 left) and the cooldown is running, so a new challenge
                // is refused below.
                Assert.Contains("label_times: label \"4\"", arena);
                Assert.DoesNotContain("label_cd: label \"0\"", arena);
                game.Command("send ArenaPlayerItem0003 Challenge");
                game.WaitFor("Please try again later.", 10);

                game.Command("send ArenaPanel BuyChallengeCdTime");
                game.WaitFor("label_cd: label \"0\"", 10);
                game.Command("send ArenaPanel ReturnBack");
                // 450 diamonds show that the cooldown took its 50-diamond price.
                Assert.Contains("labDiamond: label \"450\"", game.WaitFor("labDiamond: label \"450\"", 10));
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class ArenaStoreTests
    {
        [Fact]
        public void AWinsPointsBuyInTheStoreUntilTheyRunShort()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                Arena.Open(game, "7614", "8");
                // The first run only leaves player 7614 behind, so the second run's arena can list
                // it as a rival.
                Assert.Equal(0, game.Quit());
                string arena = Arena.Open(game, "7615", "9");
                Assert.Contains("labName: label \"Exp book\"", GameSession.Part(arena, "ArenaStoreItem0000", "ArenaStoreItem0001"));
                Assert.Contains("labPropPrice: label \"20\"", GameSession.Part(arena, "ArenaStoreItem0000", "ArenaStoreItem0001"));
                Assert.Contains("labPropPrice: label \"100\"", GameSession.Part(arena, "ArenaStoreItem0001", "shipGroup"));
                Assert.Contains("label_point: label \"0\"", arena);

                game.Command("send ArenaPlayerItem0003 Challenge");   // test7614 has no ships: a win at once, 20 points
                game.WaitFor("labWin: label \"Victory\"", 10);
                game.Command("send ArenaFightBalancePanel ReturnBack");
                // The win brings 20 points, exactly the price of the first store item.
                arena = game.WaitFor("label_point: label \"20\"", 60);
                game.Command("send ArenaStoreItem0000 OnBuying");
                arena = game.WaitFor("label_point: label \"0\"", 10);
                // After the purchase item 0000 loses its buy button while item 0001 keeps its own.
                // That item costs 100 points, and with none left the buy is refused.
                Assert.DoesNotContain("buyButtonObj", GameSession.Part(arena, "ArenaStoreItem0000", "ArenaStoreItem0001"));
                Assert.Contains("buyButtonObj", GameSession.Part(arena, "ArenaStoreItem0001", "shipGroup"));
                game.Command("send ArenaStoreItem0001 OnBuying");
                game.WaitFor("Not enough resources.", 10);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class ArenaNoChallengesLeftTests
    {
        [Fact]
        public void TheSixthChallengeOfTheDayShowsNoAttemptsLeft()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                Arena.Open(game, "7616", "8");
                // Five challenges are given up, and labels of 4 down to 0 are awaited. The
                // cooldown is bought after each one except the last, and the loop still waits for
                // label_cd to read 0 after it.
                for (int left = 4; left >= 0; left--)
                {
                    game.Command("send ArenaPlayerItem0000 Challenge");
                    game.WaitFor("FightPanel", 60);
                    game.Command("send FightPanel ExitFight");
                    game.Command("send ExitFightTips Exit");
                    game.WaitFor("labFail: label \"Defeat\"", 30);
                    game.Command("send ArenaFightBalancePanel ReturnBack");
                    game.WaitFor("label_times: label \"" + left + "\"", 60);
                    if (left > 0) game.Command("send ArenaPanel BuyChallengeCdTime");
                    game.WaitFor("label_cd: label \"0\"", 10);
                }
                game.Command("send ArenaPlayerItem0000 Challenge");
                string arena = game.WaitFor("No attempts left today.", 10);
                Assert.Contains("No attempts left today.", arena);
                // The sixth challenge never opens a fight.
                Assert.DoesNotContain("FightPanel", arena);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
