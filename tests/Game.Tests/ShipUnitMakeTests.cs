/*
 * Makes two parts of the first ship and checks gold and iron after each, then sends Refit for a
 * part the item already shows and checks that nothing is charged and no error appears.
 */
using Xunit;

namespace Game.Tests
{
    public class ShipUnitMakeTests
    {
        [Fact]
        public void TwoShownPartsAreMadeForTheirCostsAndOneIsReplacedByItself()
        {
            using (var game = new GameSession())
            {
                Ships.Open(game, "1209");
                game.Command("click " + Ships.House + "/toggleUnit");
                game.Command("send " + Ships.House + " ShipRefitOnClick");
                game.WaitFor("TitleLabel: label \"356mm gun\"", 10);
                game.Command("send " + Ships.Refit + "/unit0/UnitItem Make");
                // Gold and iron both start at 20K, so 2000 gold and 200 iron leave 18K and 19.8K.
                Assert.Contains("labIron: label \"19.8K\"", game.WaitFor("labGold: label \"18K\"", 10));   // the 356mm gun: 2000 gold, 200 iron
                game.Command("send " + Ships.Refit + "/unit2/UnitItem Make");
                // 18K less 1000 is 17K, and 19.8K less 100 is 19.7K.
                Assert.Contains("labIron: label \"19.7K\"", game.WaitFor("labGold: label \"17K\"", 10));   // the secondary gun: 1000, 100
                game.Command("send " + Ships.Refit + "/unit2/UnitItem Refit");                               // UnitItem sends the part it shows
                // Nothing new is expected on screen, so the test waits a fixed time and reads the
                // screen once.
                game.Command("wait 2");
                string screen = game.Command("screen");
                Assert.Contains("TitleLabel: label \"Secondary gun Mk1\"", screen);
                Assert.Contains("labGold: label \"17K\"", screen);
                Assert.DoesNotContain("Invalid request.", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
