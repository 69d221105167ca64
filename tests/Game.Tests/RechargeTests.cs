/*
 * Checks recharge, energy, VIP, fund, monthly card and recharge ranking through test classes that
 * each hold one test. Most tests start their own server through GameSession, drive the client by
 * commands and read its screen dumps. Tests that need a paid order instead go through
 * InProcessServer, which starts the logic and login servers once inside this process. It changes a
 * PlayerState under World.Lock between two logins. RechargeJob holds the shared steps: opening an
 * activity page, buying energy through its PayTip, and marking and crediting an order.
 * RechargeRuleTests calls RechargeModule and FundModule directly on a new PlayerState, with no
 * client at all.
 */
using System;
using System.Threading;
using GameServer;
using Xunit;

namespace Game.Tests
{
    /// <summary>Recharge, energy, VIP, funds and monthly cards (one class a test, so that they run side by side).</summary>
    static class RechargeJob
    {
        /// <summary>Enters the main city and opens the activity page of the list's button `item`; returns its screen.</summary>
        public static string OpenActivity(GameSession game, string id, string item, string page)
        {
            game.StartServer();
            game.EnterMainCity(id);
            game.Command("send PlayerPanel OnActivity");
            // Waiting for the list entry first makes the click land on an item already on screen.
            game.WaitFor(item, 10);
            game.Command("click " + item);
            return game.WaitFor(page, 10);
        }

        /// <summary>Asks the energy's price and confirms it in the PayTip; returns the screen once the diamonds show `diamonds`.</summary>
        public static string BuyEnergy(GameSession game, string price, string diamonds)
        {
            game.Command("send PlayerPanel OnBuyEnergy");
            // The price in the question rises with each purchase in a session: 50, then 100, then
            // 150 in the tests below.
            string screen = game.WaitFor("Spend " + price + " diamonds to buy 60 energy?", 10);
            // Checking desLabel confirms the text is the tip's question and not some other text on
            // the screen.
            Assert.Contains("desLabel: label \"Spend " + price + " diamonds to buy 60 energy?\"", screen);
            // The PayTip's numeric suffix is not known in advance. The regex takes the first
            // PayTip name with its digits in the dump, such as PayTip3, so OnSure reaches the tip
            // just shown.
            game.Command("send " + System.Text.RegularExpressions.Regex.Match(screen, "PayTip\\d+").Value + " OnSure");     // each PayTip is named with the next float number
            return game.WaitFor("labDiamond: label \"" + diamonds + "\"", 10);
        }

        /// <summary>Marks a recharge of that type paid on the in-process server stand-in, the payment service's word, which only a test gives; and credits it.</summary>
        public static void Pay(PlayerState p, int rechargeType)
        {
            // NewOrder returns the order it records for the player. Marking it paid before
            // CreditPaid is what lets the credit pick it up.
            RechargeModule.NewOrder(p, rechargeType).paid = true;
            RechargeModule.CreditPaid(p);
        }
    }

    public class RechargeTests
    {
        [Fact]
        public void TheRechargePanelListsTheServersExtrasAndChoosingOneStartsAPayThatCreditsNothing()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                game.PickerLogin("1701", "102");     // a channel whose SDK takes the pay (UC)
                game.Command("send PlayerPanel OnRecharge");
                string screen = game.WaitFor("ChongZhiItem0004", 10);
                Assert.Contains("extraDimLabel: label \"Extra 80 diamondsLimited to 3 purchases\"", GameSession.Part(screen, "ChongZhiItem0003", "ChongZhiItem0004"));
                Assert.Contains("dimLabel: label \"300diamonds\"", GameSession.Part(screen, "ChongZhiItem0002", "ChongZhiItem0003"));

