using Xunit;

namespace Game.Tests
{
    /// <summary>The story plot: a stage's plot rows (Data/plot) show their lines in order on the PlotPanel, the first as its battle opens, the second at 40 seconds left, which ends the battle. One class a test.</summary>
    public class PlotTests
    {
        /// <summary>Clicks the PlotPanel on until the screen shows text (the panel ignores clicks while it slides in).</summary>
        static string ClickOnTo(GameSession game, string text)
        {
            string screen = string.Empty;
            for (int i = 0; i < 5 && !screen.Contains(text); i++)
            {
                game.Command("send PlotPanel ClickOn");
                screen = game.WaitFor(text, 1);
            }
            return screen;
        }

        [Fact]
        public void TheSecondStagesOpeningAndClosingLinesShowInOrder()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                Battle.OpenStageMap(game, "2103");
                game.Command("click " + Battle.Map + "Map1/MapItem");   // the first stage opens the second
                game.Command("send MapCheckItem EnterIn");
                game.WaitFor("labWords", 60);
                for (int i = 0; i < 4; i++)
                {
                    game.Command("send PlotPanel ClickOn");
                    game.Command("wait 1");
                }
                game.WaitFor("label_exp: label \"+50\"", 120);
                game.Command("send BattleReportPanel Exit");
                game.WaitFor("labEnergy: label \"56/62\"", 60);

                game.Command("click " + Battle.Map + "Map2/MapItem");
                game.Command("send MapCheckItem EnterIn");
                Assert.Contains("labWords: label \"Reinforcements, sink that patrol's avenger!\"", game.WaitFor("Reinforcements, sink", 60));
                Assert.Contains("labWords: label \"Two of them this time. Hold the line.\"", ClickOnTo(game, "Two of them this time."));
                game.Command("send PlotPanel ClickOn");   // the battle goes on

                Assert.Contains("labWords: label \"Our reinforcements are burning, withdraw!\"", game.WaitFor("Our reinforcements are burning", 120));   // at 40 seconds left
                Assert.Contains("labWords: label \"Let them go. The strait is ours.\"", ClickOnTo(game, "Let them go."));
                game.Command("send PlotPanel ClickOn");
                Assert.Contains("BattleReportPanel", game.WaitFor("BattleReportPanel", 30));   // the closing lines end the battle
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
