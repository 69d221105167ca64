/*
 * Starts server and player, shows the user terms tip from the start panel, checks its text and
 * closes it.
 */
using Xunit;

namespace Game.Tests
{
    public class UserTermsTests
    {
        [Fact]
        public void TheStartShowsTheUserTermsTipFromItsTableAndClosesIt()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                game.StartPlayer();
                game.WaitFor("StartPanel", 20);
                // The tip is opened by a direct call to the tip manager, not by a click.
                game.Command("send TipManager ShowUsedTerms");
                string screen = game.WaitFor("TipUserTerms", 5);
                // The doubled backslashes match the n escapes as the screen dump prints them, not
                // real line breaks.
                Assert.Contains("label: label \"1. Play fair and respect other captains.\\n2. Purchases are bound to your account.\\n3. Your data is kept only to run the game.\"", screen);
                game.Command("send TipUserTerms Close");
                game.Command("wait 1");
                // After closing, the tip is gone from the screen.
                Assert.DoesNotContain("TipUserTerms", game.Command("screen"));
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
