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
}
