/*
 * Tests of the shipyard blueprints: one develops a blueprint, finishes it for diamonds, builds its
 * ship for gold and finds it in the ship house; the other checks that a blueprint needing a higher
 * shipyard is refused. Both start from Shipyard.Open, which leaves the one-star page selected and
 * returns without waiting for its items, so each test waits for its own ship.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>The blueprints opened from the shipyard building's ship house, on the page of the one-star ships (one class a test, so that they run side by side).</summary>
    static class Shipyard
    {
        /// <summary>
        /// Enters the main city, clicks the shipyard building, enters it, opens the blueprints and
        /// selects the first ship type; each step waits for the panel the next one needs.
        /// </summary>
        public static void Open(GameSession game, string id)
        {
            Buildings.EnterMainCity(game, id);
            game.Command("click BuildViewManager/island/SHIPHOUSE");
            game.Command("send buildItem EnterIn");
            game.WaitFor("ShipHousePanel", 10);
            game.Command("send ShipHousePanel CheckBluePrint");
            game.WaitFor("ShipBlueShipTypeItem0001", 10);
            game.Command("send ShipBlueShipTypeItem0001 SelectType");
        }
    }

    public class ShipyardTests
    {
        [Fact]
        public void ABlueprintIsDevelopedForDiamondsAndItsShipBuiltForGold()
        {
            using (var game = new GameSession())
            {
                Shipyard.Open(game, "6401");
                string screen = game.WaitFor("NameLabel: label \"Iowa\"", 10);
                // The Exeter is already owned, so its print shows State_Have with empty sprites.
                Assert.Matches("PrintShip2\\s+NameLabel: label \"Exeter\"\\s+BGsprite: sprite \"\"\\s+State\\s+StateSprite: sprite \"\"\\s+StateBg: sprite \"\"\\s+State_Have", screen);

                game.Command("send PrintShip3 DevShip");
                screen = game.WaitFor("Btn_Finish", 10);
                // The seconds are matched by any two digits, since the countdown has already
                // started when the screen is read.
                Assert.Matches("labTime: label \"00:59:\\d\\d\"\\s+Btn_Finish", screen);
                game.Command("send PrintShip3 Finish");
                // Finishing early asks for 60 diamonds.
                Assert.Contains("labDim: label \"60\"", game.WaitFor("TimeToDimTip", 5));
                game.Command("send TimeToDimTip PayDim");
                // 500 diamonds less 60 leaves 440, and the print moves to State_Dev.
                Assert.Contains("labDiamond: label \"440\"", game.WaitFor("State_Dev", 10));

                game.Command("send PrintShip3 Buy");
                // Buying first shows a confirm listing its cost: 5K gold.
                Assert.Matches("labName: label \"Gold\"\\s+labCount: label \"5K\"", game.WaitFor("CurrencyOrItem0000", 5));
                game.Command("send ShipBluePrintsPanel BuySure");
                screen = game.WaitFor("AddShipTip", 10);
                // 20K gold less 5K leaves 15K.
                Assert.Contains("labGold: label \"15K\"", screen);
                Assert.Matches("AddShipTip\\s+shipIcon\\s+icon: texture \"ship_BB_US_01\"\\s+labName: label \"Iowa\"", screen);

                game.Command("send AddShipTip OnToShipHouse");
                screen = game.WaitFor("shipNameLabel: label \"Iowa\"", 10);
                // Any ship index is accepted, since the Iowa's place in the list is not fixed.
                Assert.Matches("ShipItem00\\d\\s+NameLabel: label \"Iowa\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class ShipyardLockTests
    {
        [Fact]
        public void ABlueprintAboveTheShipyardsLevelShowsTheTip()
        {
            using (var game = new GameSession())
            {
                Shipyard.Open(game, "6402");
                string screen = game.WaitFor("NameLabel: label \"Bismarck\"", 10);
                // The Bismarck's condition asks for shipyard level 4, above this account's.
                Assert.Contains("label_condition1: label \"ShipyardLv4\"", screen);
                game.Command("send PrintShip4 DevShip");
                screen = game.WaitFor("The shipyard level is too low.", 5);
                Assert.Contains("contentLabel: label \"The shipyard level is too low.\"", screen);
                // No finish button means no development was started.
                Assert.DoesNotContain("Btn_Finish", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
