using Xunit;

namespace Game.Tests
{
    /// <summary>The limited captain and ship (activity types 19 and 29): from level 10 the limited activities list them, and once the list is known the main city
    /// has their buttons too; each opens its page with the captain or ship, the draws' prices, the player's rank and score and the rank list.</summary>
    public class LimitCaptainTests
    {
        [Fact]
        public void TheLimitedShipAndCaptainShowTheirPagesWithThePlayersScore()
        {
            using (var game = new GameSession())
            {
                LimitJob.Open(game, "6193");
                LimitJob.Page(game, LimitJob.ScoreShop, "voucherLabel: label \"30\"");     // the day's login gives 30 score
                string screen = GameSession.Part(LimitJob.Page(game, LimitJob.Ship, "LimitCaptainPlayerItem0000"), "LimitShipPanel", "uicamera");
                Assert.Contains("nameLabel: label \"Exeter\"", screen);
                Assert.Contains("oneCostLabel: label \"280\"", screen);
                Assert.Contains("scoreLabel: label \"30\"", screen.Substring(screen.IndexOf("LimitCaptainPlayerItem0000")));

                game.Command("send LimitShipPanel ReturnBack");
                Assert.Contains("labName: label \"Limited captain\"", GameSession.Part(game.WaitFor("limitCaptainItem", 10), "limitCaptainItem", "limitShipItem"));
                game.Command("send limitCaptainItem OnCheckToggle");
                screen = GameSession.Part(game.WaitFor("LimitCaptainPanel", 10), "LimitCaptainPanel", "uicamera");
                Assert.Contains("nameLabel: label \"哈尔西\"", screen);
                Assert.Contains("rankLabel: label \"1\"", screen);
                Assert.Contains("nameLabel: label \"test6193\"", screen.Substring(screen.IndexOf("LimitCaptainPlayerItem0000")));
                Assert.Equal(0, game.Quit());
            }
        }
    }

    /// <summary>A login with the limited captain, ship and buy open (level 30) shows their pages once, the buy's last; back in the main city, the limited activities
    /// (whose list would show them again) and a return from them show none.</summary>
    public class LimitPagesAtLoginTests
    {
        [Fact]
        public void ALoginShowsTheLimitedPagesOnceAndAReturnToTheCityDoesNot()
        {
            using (var game = new GameSession())
            {
                game.StartServer("--level 30");
                game.PickerLogin("6194");
                Assert.Contains("LimitBuyPanel", game.WaitFor("LimitBuyItem0001", 20));
                game.Command("send LimitBuyPanel ReturnBack");
                game.Command("send PlayerPanel OnLimitActivity");
                Assert.Contains("LimitActivityPanel", game.WaitFor("SpringFestivalItem0001", 15));
                game.Command("send LimitActivityPanel OnClose");
                game.Command("wait 3");
                string screen = game.Command("screen");
                Assert.Contains("PlayerPanel", screen);
                Assert.DoesNotContain("LimitBuyPanel", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
