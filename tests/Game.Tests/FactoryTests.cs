using Xunit;

namespace Game.Tests
{
    /// <summary>The battleship factory, opened from the PlayerPanel (it opens at level 15, so the server starts new players there). One class a test.</summary>
    static class Factory
    {
        /// <summary>Enters the main city and opens the factory; returns its screen once the first stage shows.</summary>
        public static string Open(GameSession game, string id)
        {
            game.StartServer("--level 15");
            game.EnterMainCity(id);
            game.Command("send PlayerPanel OnShowFactory");
            return game.WaitFor("labLevel: label \"Factory Lv.1\"", 15);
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
                Assert.Matches("labFightTime: label \"3\"\\s+labDrop: label \"Iowa blueprint Blueprint page \"", screen);
                Assert.Matches("FactoryShipItem0000\\s+labName: label \"Fubuki\"[\\s\\S]*FactoryShipItem0001\\s+labName: label \"Exeter\"", screen);

                game.Command("send BattleShipFactoryPanel OnNextLevel");
                screen = game.Command("screen");
                Assert.Contains("labLevel: label \"Factory Lv.2\"", screen);
                Assert.Matches("FactoryShipItem0001\\s+labName: label \"Iowa\"", screen);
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
                Assert.Contains("labCurDiamond: label \"480\"", screen);
                Assert.Contains("labDrawTenCost: label \"200\"", screen);

                game.Command("send DrawBlueMapPanel OnCloseResult");
                game.Command("send DrawBlueMapPanel OnDrawTen");
                screen = game.WaitFor("DrawTen9", 10);
                Assert.Contains("labCurDiamond: label \"280\"", screen);
                Assert.Matches("DrawTen2\\s+icon\\s+icon: texture \"item2211\"\\s+labName: label \"Blueprint pagex1\"", screen);
                Assert.Matches("DrawTen3\\s+icon\\s+icon: texture \"item2201\"\\s+labName: label \"Iowa\\\\nIowa blueprintx1\"", screen);
                Assert.Matches("DrawTen8\\s+icon\\s+icon: texture \"item2201\"", screen);

                // ten draws of the third level cost 1000 diamonds: the server's tip
                game.Command("send DrawBlueMapPanel OnCloseDrawTen");
                game.Command("send DrawBlueMapItem3 OnClick");
                game.Command("send DrawBlueMapPanel OnDrawTen");
                screen = game.WaitFor("Not enough diamonds.", 10);
                Assert.Contains("labCurDiamond: label \"280\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
