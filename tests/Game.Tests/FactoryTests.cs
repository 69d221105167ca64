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
}
