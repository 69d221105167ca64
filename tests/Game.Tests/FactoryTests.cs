/*
 * Drives the battleship factory through a running game session. The Factory helpers build on one
 * another: Open starts the server and opens the factory, DrawAndOpenList adds draws and opens the
 * blueprint list on a star tab, and BuildEnterprise turns those draws into a carrier in the fleet.
 * The tests cover stages and drops, drawing costs and results, converting pages into blueprints,
 * building a ship with gold or diamonds, the carrier page exchange, and a fight followed by a
 * sweep. Every test starts its session through Open, so none calls StartServer itself.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>The battleship factory, opened from the PlayerPanel (it opens at level 15, so the server starts new players there). One class a test.</summary>
    static class Factory
    {
        /// <summary>Enters the main city and opens the factory; returns its screen once the first stage shows.</summary>
        public static string Open(GameSession game, string id)
        {
            // Open starts the server itself at level 15, so callers must not start it again.
            game.StartServer("--level 15");
            game.EnterMainCity(id);
            game.Command("send PlayerPanel OnShowFactory");
            return game.WaitFor("labLevel: label \"Factory Lv.1\"", 40);
        }

        /// <summary>Draws at the first level once and ten times (9 pages and two Iowa blueprints), then opens the blueprint list on the tab of a star; returns its screen.</summary>
        public static string DrawAndOpenList(GameSession game, string id, int star)
        {
            Open(game, id);
            game.Command("send BattleShipFactoryPanel OnDrawMap");
            // DrawBlueMapItem1 must appear before the first draw level can be chosen.
            game.WaitFor("DrawBlueMapItem1", 10);
            game.Command("send DrawBlueMapItem1 OnClick");
            game.Command("send DrawBlueMapPanel OnDrawOnce");
            // Each result panel is closed before the next draw. The single draw gives 1 page and
            // the ten draws give 8 pages and 2 blueprints, so 9 pages are left.
            game.WaitFor("labDrawResult: label \"You got", 10);
            game.Command("send DrawBlueMapPanel OnCloseResult");
            game.Command("send DrawBlueMapPanel OnDrawTen");
            game.WaitFor("DrawTen9", 10);
            game.Command("send DrawBlueMapPanel OnCloseDrawTen");
            game.Command("send DrawBlueMapPanel OnShowMapConver");
            game.WaitFor("ManagerBlueMapPanel", 10);
            // The star tab is clicked by its full path, since its name ends in the star number.
            game.Command("click GameManager/uiRoot/PanelManager/baseWindow/ManagerBlueMapPanel/toggle" + star);
            game.Command("send ManagerBlueMapPanel OnCheckList");
            return game.WaitFor("FactoryBlueMapItem0000", 10);
        }

        /// <summary>Builds the Enterprise (a five-star carrier) from the carrier pages of those draws and opens the fleet; returns its screen once the third ship shows.</summary>
        public static string BuildEnterprise(GameSession game, string id)
        {
            DrawAndOpenList(game, id, 6);
            game.Command("send ManagerBlueMapPanel ShowAircraftCarrier");
            // A value of 1 on the slider asks for one exchange into carrier pages.
            game.Command("type GameManager/uiRoot/PanelManager/baseWindow/ManagerBlueMapPanel/AircraftCarrier/silderNum 1");
            game.Command("send AircraftCarrier OnSliderChange");
            game.Command("send AircraftCarrier OnExchange");
            game.WaitFor("buttonConvert", 10);
            game.Command("send FactoryBlueMapItem0000 OnConvert");
            // Each stage waits for the next button: convert, then build, then the "have" mark once
            // the ship exists.
            game.Command("send ManagerBlueMapPanel OnExchange");
            game.WaitFor("buttonBuild", 10);
            game.Command("send FactoryBlueMapItem0000 OnBuild");
            game.Command("send ManagerBlueMapPanel OnBuildShip");
            game.WaitFor("haveObj", 10);
            game.Command("send ManagerBlueMapPanel ReturnBack");
            game.Command("send PlayerPanel OnShowFleet");
            // ShipItem002 is the third ship in the fleet.
            return game.WaitFor("ShipItem002", 10);
        }
    }

    public class FactoryTests
    {
        [Fact]
        public void TheFactoryShowsItsStagesShipsAndDrops()
        {
            using (var game = new GameSession())
            {
                string screen = Factory.Open(game, "901");
                // \s+ accepts any line break and indentation between nodes. Stage 1 shows 3 fights
                // left and its drops.
                Assert.Matches("labFightTime: label \"3\"\\s+labDrop: label \"Iowa blueprint Blueprint page \"", screen);
                Assert.Matches("FactoryShipItem0000\\s+labName: label \"Patrol boat\"", screen);

                game.Command("send BattleShipFactoryPanel OnNextLevel");
                // The next level is read from an immediate screen, without waiting.
                screen = game.Command("screen");
                Assert.Contains("labLevel: label \"Factory Lv.2\"", screen);
                // Level 2 lists two ships, in this order.
                Assert.Matches("FactoryShipItem0000\\s+labName: label \"Mogami\"[\\s\\S]*FactoryShipItem0001\\s+labName: label \"Nagato\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class FactoryDrawTests
    {
        [Fact]
        public void DrawingOnceAndTenTimesTakesDiamondsAndGivesPagesAndEveryFifthABlueprint()
        {
            using (var game = new GameSession())
            {
                Factory.Open(game, "902");
                game.Command("send BattleShipFactoryPanel OnDrawMap");
                game.WaitFor("DrawBlueMapItem3", 10);
                game.Command("send DrawBlueMapItem1 OnClick");
                game.Command("send DrawBlueMapPanel OnDrawOnce");
                string screen = game.WaitFor("labDrawResult: label \"You got Blueprint page!\"", 10);
                // After one draw the player has 480 diamonds; ten draws cost 200, which brings it
                // to 280.
                Assert.Contains("labCurDiamond: label \"480\"", screen);
                Assert.Contains("labDrawTenCost: label \"200\"", screen);

                game.Command("send DrawBlueMapPanel OnCloseResult");
                game.Command("send DrawBlueMapPanel OnDrawTen");
                screen = game.WaitFor("DrawTen9", 10);
                Assert.Contains("labCurDiamond: label \"280\"", screen);
                Assert.Matches("DrawTen2\\s+icon\\s+icon: texture \"item2211\"\\s+labName: label \"Blueprint pagex1\"", screen);
                // Results 3 and 8 are blueprints, five apart, and the other draws are pages.
                Assert.Matches("DrawTen3\\s+icon\\s+icon: texture \"item2201\"\\s+labName: label \"Iowa\\\\nIowa blueprintx1\"", screen);
                Assert.Matches("DrawTen8\\s+icon\\s+icon: texture \"item2201\"", screen);

                // ten draws of the third level cost 1000 diamonds: the server's tip
                game.Command("send DrawBlueMapPanel OnCloseDrawTen");
                game.Command("send DrawBlueMapItem3 OnClick");
                game.Command("send DrawBlueMapPanel OnDrawTen");
                screen = game.WaitFor("Not enough diamonds.", 10);
                // A refused draw takes no diamonds, so the count stays at 280.
                Assert.Contains("labCurDiamond: label \"280\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class FactoryBlueprintListTests
    {
        [Fact]
        public void PagesConvertIntoABlueprintOfTheListWhoseShipLacksGoldCoveredByDiamonds()
        {
            using (var game = new GameSession())
            {
                string screen = Factory.DrawAndOpenList(game, "903", 2);
                // 9 pages are held: 1 from the single draw plus 8 from the ten draws. No blueprint
                // of this star is finished yet.
                Assert.Matches("labPageNum: label \"9\"\\s+labTotalFinish: label \"0/3\"", screen);
                // The Bismarck costs 8 pages, so converting is offered.
                Assert.Matches("labShipName: label \"Bismarck\"\\s+labCostPage: label \"8\"\\s+spritePage: sprite \"P_lantutuzhi_xc3\"\\s+buttonConvert", screen);

                game.Command("send FactoryBlueMapItem0000 OnConvert");
                Assert.Contains("exchangeLabel: label \"Exchange for Bismarck\"", game.Command("screen"));
                game.Command("send ManagerBlueMapPanel OnExchange");
                screen = game.WaitFor("labTotalFinish: label \"1/3\"", 10);
                // Converting uses 8 of the 9 pages, which leaves 1 and finishes 1 of 3.
                Assert.Contains("labPageNum: label \"1\"", screen);
                Assert.Matches("labShipName: label \"Bismarck\"[^\\n]*\\s+labCostPage[^\\n]*\\s+spritePage[^\\n]*\\s+buttonBuild", screen);

                // the Bismarck costs 30K gold and 50 diamonds, the player has 20K gold: the lack costs 100 diamonds
                game.Command("send FactoryBlueMapItem0000 OnBuild");
                game.Command("send ManagerBlueMapPanel OnBuildShip");
                screen = game.WaitFor("CurrencyToDimTip", 5);
                Assert.Contains("labCount: label \"10K\"", screen);
                Assert.Contains("dimLabel: label \"100\"", screen);
                // Paying diamonds for the missing gold builds the ship, so haveObj replaces the
                // build button.
                game.Command("send CurrencyToDimTip PayDim");
                Assert.DoesNotContain("buttonBuild", game.WaitFor("haveObj", 10));
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class FactoryBuildTests
    {
        [Fact]
        public void ADrawnBlueprintIsDevelopedAndItsShipBuiltIntoTheShipList()
        {
            using (var game = new GameSession())
            {
                string screen = Factory.DrawAndOpenList(game, "904", 1);
                // A blueprint was drawn for the Iowa, so it is offered for development instead of
                // conversion.
                Assert.Matches("labShipName: label \"Iowa\"[^\\n]*\\s+labCostPage[^\\n]*\\s+spritePage[^\\n]*\\s+buttonDev", screen);

                game.Command("send FactoryBlueMapItem0000 OnDev");
                game.WaitFor("buttonBuild", 10);
                game.Command("send FactoryBlueMapItem0000 OnBuild");
                // The build shows its gold cost of 10K before it is confirmed.
                Assert.Matches("labName: label \"Gold\"\\s+labCount: label \"10K\"", game.Command("screen"));
                game.Command("send ManagerBlueMapPanel OnBuildShip");
                screen = game.WaitFor("haveObj", 10);
                Assert.DoesNotContain("buttonBuild", screen);

                game.Command("send ManagerBlueMapPanel ReturnBack");
                // The gold label reads 10K after the 10K cost is paid.
                game.WaitFor("labGold: label \"10K\"", 10);
                game.Command("send PlayerPanel OnShowFleet");
                screen = game.WaitFor("ShipItem002", 10);
                // \d accepts any fleet slot for the new ship.
                Assert.Matches("ShipItem00\\d\\s+NameLabel: label \"Iowa\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class FactoryCarrierTests
    {
        [Fact]
        public void PagesAreExchangedForCarrierPagesThatConvertIntoTheCarrierBlueprint()
        {
            using (var game = new GameSession())
            {
                string screen = Factory.DrawAndOpenList(game, "905", 6);
                // The Enterprise needs 2 carrier pages and none are held, so converting is
                // disabled.
                Assert.Matches("labShipName: label \"Enterprise\"\\s+labCostPage: label \"2\"\\s+spritePage: sprite \"P_lantutuzhi_xc7\"\\s+disConvertObj", screen);

                game.Command("send ManagerBlueMapPanel ShowAircraftCarrier");
                game.Command("type GameManager/uiRoot/PanelManager/baseWindow/ManagerBlueMapPanel/AircraftCarrier/silderNum 1");
                game.Command("send AircraftCarrier OnSliderChange");
                // One exchange gives 2 carrier pages, shown as 2/2, in return for 8 normal pages.
                Assert.Matches("labCount: label \"2/2\"\\s+labNeed: label \"8\"", game.Command("screen"));
                game.Command("send AircraftCarrier OnExchange");
                screen = game.WaitFor("buttonConvert", 10);
                Assert.Contains("labPageNum: label \"2\"", screen);
                // After the exchange, 2 carrier pages are held and the slider resets to 0.
                Assert.Contains("silderNum: slider 0.00", screen);

                game.Command("send FactoryBlueMapItem0000 OnConvert");
                game.Command("send ManagerBlueMapPanel OnExchange");
                screen = game.WaitFor("labFinish: label \"1/1\"", 10);
                // Converting uses both carrier pages, leaving 0 and finishing the only carrier
                // blueprint.
                Assert.Contains("labPageNum: label \"0\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class FactoryFightTests
    {
        [Fact]
        public void AWonStageGivesItsDropsAndItsFightsLeftAreSwept()
        {
            using (var game = new GameSession())
            {
                Factory.Open(game, "906");
                game.Command("send BattleShipFactoryPanel OnSaoDang");
                // A stage cannot be swept before it has been won once, so the tip must show.
                game.WaitFor("Win this stage first.", 5);

                game.Command("send BattleShipFactoryPanel OnFight");
                string screen = game.WaitFor("FactoryPropItem\n", 150);   // the result panel's drop (the factory panel's drops are numbered items)
                Assert.Contains("Game Over Win", game.AllOutput);
                // The result panel's drop is one Iowa blueprint.
                Assert.Matches("FactoryPropItem\\s+itemIcon\\s+icon: texture \"item2201\"\\s+labName: label \"Iowa blueprint\"\\s+labCount: label \"x1\"", screen);
                Assert.Contains("winObj", screen);

                game.Command("send FactoryFightBalancePanel Exit");
                // Exit returns to the factory, and the win has used 1 of the stage's 3 fights.
                screen = game.WaitFor("labFightTime: label \"2\"", 60);
                Assert.Contains("labLevel: label \"Factory Lv.1\"", screen);
                game.Command("send BattleShipFactoryPanel OnSaoDang");
                screen = game.WaitFor("FactorySweepItem0001", 10);
                Assert.Contains("labFightTime: label \"0\"", screen);
                // The sweep uses the remaining 2 fights, leaving 0, and lists one item for each
                // battle; the second is "Battle 2" with its blueprint drop.
                Assert.Matches("FactorySweepItem0001\\s+label_times: label \"Battle 2\"\\s+grid\\s+FactoryPropItem0000\\s+itemIcon\\s+icon: texture \"item2201\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
