using Xunit;

namespace Game.Tests
{
    /// <summary>The campaign around a stage's battle: sweeping, buying more tries, the star boxes, a lost stage, pause and exit. One class a test.</summary>
    static class Campaign
    {
        /// <summary>Fights the first stage from the stage map to its report's exp (the story panel goes on with ClickOn; the report takes Exit once shown in full) and returns the report's screen.</summary>
        public static string FightFirstStage(GameSession game)
        {
            game.Command("click " + Battle.Map + "Map1/MapItem");
            game.Command("send MapCheckItem EnterIn");
            game.WaitFor("labWords", 60);
            for (int i = 0; i < 4; i++)
            {
                game.Command("send PlotPanel ClickOn");
                game.Command("wait 1");
            }
            return game.WaitFor("label_exp: label \"+50\"", 120);
        }

        /// <summary>Wins the second stage from the stage map, going on through its story lines (Data/plot: as it opens and at 40 seconds left), and leaves its report once its exp shows: the map has six stars.</summary>
        public static void WinSecondStage(GameSession game)
        {
            game.Command("click " + Battle.Map + "Map2/MapItem");
            game.Command("send MapCheckItem EnterIn");
            string screen = string.Empty;
            for (int i = 0; i < 150 && !screen.Contains("label_exp: label \"+60\""); i++)
            {
                if (screen.Contains("labWords")) game.Command("send PlotPanel ClickOn");
                game.Command("wait 1");
                screen = game.Command("screen");
            }
            game.Command("send BattleReportPanel Exit");
            game.WaitFor("Label_StarNum: label \"6/18\"", 60);
        }

        /// <summary>Wins the first stage with three stars and selects it again on the map.</summary>
        public static void WinFirstStage(GameSession game, string id)
        {
            Battle.OpenStageMap(game, id);
            FightFirstStage(game);
            game.Command("send BattleReportPanel Exit");
            game.WaitFor("Label_StarNum: label \"3/18\"", 60);
            game.Command("click " + Battle.Map + "Map1/MapItem");
        }
    }

