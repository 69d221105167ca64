using Xunit;

namespace Game.Tests
{
    /// <summary>The stage battle: from the main city's stage map, fight the first stage, see the result and the stage passed. One class a test.</summary>
    static class Battle
    {
        public const string Map = Login.Window + "GuankaMapPanel/";

        /// <summary>Enters the main city with the picker and opens the stage map.</summary>
        public static void OpenStageMap(GameSession game, string id)
        {
            game.EnterMainCity(id);
            game.Command("send PlayerPanel OnGuanka");
            game.WaitFor("GuankaMapPanel", 20);
        }

        /// <summary>From the first stage's detail: enters the fight, goes through the story panel before it and returns the report once it shows the win's 50 exp (at most 120 seconds).</summary>
        public static string FightFirstStage(GameSession game)
        {
            game.Command("send MapCheckItem EnterIn");
            Assert.Contains("labWords", game.WaitFor("labWords", 60));
            for (int i = 0; i < 4; i++)
            {
                game.Command("send PlotPanel ClickOn");
                game.Command("wait 1");
            }
            return game.WaitFor("label_exp: label \"+50\"", 120);
        }
    }

    public class BattleTests
    {
        [Fact]
        public void TheFirstStageIsFoughtWonAndShownPassed()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                Battle.OpenStageMap(game, "7101");
                game.Command("click " + Battle.Map + "Map1/MapItem");
                string detail = game.WaitFor("label_CostEnery: label \"6\"", 10);
                Assert.Contains("label_Des: label \"A lone patrol boat guards the strait.\"", detail);
                Assert.Contains("label_Exp: label \"50\"", detail);
                Assert.Contains("labEnergy: label \"62/62\"", detail);

                string report = Battle.FightFirstStage(game);
                Assert.Contains("Game Over Win", game.AllOutput);
                Assert.Contains("BattleReportPanel", report);
                Assert.Contains("name: label \"Exp book\"", report);

                game.Command("send BattleReportPanel Exit");
                string map = game.WaitFor("labEnergy: label \"56/62\"", 60);
                Assert.Contains("Label_StarNum: label \"3/18\"", map);
                Assert.Contains("labGold: label \"21K\"", map);
                Assert.Contains("Star3: sprite \"TY_XX_2\"", map);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class NextStageTests
    {
        [Fact]
        public void TheReportsNextButtonFightsTheFollowingStage()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                Battle.OpenStageMap(game, "7103");
                game.Command("click " + Battle.Map + "Map1/MapItem");
                game.WaitFor("label_CostEnery: label \"6\"", 10);
                Assert.Contains("label_exp: label \"+50\"", Battle.FightFirstStage(game));

                // the second stage gives 60 on a win, 10 on a loss; the first stage again would give 50
                game.Command("send BattleReportPanel NextGuanka");
                string report = game.WaitFor("label_exp: label \"+60\"", 150, "label_exp: label \"+10\"");
                Assert.DoesNotContain("label_exp: label \"+50\"", report);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class LockedStageTests
    {
        [Fact]
        public void ALockedStageShowsItsTip()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                Battle.OpenStageMap(game, "7102");
                game.Command("click " + Battle.Map + "Map2/MapItem");
                string screen = game.WaitFor("This stage is locked.", 5);
                Assert.Contains("contentLabel: label \"This stage is locked.\"", screen);
                Assert.DoesNotContain("FightPanel", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
