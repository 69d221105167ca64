/*
 * Tests of the shop: ShopJob.OpenShop starts the server, enters the shop building, switches to the
 * shop tab and returns its screen. One test buys skill books and finds them in the backpack; the
 * other checks the recharge tip when diamonds are too few and the message when goods already
 * bought are bought again. Both start with 500 diamonds, so every price is checked by what is
 * left.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>The shop: entered from the island's shop building, its goods listed and bought (one class a test, so that they run side by side).</summary>
    static class ShopJob
    {
        /// <summary>Enters the main city, opens the shop building and turns to the shop's tab; returns its screen.</summary>
        public static string OpenShop(GameSession game, string id)
        {
            // No level argument, so the server runs at its default.
            game.StartServer();
            game.EnterMainCity(id);
            game.Command("click BuildViewManager/island/SHOP");
            game.WaitFor("buildItem", 5);
            game.Command("send buildItem EnterIn");
            // The building panel has listed its items, so its tab toggle exists.
            Assert.Contains("ShopTSItem0004", game.WaitFor("ShopTSItem0004", 10));
            game.Command("click shop_toggle");
            game.Command("send ShopPanel ChoseShopOrMall");
            // Returns once the third goods item is drawn, so every goods item the tests read is on
            // the returned screen.
            return game.WaitFor("ShopGoodsItem0003", 10);
        }
    }

    public class ShopTests
    {
        [Fact]
        public void BuyingFromTheShopTakesDiamondsAndPutsTheGoodsInTheBackpack()
        {
            using (var game = new GameSession())
            {
                string screen = ShopJob.OpenShop(game, "7301");
                // Part cuts the screen between the first and second goods items, so the checks
                // below only look at the skill book.
                string books = GameSession.Part(screen, "ShopGoodsItem0001", "ShopGoodsItem0002");
                Assert.Contains("Label_Name: label \"Skill book\"", books);
                Assert.Contains("Label_Num: label \"X2\"", books);
                Assert.Contains("cost: label \"38\"", books);
                Assert.Contains("Btn_Buy", books);
                Assert.Contains("Label_Name: label \"Rename card\"", screen);

                game.Command("send ShopGoodsItem0001 Buy");
                // 500 diamonds less 38 leaves 462; the top bar and the shop's own label both show
                // it.
                screen = game.WaitFor("labDiamond: label \"462\"", 10);
                Assert.Contains("label_Dia: label \"462\"", screen);
                books = GameSession.Part(screen, "ShopGoodsItem0001", "ShopGoodsItem0002");
                // After the buy the item loses its buy button and shows a Shop line, six spaces
                // deep, instead; carriage returns are removed so the check holds on any line
                // ending.
                Assert.DoesNotContain("Btn_Buy", books);
                Assert.Contains("      Shop\n", books.Replace("\r", ""));

                game.Command("send ShopPanel ReturnBack");
                game.WaitFor("PlayerPanel", 5);
                game.Command("send PlayerPanel OnBackpack");
                screen = game.WaitFor("BackpackItem", 10);
                int at = screen.IndexOf("name: label \"Skill book\"");
                // The slice runs from the last BackpackItem before the skill book's name to that
                // name, so its num label is the skill book's own: the X2 bought gives 2.
                Assert.Contains("num: label \"2\"", screen.Substring(screen.LastIndexOf("BackpackItem", at), at - screen.LastIndexOf("BackpackItem", at)));
                Assert.Contains("labDiamond: label \"462\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class ShopErrorTests
    {
        [Fact]
        public void TooFewDiamondsShowTheRechargeTipAndBoughtGoodsCannotBeBoughtAgain()
        {
            using (var game = new GameSession())
            {
                ShopJob.OpenShop(game, "7302");
                game.Command("send ShopGoodsItem0003 Buy");     // a rename card for 600 diamonds, the player has 500
                string screen = game.WaitFor("RechargeTip", 5);
                Assert.Contains("RechargeTip", screen);
                Assert.Contains("labDiamond: label \"500\"", screen);

                // One skill book is bought so that a second buy can be refused.
                game.Command("send ShopGoodsItem0001 Buy");
                game.WaitFor("labDiamond: label \"462\"", 10);
                game.Command("send ShopGoodsItem0001 Buy");
                screen = game.WaitFor("Already bought.", 5);
                Assert.Contains("contentLabel: label \"Already bought.\"", screen);
                // The refused buy leaves the diamonds at 462.
                Assert.Contains("labDiamond: label \"462\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
