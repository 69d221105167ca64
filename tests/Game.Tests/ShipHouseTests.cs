/*
 * Exercises the ship house beyond fleet handling, one test class per scenario. The scenarios are:
 * a part's level-up and its queue, speeding part levels with diamonds, switching ships with the
 * Enterprise's part detail open, selling, changing the flagship's captain, scrapping, and the art
 * book's lit ships and rebuilding a sold one. Each test opens a fresh game session for its own
 * player id and reaches its panel through the Ships, Buildings or Factory helpers. It then sends
 * panel messages and waits on screen text before asserting gold, labels and listed items.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>The ship house's jobs beyond the fleet (one class a test, so that they run side by side).</summary>
    public class ShipUnitLevelUpTests
    {
        [Fact]
        public void APartLevelsUpFromItsItemASecondShowsTheFullQueueAndCancelGivesBack()
        {
            using (var game = new GameSession())
            {
                Ships.Open(game, "1001");
                game.Command("click " + Ships.House + "/toggleUnit");
                game.Command("send " + Ships.House + " ShipRefitOnClick");
                // The refit page opens on the first ship's 356mm gun with 20K gold, the baseline
                // for the costs below.
                Assert.Contains("labGold: label \"20K\"", game.WaitFor("TitleLabel: label \"356mm gun\"", 10));
                game.Command("click " + Ships.Refit + "/unit0/UnitItem");
                game.Command("send " + Ships.Refit + "/unit0/UnitItem LevelUpOrSpeed");   // the queue's size, from the VIP level, lets it go
                // The level-up costs 2K (20K to 18K) and starts a timer that reads 00:09: once
                // running, under the full 00:10:00 seen after the cancel.
                string screen = game.WaitFor("labGold: label \"18K\"", 10);
                Assert.Contains("Label_Time: label \"00:09:", screen);

                game.Command("send " + Ships.Refit + " NextShip");
                game.Command("send " + Ships.Refit + "/unit0/UnitItem LevelUpOrSpeed");   // the other ship's gun: one part at a time
                // The refused press spends nothing: gold stays at 18K.
                Assert.Contains("labGold: label \"18K\"", game.WaitFor("contentLabel: label \"The upgrade queue is full.\"", 10));

                game.Command("send " + Ships.Refit + " PreShip");
                // Back on the first ship, Cancel stops the running level-up. Gold returns to 20K
                // and the timer shows its full 00:10:00 again.
                game.Command("send " + Ships.Refit + "/unit0/UnitItem Cancel");
                screen = game.WaitFor("labGold: label \"20K\"", 10);
                // Iron is checked at 20K after the cancel as well.
                Assert.Contains("labIron: label \"20K\"", screen);
                Assert.Contains("Label_Time: label \"00:10:00\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}

namespace Game.Tests
{
    public class ShipUnitSpeedUpTests
    {
        [Fact]
        public void APressWhileAPartLevelsOpensTheSpeedUpTipWhoseDiamondsFinishItThenTheNextLevelAndTheOtherShipsPartLevel()
        {
            using (var game = new GameSession())
            {
                Ships.Open(game, "1229");
                game.Command("click " + Ships.House + "/toggleUnit");
                game.Command("send " + Ships.House + " ShipRefitOnClick");
                game.WaitFor("TitleLabel: label \"356mm gun\"", 10);
                string[] left = { "18K", "14K", "12K", "8K" }, gun = { "406mm gun", "460mm gun" };   // Lv2 (2K gold) and Lv3 (4K) of the Fubuki's main gun, then of the Exeter's
                // Each pass starts a level-up, presses again while it runs to get the speed-up tip
                // priced at 10 diamonds, pays it, and waits for the next level. Passes 0 and 1
                // take the first ship's gun to Lv2 then Lv3, and passes 2 and 3 do the same for
                // the next ship. Gold steps 20K→18K→14K→12K→8K, costs of 2K, 4K, 2K and 4K.
                for (int i = 0; i < 4; i++)
                {
                    game.Command("send " + Ships.Refit + "/unit0/UnitItem LevelUpOrSpeed");
                    game.WaitFor("labGold: label \"" + left[i] + "\"", 10);
                    game.Command("send " + Ships.Refit + "/unit0/UnitItem LevelUpOrSpeed");   // while it levels
                    Assert.Contains("labDim: label \"10\"", game.WaitFor("TimeToDimTip", 5));
                    game.Command("send TimeToDimTip PayDim");
                    // gun[i % 2] and Lv(2 + i % 2) pair up as 406mm gun at Lv2 for even passes and
                    // 460mm gun at Lv3 for odd ones.
                    Assert.Contains("TitleLabel: label \"" + gun[i % 2] + "\"", game.WaitFor("DescribeLabel: label \"Lv" + (2 + i % 2) + "\"", 10));
                    // The page moves to the next ship only after pass 1, so passes 2 and 3 level
                    // that ship's gun from Lv1.
                    if (i == 1) game.Command("send " + Ships.Refit + " NextShip");
                }
                string screen = game.Command("screen");
                Assert.Contains("labGold: label \"8K\"", screen);
                // Four speed-ups at 10 diamonds each; the count read afterwards is 460.
                Assert.Contains("labDiamond: label \"460\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}

namespace Game.Tests
{
    public class ShipHouseCarrierTests
    {
        [Fact]
        public void WithTheEnterpriseTheFleetListsEveryShipAndItsPartsShowAcrossShips()
        {
            using (var game = new GameSession())
            {
                // The fleet screen that BuildEnterprise returns still lists the Exeter.
                Assert.Contains("NameLabel: label \"Exeter\"", Factory.BuildEnterprise(game, "1244"));
                // ShipItem001 is selected here, the ship whose first part is dive bombers.
                game.Command("send ShipItem001 ClickShip");
                game.Command("click " + Ships.House + "/toggleUnit");
                game.Command("send " + Ships.House + " ShipRefitOnClick");
                game.Command("click " + Ships.Refit + "/unit0/UnitItem");
                // The carrier's first part shows dive bombers at LV1, and its detail is left open
                // for the ship switches.
                Assert.Contains("Label_LV: label \"LV1\"", game.WaitFor("TitleLabel: label \"Dive bombers\"", 10));
                game.Command("send " + Ships.Refit + " NextShip");   // the open part's detail refreshed for a level-1 ship, then for the Enterprise (level 5) again
                game.Command("send " + Ships.Refit + " PreShip");
                game.Command("wait 1");
                // The test passes when switching away and back writes no exception to the game's
                // output. The wait before it lets the refresh run first.
                Assert.DoesNotContain("Exception", game.AllOutput);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}

namespace Game.Tests
{
    public class ShipSaleTests
    {
        [Fact]
        public void AShipOutOfTheFleetIsSoldForGoldOneInItShowsItsTip()
        {
            using (var game = new GameSession())
            {
                Ships.Open(game, "1002");
                game.Command("send ShipItem000 ClickShip");
                game.Command("send " + Ships.House + " SellShip");
                string screen = game.WaitFor("contentLabel: label \"Remove the ship from the fleet first.\"", 10);
                // ShipItem000 is in the fleet, so the sale is refused with a tip and gold stays at
                // 20K.
                Assert.Contains("labGold: label \"20K\"", screen);

                game.Command("send ShipItem001 ClickShip");
                game.Command("send " + Ships.House + " SellShip");
                screen = game.WaitFor("labGold: label \"21K\"", 10);   // Exeter's sellReceiveGold
                // After the sale, the Exeter leaves the list while the first ship stays.
                Assert.DoesNotContain("NameLabel: label \"Exeter\"", screen);
                Assert.Contains("ShipItem000", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}

namespace Game.Tests
{
    public class ShipCaptainTests
    {
        [Fact]
        public void TheFlagshipsCaptainGoesOffAndOneOfItsNationOn()
        {
            using (var game = new GameSession())
            {
                Ships.Open(game, "1003");
                game.Command("click " + Ships.House + "/toggleCaptain");
                // With a captain aboard, ClickOnCaptain opens that captain's detail rather than a
                // list.
                game.Command("send " + Ships.House + " ClickOnCaptain");   // the captain's detail
                game.WaitFor("capNameLabel: label \"哈尔西\"", 10);
                game.Command("send " + Ships.House + "/currentCaptainDetail XieRenBtnMethod");
                // XieRenBtnMethod unloads the captain. The wait lets the change land before the
                // next ClickOnCaptain, which then opens the list.
                game.Command("wait 1");
                game.Command("send " + Ships.House + " ClickOnCaptain");   // no captain now: the list of the ship's nation
                string screen = game.WaitFor("labName: label \"山本\"", 10);
                Assert.Contains("ShiphouseCaptainItem0000", screen);
                Assert.DoesNotContain("buttonXieRen", GameSession.Part(screen, "ShiphouseCaptainItem0000", "labPage"));   // on no ship: nothing to unload
                game.Command("click " + Ships.House + "/captainListItem/toggleCaptainA");   // quality A (山本) not shown
                game.Command("send " + Ships.House + "/captainListItem CheckFilterCaptainList");
                // With quality A filtered out nothing is left, so the pager reads 0 / 0. Ticking A
                // again restores 1 / 1.
                Assert.Contains("labPage: label \"0 / 0\"", game.WaitFor("labPage: label \"0 / 0\"", 10));
                game.Command("click " + Ships.House + "/captainListItem/toggleCaptainA");
                game.Command("send " + Ships.House + "/captainListItem CheckFilterCaptainList");
                Assert.Contains("labPage: label \"1 / 1\"", game.WaitFor("labPage: label \"1 / 1\"", 10));

                game.Command("send ShiphouseCaptainItem0000 ShangRen");
                // ShangRen puts 山本 on the flagship. The captain detail then shows level 1, the
                // nation flag texture and the name.
                screen = game.WaitFor("Label_CaptainLv: label \"1\"", 10);
                Assert.Contains("captainCountryId: texture \"GQ_riben\"", screen);
                Assert.Contains("capNameLabel: label \"山本\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}

namespace Game.Tests
{
    public class ShipDestroyTests
    {
        [Fact]
        public void AShipsDestructionShowsWhatItGivesAndGivesItTheLastShipStays()
        {
            using (var game = new GameSession())
            {
                Ships.Open(game, "1004");
                game.Command("send ShipItem001 ClickShip");
                game.Command("send " + Ships.House + " ShowDestroy");
                string screen = game.WaitFor("label_dGold: label \"x2.5K\"", 10);   // half of Exeter's 5000 gold
                Assert.Contains("labGold: label \"20K\"", screen);
                game.Command("send " + Ships.House + " SureToDestroy");
                // Confirming pays the 2.5K shown, so 20K + 2.5K = 22.5K, and the Exeter leaves the
                // list.
                screen = game.WaitFor("labGold: label \"22.5K\"", 10);
                Assert.DoesNotContain("NameLabel: label \"Exeter\"", screen);

                game.Command("send ShipItem000 ClickShip");
                game.Command("send " + Ships.House + " ShowDestroy");
                game.Command("send " + Ships.House + " SureToDestroy");
                // The remaining ship cannot be scrapped; the refusal tip shows and the Fubuki
                // stays listed.
                screen = game.WaitFor("contentLabel: label \"This ship cannot be scrapped.\"", 10);
                Assert.Contains("NameLabel: label \"Fubuki\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}

namespace Game.Tests
{
    public class ArtBookTests
    {
        [Fact]
        public void TheArtBookLightsTheShipsHad()
        {
            using (var game = new GameSession())
            {
                Buildings.EnterMainCity(game, "1005");
                game.Command("send PlayerPanel OnArtBook");
                game.WaitFor("labFinish: label \"2/5\"", 10);           // Fubuki and Exeter of the five
                // The toggle1 box with OnCheckToggle filters the book to the level 1 ships, whose
                // items run up to ShipBookItem0003.
                game.Command("click " + Login.Window + "ShipBookPanel/toggle1");
                game.Command("send ShipBookPanel OnCheckToggle");
                string screen = game.WaitFor("ShipBookItem0003", 10);     // the level 1 ships
                Assert.Contains("newShipSign", GameSession.Part(screen, "ShipBookItem0001", "ShipBookItem0002"));
                // Each item's text is cut from its own marker to the next item's, so a sign in a
                // neighbouring item does not count.
                string iowa = GameSession.Part(screen, "ShipBookItem0002", "ShipBookItem0003");
                Assert.Contains("labName: label \"Iowa\"", iowa);
                // The Iowa is listed but is not among the ships had, so it carries no new-ship
                // sign.
                Assert.DoesNotContain("newShipSign", iowa);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}

namespace Game.Tests
{
    public class ArtBookBuildTests
    {
        [Fact]
        public void ASoldShipIsBuiltAgainFromTheArtBook()
        {
            using (var game = new GameSession())
            {
                Ships.Open(game, "1006");
                game.Command("send ShipItem001 ClickShip");
                game.Command("send " + Ships.House + " SellShip");
                game.WaitFor("labGold: label \"21K\"", 10);
                game.Command("send " + Ships.House + " ReturnBack");
                // ReturnBack closes the ship house, and the wait lets the main city come back
                // before the art book is opened.
                game.Command("wait 1");
                game.Command("send PlayerPanel OnArtBook");
                game.WaitFor("labFinish: label \"2/5\"", 10);        // Exeter, sold, stays lit
                game.Command("click " + Login.Window + "ShipBookPanel/toggle1");
                game.Command("send ShipBookPanel OnCheckToggle");
                // ShipBookItem0001 under the level 1 filter is the Exeter. Since none is had after
                // the sale, its detail offers a build button.
                game.Command("send ShipBookItem0001 OnShowDetail");
                string screen = game.WaitFor("labShipName: label \"Exeter\"", 10);
                Assert.Contains("Btn_Build", screen);
                Assert.DoesNotContain("labelHave", screen);

                game.Command("send shipBookDetailItem BuildShip");
                // Building costs the Exeter's 5000 gold: 21K after the sale, less 5K, leaves 16K.
                screen = game.WaitFor("labGold: label \"16K\"", 10);     // its 5000 gold
                Assert.Contains("contentLabel: label \"Exeter\"", screen);
                // After building, the detail shows the ship as had and the build button is gone.
                Assert.Contains("labelHave", screen);
                Assert.DoesNotContain("Btn_Build", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
