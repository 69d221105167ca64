/*
 * Repairs the main gun and the secondary gun of account 1014 and checks that gold falls by each
 * part's repair cost.
 */
using Xunit;

namespace Game.Tests
{
    public class ShipUnitRepairTests
    {
        [Fact]
        public void TwoPartsAreRepairedForTheirRepairCosts()
        {
            using (var game = new GameSession())
            {
                Ships.Open(game, "1014");
                game.Command("click " + Ships.House + "/toggleUnit");
                game.Command("send " + Ships.House + " ShipRefitOnClick");
                game.WaitFor("TitleLabel: label \"356mm gun\"", 10);
                game.Command("send " + Ships.Refit + "/unit0/UnitItem Repair");
                // Gold starts at 20K, so 100 leaves 19.9K.
                game.WaitFor("labGold: label \"19.9K\"", 10);                          // the 356mm gun's repair: 100 gold
                game.Command("send " + Ships.Refit + "/unit2/UnitItem Repair");
                // 19.9K less 50 is 19.85K; the part's title is unchanged by the repair.
                string screen = game.WaitFor("labGold: label \"19.85K\"", 10);         // the secondary gun's: 50
                Assert.Contains("TitleLabel: label \"Secondary gun Mk1\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