    public class SweepTests
    {
        [Fact]
        public void AClearedStageIsSweptOnceAndTenTimesThenItsTriesAreBoughtForDiamonds()
        {
            using (var game = new GameSession())
            {
                game.StartServer("--level 20");
                Campaign.WinFirstStage(game, "1201");
                game.Command("send MapCheckItem CleanOut");
                game.Command("send MapCheckItem CleanOutForMany");
                string screen = game.WaitFor("labFightNum: label \"Battle 10\"", 20);
                Assert.Contains("labEnergy: label \"31/100\"", screen);   // 100, the fight 3 (halved by the energy discount from level 10), eleven sweeps 66
                Assert.Contains("labGold: label \"32K\"", screen);        // 20K, 1K a win
                Assert.Matches("labExp: label \"50\"\\s+currencyGrid\\s+CurrencyOrItem0000\\s+currencySprite: sprite \"z_jinbi0\"\\s+labName: label \"Gold\"\\s+labCount: label \"1K\"\\s+good0\\s+icon: texture \"item2002\"", screen);
                Assert.Contains("labChallengeNum: label \"0\"", screen);
                Assert.Matches("reSetObj\\s+reSetDimLabel: label \"20\"\\s+reSetCountLabel: label \"3\"", screen);

                game.Command("send MapCheckItem ReSetGuankaCount");
                screen = game.WaitFor("labChallengeNum: label \"12\"", 10);
                Assert.Contains("labDiamond: label \"480\"", screen);

                game.Command("click " + Battle.Map + "Map2/MapItem");
                game.Command("send MapCheckItem CleanOut");
                Assert.Contains("contentLabel: label \"Sweeping needs three stars.\"", game.Command("screen"));
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class StarBoxTests
    {
        [Fact]
        public void TheFirstBoxOpensAtSixStarsAndTheSecondShowsItsTip()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                Campaign.WinFirstStage(game, "1202");
                Campaign.WinSecondStage(game);

                game.Command("send GuankaMapPanel OpenBox");
                game.Command("send Box1 OpenBox");
                string screen = game.WaitFor("Gold x1000", 10);
                Assert.Contains("labGold: label \"23.2K\"", screen);   // 20K, the two stages 2.2K, the box 1K
                Assert.Matches("Box1\\s+grid\\s+GoodsOrCurrencyItem\\s+icon\\s+icon: texture \"z_jinbi0\"\\s+border: sprite \"[^\"]*\"\\s+labName: label \"Gold\"\\s+labCount: label \"x1000\"\\s+State\\s+Box2", screen);

                game.Command("send Box2 OpenBox");
                Assert.Contains("contentLabel: label \"Not enough stars.\"", game.WaitFor("Not enough stars.", 5));
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class LostStageTests
    {
        [Fact]
        public void TheFlagshipStageIsLostAndGivesNoStars()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                Campaign.WinFirstStage(game, "1203");
                Campaign.WinSecondStage(game);

                game.Command("click " + Battle.Map + "Map3/MapItem");
                Assert.Contains("label_CostEnery", game.WaitFor("The enemy flagship bars the way.", 10));
                game.Command("send MapCheckItem EnterIn");
                game.WaitFor("Windows_Lose", 120);
                game.Command("wait 4");
                string report = game.Command("screen");
                Assert.Contains("Game Over Lose", game.AllOutput);
                Assert.Contains("Windows_Lose", report);
                Assert.DoesNotContain("Windows_Win", report);
                Assert.DoesNotContain("ReconnectionTip", report);

                game.Command("send BattleReportPanel Exit");
                string map = game.WaitFor("Label_StarNum: label \"6/18\"", 60);
                Assert.Contains("labGold: label \"22.2K\"", map);   // 20K and the two won stages' 2.2K
                Assert.Matches("labAllClearReward: label \"\"\\s+Star1: sprite \"TY_XX_1\"\\s+Star2: sprite \"TY_XX_1\"\\s+Star3: sprite \"TY_XX_1\"\\s+Map4", map);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class HighLevelStageTests
    {
        [Fact]
        public void ALevel30PlayerHasItsEnergyMaximumAReportThatThrowsNothingAndWinsTheSecondStageInALaterRun()
        {
            using (var game = new GameSession())
            {
                game.StartServer("--level 30");
                Battle.OpenStageMap(game, "1205");
                Assert.Contains("labEnergy: label \"120/120\"", game.Command("screen"));   // Data/playerLevel's row of level 30
                game.Command("click " + Battle.Map + "Map1/MapItem");
                Assert.Contains("label_CostEnery: label \"3\"", game.WaitFor("label_CostEnery: label \"3\"", 10));   // the energy discount (from level 10) halves the fight's 6
                Campaign.FightFirstStage(game);
                game.Command("wait 6");                                                    // the report's exp bar fills: a second, then a step a frame
                Assert.DoesNotContain("ProgressBarItem", game.AllOutput);                 // the report's exp bar threw past the level's row (a shell in flight may still miss a sunk target)
                game.Command("send BattleReportPanel Exit");
                Assert.Contains("labEnergy: label \"117/120\"", game.WaitFor("Label_StarNum: label \"3/18\"", 60));   // the fight took what its detail showed
                Assert.Equal(0, game.Quit());

                Battle.OpenStageMap(game, "1205");                                          // the second stage's closing lines end it as won in a new run too
                Campaign.WinSecondStage(game);
                Assert.Contains("Label_StarNum: label \"6/18\"", game.Command("screen"));
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class PauseAndExitTests
    {
        [Fact]
        public void APausedFightGoesOnAndAnExitedOneWinsNothing()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                Battle.OpenStageMap(game, "1204");
                game.Command("click " + Battle.Map + "Map1/MapItem");
                game.Command("send MapCheckItem EnterIn");
                game.WaitFor("labWords", 60);
                for (int i = 0; i < 4; i++)
                {
                    game.Command("send PlotPanel ClickOn");
                    game.Command("wait 1");
                }
                game.Command("send FightPanel ShowPauseFight");
                string paused = GameSession.Part(game.Command("screen"), "timeNum", "selfUseSpellTips");
                Assert.Contains("PauseFightTips", game.Command("screen"));
                game.Command("wait 3");
                Assert.Equal(paused, GameSession.Part(game.Command("screen"), "timeNum", "selfUseSpellTips"));   // the clock stands
                game.Command("send PauseFightTips Back");
                game.Command("wait 3");
                string going = game.Command("screen");
                Assert.DoesNotContain("PauseFightTips", going);
                Assert.NotEqual(paused, GameSession.Part(going, "timeNum", "selfUseSpellTips"));

                game.Command("send FightPanel ExitFight");
                game.WaitFor("ExitFightTips", 5);
                game.Command("send ExitFightTips Exit");
                Assert.Contains("Windows_Lose", game.WaitFor("Windows_Lose", 30));
                game.Command("send BattleReportPanel Exit");
                string map = game.WaitFor("Label_StarNum", 60);
                Assert.Contains("Label_StarNum: label \"0/18\"", map);
                Assert.Contains("labGold: label \"20K\"", map);
                Assert.Contains("labEnergy: label \"56/62\"", map);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