                // Two recharge choices in a row each start a pay through the channel's SDK, but
                // nothing credits them, so diamonds and VIP stay as they were.
                game.Command("send ChongZhiItem0002 ChongZhi");
                game.Command("send ChongZhiItem0003 ChongZhi");
                screen = game.WaitFor("ChongZhiItem0004", 5);
                Assert.Contains("UcPayUrl : http://127.0.0.1:" + game.HttpPort + "/pay", game.AllOutput);
                // Splitting yields one more part than there are matches, so Length - 1 counts the
                // pay calls: two, one for each ChongZhi sent.
                Assert.Equal(2, game.AllOutput.Split("Unity3D pay calling...").Length - 1);
                Assert.Contains("labDiamond: label \"500\"", screen);
                // 100 still needed for the next VIP level shows that no VIP exp was added by the
                // two pays.
                Assert.Contains("nextVipNeedCurrencyLabel: label \"100\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class EnergyTests
    {
        [Fact]
        public void BuyingEnergyShowsItsPriceTakesTheDiamondsAndRaisesTheEnergy()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                game.EnterMainCity("1702");
                // The first purchase takes 50 of the starting 500 diamonds, leaving 450. It adds
                // 60 energy to the full 62, giving 122/62, so bought energy goes past the level's
                // cap.
                string screen = RechargeJob.BuyEnergy(game, "50", "450");
                Assert.Contains("labEnergy: label \"122/62\"", screen);
                // The second purchase costs 100: 450 - 100 = 350 diamonds, and 122 + 60 = 182
                // energy.
                screen = RechargeJob.BuyEnergy(game, "100", "350");
                Assert.Contains("labEnergy: label \"182/62\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class EnergyRecoveryTests
    {
        [Fact]
        public void EnergyRecoveredSinceTheLastCountShowsAtTheNextLogin()
        {
            using (var game = new GameSession())
            {
                // The change lands between the two logins, so the second login reads the lowered
                // energy and the older count time. It adds back what was recovered: 50 + 2 = 52.
                InProcessServer.EnterAgainAfter(game, "1710", p =>
                {
                    p.energy = 50;                  // 12 of the level's 62 spent,
                    p.energyAt -= 2 * 360;          // counted 12 minutes ago: two points (Config.EnergySecond each) have come back since
                });
                Assert.Contains("labEnergy: label \"52/62\"", game.WaitFor("labEnergy: label \"52/62\"", 10));
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class VipTests
    {
        [Fact]
        public void TheVipPageShowsEachLevelsRechargeAndAGiftAboveThePlayersLevelIsRefused()
        {
            using (var game = new GameSession())
            {
                // ActivityOpenItem0003 opens the VIP page. Waiting for VipGiftItem0004 means the
                // gift rows up to the fifth are built.
                string screen = RechargeJob.OpenActivity(game, "1703", "ActivityOpenItem0003", "VipGiftItem0004");
                Assert.Contains("nextVipNeedCurrencyLabel: label \"100\"", screen);
                Assert.Contains("labTitle: label \"VIP2", GameSession.Part(screen, "VipGiftItem0001", "VipGiftItem0002"));
                // With no recharge the first gift row shows as not buyable.
                Assert.Contains("buyDisableObj", GameSession.Part(screen, "VipGiftItem0000", "VipGiftItem0001"));

                game.Command("send ActivityPanel OnClose");
                game.Command("send PlayerPanel OnRecharge");
                game.WaitFor("ChongZhiItem0004", 10);
                game.Command("send ChongZhiPanel ShowVipPanel");
                // NextVip moves the VIP panel one level up from the player's, to VIP2, whose total
                // is 600.
                game.Command("send ChongZhiPanel NextVip");
                screen = game.WaitFor("VipTitleLabel: label \"VIP2\"", 5);
                Assert.Contains("sumDimLabel: label \"Recharge 600 diamonds in total to reach this VIP level\"", screen);
                // Buying the VIP2 gift shown while the player is below VIP1 is refused, and the
                // diamonds stay at 500.
                game.Command("send ChongZhiPanel OnBuyVipGift");
                screen = game.WaitFor("Invalid request.", 5);
                Assert.Contains("labDiamond: label \"500\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    /// <summary>The server stand-in run in this test process (once), so that a test can mark a payment paid as the payment service would (or set a count back as time would).</summary>
    static class InProcessServer
    {
        /// <summary>
        /// Stays 0 until the first Http get starts the servers, then holds the login server's port
        /// for every later caller.
        /// </summary>
        static int http;

        public static int Http
        {
            get
            {
                // Locking on the type object serializes the first start across tests running side
                // by side. The servers start once and later callers get the same port.
                lock (typeof(InProcessServer))
                {
                    if (http != 0) return http;
                    ThreadPool.GetMinThreads(out int workers, out int io);
                    ThreadPool.SetMinThreads(Math.Max(workers, 64), io);     // the login server answers on pool threads, which the tests running side by side hold
                    PlayerModule.RolesOnEntry = GuideModule.GuidesDone = true;   // as GameSession.StartServer starts it
                    // Modules are registered and the flags set before the logic server starts, so
                    // they are in place before any client connects.
                    LogicServer.RegisterModules();
                    LogicServer.Start(GameSession.FreePort());
                    // The assignment runs before LoginServer.Start is called, so http is non-zero
                    // from then on and the check above returns it.
                    LoginServer.Start(http = GameSession.FreePort());
                    return http;
                }
            }
        }

        /// <summary>Enters the main city against this server, changes the player's state there as `change` does (a payment marked paid, time gone by), quits and enters again.</summary>
        public static void EnterAgainAfter(GameSession game, string id, Action<PlayerState> change)
        {
            // Pointing the session's HttpPort at the in-process login server makes the client log
            // into the servers whose World this process can change.
            game.HttpPort = Http;
            game.EnterMainCity(id);
            // The change runs under World.Lock so it does not interleave with server threads
            // touching the same account. The account is looked up by the numeric id, and
            // players[1] is the entry edited.
            lock (World.Lock) change(World.Accounts[uint.Parse(id)].players[1]);
            // Quitting and entering again makes the client load the changed state at the second
            // login.
            Assert.Equal(0, game.Quit());
            game.EnterMainCity(id);
        }
    }

    public class VipGiftTests
    {
        [Fact]
        public void AfterAPaidRechargeTheVipGiftIsBoughtForDiamondsOnce()
        {
            using (var game = new GameSession())
            {
                InProcessServer.EnterAgainAfter(game, "1708", p => RechargeJob.Pay(p, 2));
                game.Command("send PlayerPanel OnActivity");
                game.WaitFor("ActivityOpenItem0003", 10);
                game.Command("click ActivityOpenItem0003");
                string screen = game.WaitFor("VipGiftItem0004", 10);
                // 830 is the starting 500 plus the 330 diamonds credited for recharge type 2. The
                // paid recharge also lifts the VIP level enough to enable the first gift but not
                // the second.
                Assert.Contains("labDiamond: label \"830\"", screen);
                Assert.Contains("buyEnableObj", GameSession.Part(screen, "VipGiftItem0000", "VipGiftItem0001"));
                Assert.Contains("buyDisableObj", GameSession.Part(screen, "VipGiftItem0001", "VipGiftItem0002"));

                // OnBuy selects the first gift row, and the panel's OnBuyVipGift then buys the
                // selected one.
                game.Command("send VipGiftItem0000 OnBuy");
                game.Command("send ActivityPanel OnBuyVipGift");
                // The gift costs 830 - 780 = 50 diamonds.
                screen = game.WaitFor("labDiamond: label \"780\"", 10);
                Assert.Contains("Gift bought.", screen);
                Assert.Contains("boughtObj", GameSession.Part(screen, "VipGiftItem0000", "VipGiftItem0001"));
                // A second buy of the same gift is refused with no charge, so the diamonds stay at
                // 780.
                game.Command("send ActivityPanel OnBuyVipGift");
                screen = game.WaitFor("Already bought.", 5);
                Assert.Contains("labDiamond: label \"780\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class VipLevelTests
    {
        [Fact]
        public void APaidRechargesVipLevelIsTheOneWhoseTotalOnTheVipPageItReaches()
        {
            using (var game = new GameSession())
            {
                InProcessServer.EnterAgainAfter(game, "1711", p => RechargeJob.Pay(p, 4));      // 3280 VIP exp
                game.Command("send PlayerPanel OnRecharge");
                game.WaitFor("ChongZhiItem0004", 10);
                game.Command("send ChongZhiPanel ShowVipPanel");
                string screen = game.WaitFor("sumDimLabel", 5);
                // The VIP panel opens at the player's level. 3280 passes VIP3's total of 1600 but
                // not VIP4's 3600, so it shows VIP3.
                Assert.Contains("VipTitleLabel: label \"VIP3\"", screen);
                Assert.Contains("sumDimLabel: label \"Recharge 1600 diamonds in total to reach this VIP level\"", screen);
                Assert.Contains("nextVipNeedCurrencyLabel: label \"320\"", screen);      // VIP4's total of 3600, less 3280
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class FundTests
    {
        [Fact]
        public void BuyingTheGrowthFundTakesDiamondsAndAReachedLevelsRewardIsClaimedOnce()
        {
            using (var game = new GameSession())
            {
                string screen = RechargeJob.OpenActivity(game, "1704", "ActivityOpenItem0001", "FundLevelItem0002");
                // The fund page shows the growth fund's cost and total return before purchase.
                Assert.Contains("needDimLabel: label \"Costs 300 diamonds\\nReturns 600 diamonds in total\"", screen);
                game.Command("send FundPanel BuyFund");
                // Buying takes 300 of the starting 500 diamonds, leaving 200. The first level row
                // then shows a claim button.
                screen = game.WaitFor("labDiamond: label \"200\"", 10);
                Assert.Contains("IsBuyObj", screen);
                Assert.Contains("cliamButton", GameSession.Part(screen, "FundLevelItem0000", "FundLevelItem0001"));

                game.Command("send FundLevelItem0000 OnClaim");
                // Claiming the first level row adds 100 diamonds, 200 + 100 = 300, and marks the
                // row as claimed.
                screen = game.WaitFor("labDiamond: label \"300\"", 10);
                Assert.Contains("isGetObj", GameSession.Part(screen, "FundLevelItem0000", "FundLevelItem0001"));
                game.Command("send FundLevelItem0001 OnClaim");                // level 5 is not reached
                screen = game.WaitFor("Not claimable yet.", 5);
                Assert.Contains("labDiamond: label \"300\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class MonthlyCardTests
    {
        [Fact]
        public void WithoutACardTheMonthlyCardShowsNoDaysAndItsClaimIsRefused()
        {
            using (var game = new GameSession())
            {
                string screen = RechargeJob.OpenActivity(game, "1705", "ActivityOpenItem0002", "YueKaItemGroup");
                // Without a card the page shows 0 days and the first-purchase object, with no
                // claim button.
                Assert.Contains("dayLabel: label \"0\"", screen);
                Assert.Contains("FristObj", screen);
                Assert.DoesNotContain("GetBtn", screen);
                game.Command("send YueKaItemGroup GetReward");
                screen = game.WaitFor("Not claimable yet.", 5);
                // The refused claim leaves the starting 500 diamonds untouched.
                Assert.Contains("labDiamond: label \"500\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class RechargeRankingTests
    {
        [Fact]
        public void TheRechargeRankingShowsThePlayersRankAndRechargedDiamonds()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                game.EnterMainCity("1707");
                game.Command("send PlayerPanel OnStoredValueRanking");
                // On its own server with nothing recharged, the player is listed at rank 1 with 0
                // diamonds.
                string screen = game.WaitFor("rankListLabel: label \"1 test1707 0\"", 10);
                Assert.Contains("selfRankLabel: label \"1\"", screen);
                Assert.Contains("selfValueLabel: label \"0\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class MonthlyCardPaidTests
    {
        [Fact]
        public void APaidMonthlyCardShowsItsDaysAndGivesItsDiamondsOnceADay()
        {
            using (var game = new GameSession())
            {
                // Recharge type 6 credits 300 diamonds and 30 card days, so the player enters with
                // 500 + 300 = 800.
                InProcessServer.EnterAgainAfter(game, "1709", p => RechargeJob.Pay(p, 6));
                game.Command("send PlayerPanel OnRecharge");                // the recharge panel asks the card's state
                game.WaitFor("ChongZhiItem0004", 10);
                game.Command("send ChongZhiPanel ReturnBack");
                game.Command("send PlayerPanel OnActivity");
                game.WaitFor("ActivityOpenItem0002", 10);
                game.Command("click ActivityOpenItem0002");
                string screen = game.WaitFor("dayLabel: label \"30\"", 10);
                Assert.Contains("labDiamond: label \"800\"", screen);
                Assert.Contains("GetBtn", screen);

                game.Command("send YueKaItemGroup GetReward");
                // The day's claim adds 100 diamonds, 800 + 100 = 900, uses one day (30 to 29) and
                // switches the button to EndBtn.
                screen = game.WaitFor("labDiamond: label \"900\"", 10);
                Assert.Contains("dayLabel: label \"29\"", screen);
                Assert.Contains("EndBtn", screen);
                // A second claim on the same day is refused, and the diamonds stay at 900.
                game.Command("send YueKaItemGroup GetReward");
                screen = game.WaitFor("Not claimable yet.", 5);
                Assert.Contains("labDiamond: label \"900\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class LuxuryCardTests
    {
        [Fact]
        public void TheLuxuryMonthlyCardsPurchaseEndsUnpaid()
        {
            using (var game = new GameSession())
            {
                ChannelJob.StartLogin(game, "107");     // a channel whose SDK answers the pay (Tencent)
                ChannelJob.EnterAsTencentUser(game, "7195");
                game.Command("send PlayerPanel OnActivity");
                game.WaitFor("ActivityOpenItem0004", 10);
                game.Command("click ActivityOpenItem0004");
                Assert.Contains("labPrice: label \"$9.99\"", game.WaitFor("DaojuYuekaItemGroup", 10));
                // ToRurchase starts the card's channel pay, which the next step answers with a
                // failure.
                game.Command("send DaojuYuekaItemGroup ToRurchase");
                ChannelJob.FailTencentPay(game);
                // The failed pay has to end without any exception written to the session's output.
                Assert.DoesNotContain("Exception", game.AllOutput);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class RechargeErrorTests
    {
        [Fact]
        public void TooFewDiamondsForEnergyShowTheRechargeTip()
        {
            using (var game = new GameSession())
            {
                // Buying the fund drops the diamonds from 500 to 200 before the energy purchases.
                RechargeJob.OpenActivity(game, "1706", "ActivityOpenItem0001", "FundLevelItem0002");
                game.Command("send FundPanel BuyFund");
                game.WaitFor("labDiamond: label \"200\"", 10);
                game.Command("send ActivityPanel OnClose");
                // The prices rise 50, 100, 150: 200 - 50 = 150, then 150 - 100 = 50.
                RechargeJob.BuyEnergy(game, "50", "150");
                RechargeJob.BuyEnergy(game, "100", "50");
                // The wait for 50 diamonds is met at once because nothing is spent. The returned
                // screen shows the RechargeTip in place of a purchase.
                string screen = RechargeJob.BuyEnergy(game, "150", "50");     // 50 diamonds are left
                Assert.Contains("RechargeTip", screen);
                Assert.Contains("labDiamond: label \"50\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    /// <summary>The rules the jobs rest on, on the server stand-in's state in this process.</summary>
    public class RechargeRuleTests
    {
        [Fact]
        public void AnUnpaidOrderCreditsNothingAndOnlyAPaidOneCreditsDiamondsVipAndACard()
        {
            // A new PlayerState starts with 500 diamonds and no VIP exp, as the asserts below
            // show.
            var p = new PlayerState();
            Order diamonds = RechargeModule.NewOrder(p, 3), card = RechargeModule.NewOrder(p, 6);
            // Both orders exist but neither is paid, so CreditPaid reports false and credits
            // nothing.
            Assert.False(RechargeModule.CreditPaid(p));
            Assert.Equal(500, p.diamond);
            Assert.Equal(0, p.vipExp);

            diamonds.paid = card.paid = true;                  // what the payment service would report; only a test sets it
            Assert.True(RechargeModule.CreditPaid(p));
            // Type 3 gives 680 plus an extra 80, and type 6 gives 300 and 30 card days: 500 + 680
            // + 80 + 300 = 1560.
            Assert.Equal(500 + 680 + 80 + 300, p.diamond);
            Assert.Equal(680 + 300 - 100 - 500, p.vipExp);   // VIP1 and VIP2 take their needMoney
            // VIP exp of 980 covers VIP1's 100 and VIP2's 500, leaving 380 at level 2. The extra
            // 80 does not count toward VIP.
            Assert.Equal(2, p.vipLevel);
            Assert.Equal(30, p.yueKaDays);
            // recharged counts every diamond credited, the extra included: 680 + 80 + 300 = 1060.
            Assert.Equal(680 + 80 + 300, p.recharged);
            Assert.False(RechargeModule.CreditPaid(p));        // once only
            // The refused second credit leaves the diamonds at the 1560 reached above.
            Assert.Equal(1560, p.diamond);
        }

        [Fact]
        public void AFundRewardNeedsTheLevelAndABoughtFundAndIsTakenOnce()
        {
            var p = new PlayerState();
            // Only the levelOne row is claimable on a new player once the fund is bought, and
            // levelFive is refused below.
            int[] levelOne = { 1, 1, 100 }, levelFive = { 2, 5, 200 };
            Assert.False(FundModule.CanClaim(p, 7, levelOne));   // the growth fund is not bought
            Assert.True(FundModule.CanClaim(p, 8, levelOne));    // the level rewards are free
            p.fundsBought.Add(7);
            Assert.True(FundModule.CanClaim(p, 7, levelOne));
            Assert.False(FundModule.CanClaim(p, 7, levelFive));
            // The taken key 7 * 1000 + 1 = 7001 pairs fund 7 with levelOne's entry 1. Once the key
            // is present, CanClaim refuses that row again.
            p.fundRewardsTaken.Add(7 * 1000 + 1);
            Assert.False(FundModule.CanClaim(p, 7, levelOne));
        }
    }
}
