using Xunit;

namespace Game.Tests
{
    /// <summary>The ship house opened from the main city: the fleet, and a part's level-up (one class a test, so that they run side by side).</summary>
    static class Ships
    {
        public const string House = Login.Window + "ShipHousePanel";
        public const string Team = House + "/fleetObj/shipTeam";
        public const string Refit = House + "/unitRefit";

        public static string Open(GameSession game, string id)
        {
            Buildings.EnterMainCity(game, id);
            game.Command("send " + Login.Window + "PlayerPanel OnShowFleet");
            string screen = game.WaitFor("NameLabel: label \"Exeter\"", 10);   // the ship list, the second ship last
            Assert.Contains("pos0", screen);
            return screen;
        }

        /// <summary>From the main city, puts the Exeter into the fleet beside the Fubuki and goes back: the Fubuki alone sinks a rival of its own weight
        /// (the military rank's Akizuki; the awaken challenge's, the cross-server war's and the union war's Fubuki) only near a fight's 90 seconds, and a few misses lose it on time.</summary>
        public static void AddExeter(GameSession game)
        {
            game.Command("send PlayerPanel OnShowFleet");
            game.WaitFor("NameLabel: label \"Exeter\"", 10);
            game.Command("send ShipItem001 ClickShip");
            game.Command("send " + Team + " OnShipOnTeam");
            game.WaitFor("label_cost: label \"50\"", 10);
            game.Command("send ShipHousePanel ReturnBack");
        }
    }

    public class ShipTests
    {
        [Fact]
        public void ASecondShipJoinsTheFleetAndLeavesIt()
        {
            using (var game = new GameSession())
            {
                string screen = Ships.Open(game, "6301");
                Assert.Contains("NameLabel: label \"Exeter\"", screen);
                Assert.Contains("label_cost: label \"20\"", screen);
                Assert.Matches("pos0\\s+icon\\s+icon: texture \"ship_DD_JP_01\"\\s+label_name: label \"Fubuki\"", screen);

                game.Command("send ShipItem001 ClickShip");
                game.Command("send " + Ships.Team + " OnShipOnTeam");
                screen = game.WaitFor("label_cost: label \"50\"", 10);
                Assert.Matches("pos1\\s+icon\\s+icon: texture \"ship_CA_UK_01\"\\s+label_name: label \"Exeter\"", screen);

                game.Command("send " + Ships.Team + " OnShipUnLoad");
                screen = game.WaitFor("label_cost: label \"20\"", 10);
                Assert.Matches("pos1\\s+label_name: label \"\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class ShipRefitTests
    {
        [Fact]
        public void TheMainGunLevelsUpAndALackOfPartsIsPaidInDiamonds()
        {
            using (var game = new GameSession())
            {
                Ships.Open(game, "6302");
                game.Command("click " + Ships.House + "/toggleUnit");
                game.Command("send " + Ships.House + " ShipRefitOnClick");
                game.WaitFor("TitleLabel: label \"356mm gun\"", 10);      // the parts of the selected ship
                game.Command("click " + Ships.Refit + "/unit0/UnitItem");
                string screen = game.WaitFor("Label_LV: label \"LV1\"", 10);
                Assert.Contains("labCount: label \"2K\"", screen);

                game.Command("send " + Ships.Refit + "/unitDetailedItemItem LevelUp");
                screen = game.WaitFor("labGold: label \"18K\"", 10);
                Assert.Contains("labIron: label \"19.8K\"", screen);
                game.Command("send " + Ships.Refit + "/unitDetailedItemItem Finish");
                Assert.Contains("labDim: label \"10\"", game.WaitFor("TimeToDimTip", 5));
                game.Command("send TimeToDimTip PayDim");
                screen = game.WaitFor("Label_LV: label \"LV2\"", 10);
                Assert.Contains("TitleLabel: label \"406mm gun\"", screen);
                Assert.Contains("labDiamond: label \"490\"", screen);

                // the secondary gun asks 800 parts, 500 owned: the lack costs 3 diamonds
                game.Command("click " + Ships.Refit + "/unit2/UnitItem");
                game.Command("send " + Ships.Refit + "/unitDetailedItemItem LevelUp");
                screen = game.WaitFor("CurrencyToDimTip", 5);
                Assert.Contains("labCount: label \"300\"", screen);
                Assert.Contains("dimLabel: label \"3\"", screen);
                game.Command("send CurrencyToDimTip PayDim");
                screen = game.WaitFor("labDiamond: label \"487\"", 10);
                Assert.Contains("labGold: label \"17K\"", screen);
                Assert.DoesNotContain("CurrencyToDimTip", screen);
                game.Command("send " + Ships.Refit + "/unitDetailedItemItem Finish");
                game.Command("send TimeToDimTip PayDim");
                screen = game.WaitFor("TitleLabel: label \"Secondary gun Mk2\"", 10);
                Assert.Contains("Label_Time: label \"00:10:00\"", screen);   // the time of the Mk2's own recipe row
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
