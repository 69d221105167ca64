using Xunit;

namespace Game.Tests
{
    public class ShipReformTests
    {
        [Fact]
        public void AShipIsReformedForItsRowsCostTheNextTooDearShowsTheCodesTip()
        {
            using (var game = new GameSession())
            {
                game.StartServer("--level 30");           // the reform opens at level 15
                game.EnterMainCity("1011");
                game.Command("send " + Login.Window + "PlayerPanel OnShowFleet");
                game.Command("send " + Ships.House + " OnReform");
                string screen = game.WaitFor("labNextAtk: label \"30\"", 10);   // Fubuki unreformed: Data/warshipReform row 0, its next row 5
                Assert.Contains("labCurLv: label \"Lv0\"", screen);
                game.Command("send " + Login.Window + "WarshipReformPanel OnReform");
                screen = game.WaitFor("labCurLv: label \"Lv1\"", 10);
                Assert.Contains("labCurAtk: label \"30\"", screen);
                Assert.Contains("labNextAtk: label \"60\"", screen);
                game.Command("send " + Login.Window + "WarshipReformPanel OnReform");   // row 6 wants 30K gold
                screen = game.WaitFor("CurrencyToDimTip", 10);                           // the code's offer to cover the lack with diamonds
                Assert.Contains("labGold: label \"17K\"", screen);
                Assert.Contains("labCurLv: label \"Lv1\"", screen);
                game.Command("send CurrencyToDimTip PayDim");                            // 130 diamonds cover it; a try at Lv2 fails without a success point
                screen = game.WaitFor("slider: slider 0.20", 10);
                Assert.Contains("Reform failed: success point +1", screen);
                Assert.Contains("labCurLv: label \"Lv1\"", screen);
                game.Command("send " + Login.Window + "WarshipReformPanel OnReform");   // with a point, the next try succeeds
                game.Command("send CurrencyToDimTip PayDim");
                screen = game.WaitFor("labCurLv: label \"Lv2\"", 10);
                Assert.Contains("slider: slider 0.00", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
