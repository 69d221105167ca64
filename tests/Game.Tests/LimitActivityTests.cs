/*
 * Tests of the limited activities, opened from the main city, with each page chosen by one of the
 * button constants in the list's order. One test buys in the limited shop, the score shop and the
 * VIP day and week gifts up to their limits and with too little to pay. Another runs the spring
 * exchange, shows the lottery, rebate and energy pages with no recharge and claims the tiro three
 * times. The last sets a recharge on the player before entering, then checks the rebate and draws
 * the lottery. The diamonds in the title bar are checked after each step against each cost.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>The limited activities' pages, run from level 10: the list opened from the main city, each page chosen by its button.</summary>
    static class LimitJob
    {
        /// <summary>Buttons in the list's order (by the activities' sequence).</summary>
        public const string Spring = "LimitActivityButtonItem0000", Ship = "LimitActivityButtonItem0002", Captain = "LimitActivityButtonItem0003", Rebate = "LimitActivityButtonItem0004",
            ScoreShop = "LimitActivityButtonItem0005", VipWeek = "LimitActivityButtonItem0006", EnergyHalved = "LimitActivityButtonItem0007", VipDay = "LimitActivityButtonItem0008",
            Lottery = "LimitActivityButtonItem0009", Shop = "LimitActivityButtonItem0010";     // 0001 the limited buy

        /// <summary>Enters the main city as a level 30 player and opens the limited activities; returns the screen once the list and the first page show.</summary>
        public static string Open(GameSession game, string id)
        {
            // Open starts the server itself, so a test calls it first and once; the lottery draw
            // test enters another way and opens the list by hand.
            game.StartServer("--level 30");
            game.EnterMainCity(id);
            game.Command("send PlayerPanel OnLimitActivity");
            // The spring festival is the page shown first, so its rows mark the list as open.
            return game.WaitFor("SpringFestivalItem0001", 15);
        }

        /// <summary>Chooses a page by its button; returns the screen once it shows text.</summary>
        public static string Page(GameSession game, string button, string text)
        {
            // text should belong to the new page only; text still on the old page would return the
            // screen before the switch.
            game.Command("send " + button + " OnCheckToggle");
            return game.WaitFor(text, 10);
        }
    }

    public class LimitShopTests
    {
        [Fact]
        public void TheLimitedShopTheScoreShopAndTheVipGiftsSellUpToTheirLimits()
        {
            using (var game = new GameSession())
            {
                LimitJob.Open(game, "1904");
                string screen = LimitJob.Page(game, LimitJob.Shop, "LimitShopGoodsItem0001");
                string books = GameSession.Part(screen, "LimitShopGoodsItem0000", "LimitShopGoodsItem0001");
                Assert.Contains("priceLabel: label \"60\"", books);
                Assert.Contains("discountLabel: label \"-40%\"", books);
                Assert.Contains("limitCountLabel: label \"2\"", books);

                // The account holds 500 diamonds; each buy takes 60, giving 440 and then 380.
                game.Command("send LimitShopGoodsItem0000 Buy");
                game.WaitFor("labDiamond: label \"440\"", 10);
                game.Command("send LimitShopGoodsItem0000 Buy");
                screen = game.WaitFor("labDiamond: label \"380\"", 10);
                Assert.Contains("limitCountLabel: label \"0\"", GameSession.Part(screen, "LimitShopGoodsItem0000", "LimitShopGoodsItem0001"));
                game.Command("send LimitShopGoodsItem0000 Buy");     // past its limit
                Assert.Contains("labDiamond: label \"380\"", game.WaitFor("Sold out.", 10));
                game.Command("send LimitShopGoodsItem0001 Buy");     // 400 diamonds asked
                Assert.Contains("labDiamond: label \"380\"", game.WaitFor("Not enough diamonds.", 10));

                screen = LimitJob.Page(game, LimitJob.ScoreShop, "ScoreShopGoodsItem0001");   // the day's login gives 30 score
                // 30 score from the day's login, as the ways to earn it list.
                Assert.Contains("wayLabel: label \"Win 10 arena battles\\nLog in 1 days\"", screen);
                Assert.Contains("voucherLabel: label \"30\"", screen);
                game.Command("send ScoreShopGoodsItem0000 Buy");
                // The first score item costs 20, 30 leaves 10.
                screen = game.WaitFor("voucherLabel: label \"10\"", 10);
                Assert.Contains("limitCountLabel: label \"2\"", GameSession.Part(screen, "ScoreShopGoodsItem0000", "ScoreShopGoodsItem0001"));
                game.Command("send ScoreShopGoodsItem0001 Buy");      // 50 score asked
                Assert.Contains("voucherLabel: label \"10\"", game.WaitFor("Not enough resources.", 10));

                screen = LimitJob.Page(game, LimitJob.VipDay, "LimitVipDayGiftItem0001");
                Assert.Contains("buyEnable", GameSession.Part(screen, "LimitVipDayGiftItem0000", "LimitVipDayGiftItem0001"));
                Assert.Contains("labVip: label \"VIP1\"", screen);
                game.Command("send LimitVipDayGiftItem0000 OnBuyVipGift");
                // The VIP day gift costs 50: 380 leaves 330.
                screen = game.WaitFor("labDiamond: label \"330\"", 10);
                Assert.Contains("buyDisable", GameSession.Part(screen, "LimitVipDayGiftItem0000", "LimitVipDayGiftItem0001"));
                game.Command("send LimitVipDayGiftItem0000 OnBuyVipGift");   // bought today
                Assert.Contains("labDiamond: label \"330\"", game.WaitFor("Already bought.", 10));

                screen = LimitJob.Page(game, LimitJob.VipWeek, "LimitVipWeekGiftItem0001");   // the week's gift: three times the day's
                Assert.Contains("labVipPrice: label \"150\"", GameSession.Part(screen, "LimitVipWeekGiftItem0000", "LimitVipWeekGiftItem0001"));
                game.Command("send LimitVipWeekGiftItem0000 OnBuyVipGift");
                // The week's gift costs 150, three times the day's 50: 330 leaves 180.
                screen = game.WaitFor("labDiamond: label \"180\"", 10);
                Assert.Contains("buyDisable", GameSession.Part(screen, "LimitVipWeekGiftItem0000", "LimitVipWeekGiftItem0001"));
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class LimitExchangeTests
    {
        [Fact]
        public void TheSpringExchangeTakesItsItemsAndTheTiroGivesItsDiamondsThreeTimes()
        {
            using (var game = new GameSession())
            {
                string screen = LimitJob.Open(game, "1905");      // the spring festival first: two exp books for a speed-up card, three times
                string row = GameSession.Part(screen, "SpringFestivalItem0000", "SpringFestivalItem0001");
                Assert.Contains("count: label \"3\"", row);
                // 5 exp books held, 2 asked for each exchange, and 3 exchanges left.
                Assert.Contains("labCount: label \"5/2\"", row);
                game.Command("send SpringFestivalItem0000 SpringExchange");
                game.WaitFor("labCount: label \"3/2\"", 10);
                game.Command("send SpringFestivalItem0000 SpringExchange");
                // Two exchanges take 4 books, leaving 1, and the exchanges left drop from 3 to 1.
                screen = game.WaitFor("labCount: label \"1/2\"", 10);
                Assert.Contains("count: label \"1\"", GameSession.Part(screen, "SpringFestivalItem0000", "SpringFestivalItem0001"));
                game.Command("send SpringFestivalItem0000 SpringExchange");   // one exp book left
                Assert.Contains("count: label \"1\"", GameSession.Part(game.WaitFor("Exchange failed.", 10), "SpringFestivalItem0000", "SpringFestivalItem0001"));

                screen = LimitJob.Page(game, LimitJob.Lottery, "PurchaseLotteryDataItem0001");   // no recharge: no draw
                Assert.Contains("infoLabel: label \"Recharge 60 to draw\"", screen);
                // noObj is the sign of no draw, with the recharge hint in its place.
                Assert.Contains("noObj", screen);
                Assert.Contains("labRechageDay: label \"Recharged 0 days\"", LimitJob.Page(game, LimitJob.Rebate, "labTip: label \"Recharge rebate 10%\""));
                Assert.Contains("discountLabel: label \"-50%\"", LimitJob.Page(game, LimitJob.EnergyHalved, "discountLabel"));

                game.Command("send LimitActivityPanel OnClose");
                game.Command("send PlayerPanel OnShowSlotMachine");            // the tiro: 100, 150, 200 diamonds
                screen = game.WaitFor("dimLabel: label \"100\"", 10);
                Assert.Contains("countInfoLabel: label \"Limit: 3\"", screen);
                game.Command("send 22Activity GetDim");
                // The account holds 500 diamonds: 100, then 150, then 200 give 600, 750 and 950.
                game.WaitFor("labDiamond: label \"600\"", 10);
                game.Command("send 22Activity GetDim");
                game.WaitFor("labDiamond: label \"750\"", 10);
                game.Command("send 22Activity GetDim");
                screen = game.WaitFor("labDiamond: label \"950\"", 10);
                // isGetObj marks all three claimed; a fourth claim is refused and the diamonds
                // stay 950.
                Assert.Contains("isGetObj", screen);
                game.Command("send 22Activity GetDim");
                Assert.Contains("labDiamond: label \"950\"", game.WaitFor("Not claimable yet.", 10));
                Assert.Equal(0, game.Quit());
            }
        }
    }
}

namespace Game.Tests
{
    public class PurchaseLotteryDrawTests
    {
        [Fact]
        public void APaidRechargeEarnsTheLotterysDrawsAndTheRebateAndADrawGivesItsPrize()
        {
            using (var game = new GameSession())
            {
                // The lambda changes the player p, its level and a recharge through
                // RechargeJob.Pay, and the session then enters as 1906.
                InProcessServer.EnterAgainAfter(game, "1906", p =>
                {
                    p.level = 30;
                    RechargeJob.Pay(p, 2);      // 330 diamonds recharged
                });
                game.Command("send PlayerPanel OnLimitActivity");
                game.WaitFor("SpringFestivalItem0001", 15);
                Assert.Contains("labTip: label \"Recharge rebate 10%\"", LimitJob.Page(game, LimitJob.Rebate, "labCurRebateDiam: label \"33\""));   // 10% of 330; the page can show before the server's rebate

                string screen = LimitJob.Page(game, LimitJob.Lottery, "PurchaseLotteryDataItem0001");   // 60 a draw: 3 draws; 300: one
                // A red point marks a tier with a draw left; the 300 tier has one.
                Assert.Contains("redPointObj", GameSession.Part(screen, "PurchaseLotteryGradeItem0001", "canObj"));
                game.Command("send PurchaseLotteryGradeItem0001 Select");
                screen = game.WaitFor("infoLabel: label \"Recharge 300 to draw\"", 10);
                // The first prize on the 300 tier is x600.
                Assert.Contains("labCount: label \"x600\"", GameSession.Part(screen, "PurchaseLotteryDataItem0000", "PurchaseLotteryDataItem0001"));
                game.Command("send 32Activity GetReward");
                // Drawing uses the 300 tier's one draw, so its red point goes while the 60 tier's
                // stays.
                screen = game.WaitFor("noObj", 10);                            // no draw left on this tier, three on the other
                Assert.DoesNotContain("redPointObj", GameSession.Part(screen, "PurchaseLotteryGradeItem0001", "noObj"));
                Assert.Contains("redPointObj", GameSession.Part(screen, "PurchaseLotteryGradeItem0000", "PurchaseLotteryGradeItem0001"));
                game.Command("wait 8");                                        // the wheel turns to the first prize: 600 diamonds
                game.Command("send LimitActivityPanel OnClose");
                game.Command("send PlayerPanel OnRecharge");                  // the title bar shows the diamonds anew
                // The 500 held at the start plus 330 recharged is 830; with the 600 prize, 1430
                // shows as 1.43K.
                Assert.Contains("labDiamond: label \"1.43K\"", game.WaitFor("labDiamond: label \"1.43K\"", 10));   // 830 and 600
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
