/*
 * Builds the Enterprise for player 1247 and opens its reform panel at the awakening page. It then
 * awakens the ship twice. The first time uses the exp books and gold it has, going from +0 to +1
 * and leaving 3 of the 5 books needed. The second time has too few books, which opens the
 * item-to-diamond tip. Paying its 20 diamonds reaches +2, where the max marker shows.
 */
using Xunit;

namespace Game.Tests
{
    public class ShipAwakenTests
    {
        /// <summary>
        /// Object path of the awakening page inside the reform panel, under the login window's
        /// root. OnAwaken is sent to it.
        /// </summary>
        const string Awaken = Login.Window + "WarshipReformPanel/warshipAwakenPanel";

        [Fact]
        public void AFiveStarShipAwakensForItsItemsAndGoldThenTooFewItemsShowTheDiamondOffer()
        {
            using (var game = new GameSession())
            {
                Factory.BuildEnterprise(game, "1247");                          // the Enterprise (a five-star carrier) from its blueprint
                game.Command("send ShipItem001 ClickShip");
                game.Command("send " + Ships.House + " OnReform");
                game.WaitFor("WarshipReformPanel", 10);
                game.Command("send " + Login.Window + "WarshipReformPanel CheckAwaken");
                // Before any awakening, the level reads +0 and the attack bonus shown beside it is
                // +50.
                Assert.Matches("labLevel: label \"Awakening \\+0\"[^\\n]*\\s+labAddAttack: label \"\\+50\"", game.Command("screen"));
                game.Command("send " + Awaken + " OnAwaken");                   // 2 exp books of 5 and 1000 gold
                string screen = game.WaitFor("labLevel: label \"Awakening +1\"", 10);
                Assert.Contains("labNeedItem: label \"Exp book 3/5", screen);
                game.Command("send " + Awaken + " OnAwaken");                   // 5 wanted, 3 had: the lack offered for diamonds
                Assert.Contains("dimLabel: label \"20\"", game.WaitFor("ItemToDiamondTip", 10));
                game.Command("send ItemToDiamondTip PayDim");
                Assert.Contains("maxObj", game.WaitFor("labLevel: label \"Awakening +2\"", 10));
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
