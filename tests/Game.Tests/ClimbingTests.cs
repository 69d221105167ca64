using Xunit;

namespace Game.Tests
{
    /// <summary>The climbing tower: from the main city's combat center, a tower's floor is fought and the next floor opens. One class a test.</summary>
    static class Climbing
    {
        /// <summary>Enters the main city with the picker, opens the climbing tower (not gated for a new player) and one of its towers; returns the screen with its floor's enemies.</summary>
        public static string OpenTower(GameSession game, string id, string check)
        {
            game.EnterMainCity(id);
            game.Command("send PlayerPanel OnClimbingTower");
            string center = game.WaitFor("nameLabel: label \"Climbing Tower\"", 10);
            Assert.DoesNotContain("Label_Open", GameSession.Part(center, "ClimbingTower", "MilitaryRank"));   // the military rank and champion game open later
            game.Command("click ClimbingTower");
            string camps = game.WaitFor("labAllySurplusCount: label \"10\"", 10);
            Assert.Contains("labAxisClearStageNum: label \"0\"", camps);
            game.Command("send ClimbingCheckCampPanel " + check);
            return game.WaitFor("labVs: label", 10);
        }
    }

    public class ClimbingTests
    {
        [Fact]
        public void TheFirstFloorIsWonAndTheSecondOpens()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                Climbing.OpenTower(game, "7801", "OnCheckAxis");
                string home = game.WaitFor("labName: label \"Fubuki\"", 10);
                Assert.Contains("labCurrentStage: label \"Stage 1\"", home);
                Assert.Contains("labStageBalance: label \"Reward in 5 stages\"", home);

                game.Command("send ClimbingEnemy1 OnFight");
                game.Command("send ClimbingHomePanel OnConfirm");
                string result = game.WaitFor("labTitle: label \"Copper key\"", 150);
                Assert.Contains("Game Over Win", game.AllOutput);
                Assert.Contains("winObj", result);
                Assert.DoesNotContain("loseObj", result);
                Assert.Contains("labStars: label \"3\"", result);
                Assert.Contains("labCount: label \"1.5K\"", result);
                Assert.Contains("labTitle: label \"Copper key\"", result);

                game.Command("send ClimbingFightBalancePanel ReturnBack");
                home = game.WaitFor("labCurrentStage: label \"Stage 2\"", 60);
                Assert.Contains("labGotStar: label \"3\"", home);
                Assert.Contains("labStageBalance: label \"Reward in 4 stages\"", home);
                Assert.Contains("labChampionName: label \"test7801\"", home);

                game.Command("send ClimbingHomePanel OnReturnBack");
                string camps = game.WaitFor("labAxisClearStageNum: label \"1\"", 10);
                Assert.Contains("labAxisSurplusCount: label \"9\"", camps);
                Assert.Contains("labAllyClearStageNum: label \"0\"", camps);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class ClimbingWithoutShipsTests
    {
        [Fact]
        public void ATowerWithoutShipsShowsItsTipUntilAShipIsChosen()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                Climbing.OpenTower(game, "7802", "OnCheckAlly");
                game.Command("send ClimbingEnemy1 OnFight");
                game.Command("send ClimbingHomePanel OnConfirm");
                string screen = game.WaitFor("All your ships are sunk.", 5);
                Assert.Contains("contentLabel: label \"All your ships are sunk.\"", screen);
                Assert.DoesNotContain("FightPanel", screen);

                game.Command("send ClimbingShip1 OnShowShipList");
                Assert.Contains("ClimbingSelfWarshipsPanel", game.WaitFor("labName: label \"Exeter\"", 10));
                game.Command("send ClimbingShipItem OnSelectShip");
                screen = game.WaitFor("labName: label \"Exeter\"", 10);
                Assert.Contains("ClimbingHomePanel", screen);
                Assert.DoesNotContain("ClimbingSelfWarshipsPanel", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
