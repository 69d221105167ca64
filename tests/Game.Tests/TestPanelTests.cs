/*
 * Uses the debug test panel: one test adds two items to the backpack and asks for a top-up, then
 * checks the counts and that the diamonds stay at 500; the other changes the guide step, logs in
 * again to see the guide and finishes it. Inputs are typed into fields under Panel before the
 * button that reads them is sent.
 */
using Xunit;

namespace Game.Tests
{
    public class TestPanelTests
    {
        public const string Panel = "GameManager/uiRoot/TestBtn/";

        /// <summary>
        /// Cuts the screen from the nearest BackpackItem before the item's name up to that name, so
        /// a num label found in it belongs to that item.
        /// </summary>
        static string Item(string screen, string name)
        {
            int at = screen.IndexOf("name: label \"" + name + "\"");
            return screen.Substring(screen.LastIndexOf("BackpackItem", at), at - screen.LastIndexOf("BackpackItem", at));
        }

        [Fact]
        public void TheTestPanelAddsItemsToTheBackpackAndItsTopUpCreditsNothing()
        {
            using (var game = new GameSession())
            {
                Buildings.EnterMainCity(game, "2204");
                game.Command("send TestBtn Show");
                // Id and count are typed before Btn2, which adds that count of that item; the
                // second pair reuses the same fields.
                game.Command("type " + Panel + "btn2Id 2301");
                game.Command("type " + Panel + "btn2Num 3");
                game.Command("send TestBtn Btn2");
                game.Command("type " + Panel + "btn2Id 2111");
                game.Command("type " + Panel + "btn2Num 1");
                game.Command("send TestBtn Btn2");
                game.Command("type " + Panel + "moneyIndexInput 1");
                game.Command("send TestBtn NeedMoney");
                // The top-up gives no label to wait on, so the test waits before opening the
                // backpack.
                game.Command("wait 2");
                game.Command("send PlayerPanel OnBackpack");
                string screen = game.WaitFor("Gold key", 10);
                Assert.Contains("num: label \"5\"", Item(screen, "Gold pack"));
                Assert.Contains("num: label \"1\"", Item(screen, "Gold key"));
                // The top-up leaves diamonds at 500.
                Assert.Contains("labDiamond: label \"500\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class TestPanelGuideTests
    {
        [Fact]
        public void AGuideStepTheTestPanelClearsRunsAtTheNextLoginAndFinishingAllEndsIt()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                // Before the change no guide shows on login.
                string screen = game.EnterMainCity("2206");
                Assert.DoesNotContain("GuidePanel", screen);
                // Guide step 0 is typed and sent, and the wait lets it be saved before the quit.
                game.Command("type " + TestPanelTests.Panel + "GuideText 0");
                game.Command("send TestBtn ChangeGuide");
                game.Command("wait 1");
                Assert.Equal(0, game.Quit());

                game.EnterMainCity("2206");
                // At the next login the guide shows its first text.
                screen = game.WaitFor("Follow the arrow, captain.", 10);
                Assert.Contains("GuidePanel", screen);
                // Btn1 finishes every guide step, so the guide panel closes.
                game.Command("send TestBtn Btn1");
                game.Command("wait 1");
                Assert.DoesNotContain("GuidePanel", game.Command("screen"));
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
