using Xunit;

namespace Game.Tests
{
    /// <summary>The limited buy (activity type 71): from level 10 the limited activities list it, a login shows its page first and the main city has its button;
    /// its page shows the server's buys (value, time left, price, rewards, buys left), and a buy is a recharge, which here ends unpaid.</summary>
    public class LimitBuyTests
    {
        [Fact]
        public void TheLimitedBuyShowsTheServersBuysAndABuyEndsUnpaid()
        {
            using (var game = new GameSession())
            {
                ChannelJob.StartLogin(game, "107", "--level 30");     // a channel whose SDK answers the pay (Tencent)
                game.LeaveLimitedPages(ChannelJob.EnterAsTencentUser(game, "7194"));
                Assert.Contains("dayLabel: label \"Day 1\"", GameSession.Part(game.WaitFor("limitBuyItem", 20), "limitBuyItem", "sGrid"));
                game.Command("send PlayerPanel ShowLimitBuy");
                string screen = game.WaitFor("LimitBuyItem0001", 20);
                string first = GameSession.Part(screen, "LimitBuyItem0000", "LimitBuyItem0001"), second = GameSession.Part(screen, "LimitBuyItem0001", "tweenSprite");
                Assert.Contains("proLabel: label \"300% off\"", first);
                Assert.Matches("timeLabel: label \"\\d\\d:\\d\\d:\\d\\d\"", first);
                Assert.Contains("labName: label \"Exp book\"", first);
                Assert.Contains("labCount: label \"x5\"", first);
                Assert.Contains("moneyLabel: label \"$0.99\"", first);
                Assert.Contains("leftLabel: label \"1\"", first);
                Assert.Contains("labName: label \"Speed-up card\"", second);
                Assert.Contains("moneyLabel: label \"$4.99\"", second);
                Assert.Contains("leftLabel: label \"2\"", second);

                game.Command("send LimitBuyItem0000 Buy");
                screen = ChannelJob.FailTencentPay(game);
                Assert.Contains("leftLabel: label \"1\"", GameSession.Part(screen, "LimitBuyItem0000", "LimitBuyItem0001"));
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
