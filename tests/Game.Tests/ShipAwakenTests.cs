using Xunit;

namespace Game.Tests
{
    public class ShipAwakenTests
    {
        const string Awaken = Login.Window + "WarshipReformPanel/warshipAwakenPanel";

        [Fact]
        public void AFiveStarShipAwakensForItsItemsAndGoldThenTooFewItemsShowTheDiamondOffer()
        {
            using (var game = new GameSession())
            {
                Factory.DrawAndOpenList(game, "1247", 6);                       // the Enterprise (a five-star carrier) from its blueprint
                game.Command("send ManagerBlueMapPanel ShowAircraftCarrier");
                game.Command("type GameManager/uiRoot/PanelManager/baseWindow/ManagerBlueMapPanel/AircraftCarrier/silderNum 1");
                game.Command("send AircraftCarrier OnSliderChange");
                game.Command("send AircraftCarrier OnExchange");
                game.WaitFor("buttonConvert", 10);
                game.Command("send FactoryBlueMapItem0000 OnConvert");
                game.Command("send ManagerBlueMapPanel OnExchange");
                game.WaitFor("buttonBuild", 10);
                game.Command("send FactoryBlueMapItem0000 OnBuild");
                game.Command("send ManagerBlueMapPanel OnBuildShip");
                game.WaitFor("haveObj", 10);
                game.Command("send ManagerBlueMapPanel ReturnBack");
                game.Command("send PlayerPanel OnShowFleet");
                game.WaitFor("ShipItem002", 10);
                game.Command("send ShipItem001 ClickShip");
                game.Command("send " + Ships.House + " OnReform");
                game.WaitFor("WarshipReformPanel", 10);
                game.Command("send " + Login.Window + "WarshipReformPanel CheckAwaken");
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
