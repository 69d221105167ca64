using Xunit;

namespace Game.Tests
{
    /// <summary>The tutorial guide: with the server started without --guides-done a new player is led step by step on the GuidePanel. One class a test.</summary>
    static class Guide
    {
        /// <summary>Waits for a guide step's hint, reads it (GuidePanel Next) and clicks what the ring points at; returns the screen with the hint.</summary>
        public static string Follow(GameSession game, string hint, string button)
        {
            string screen = game.WaitFor(hint, 30);
            Assert.Contains("Plot_Text: label \"" + hint + "\"", screen);
            game.Command("send GuidePanel Next");
            game.Command("wait 1");   // the guide then rings the button
            game.Command("click " + button);
            game.Command("wait 1");
            return screen;
        }

        /// <summary>Leads a new player through the first guide: the sea map, then its first stage.</summary>
        public static void First(GameSession game, string id)
        {
            game.EnterMainCity(id);
            Follow(game, "Captain, your fleet awaits: open the sea map.", Login.Window + "PlayerPanel/seaMapBtn");
            Assert.Contains("GuankaMapPanel", Follow(game, "Tap the first stage to see the enemy.", Battle.Map + "Map1/MapItem"));
        }
    }

    public class GuideTests
    {
        [Fact]
        public void ANewPlayerIsLedThroughTheFirstGuideAndTheNextLoginGoesOnFromIt()
        {
            using (var game = new GameSession())
            {
                game.StartServer(guidesDone: false);
                Guide.First(game, "2101");
                string detail = game.WaitFor("label_CostEnery: label \"6\"", 10);
                Assert.DoesNotContain("GuidePanel", detail);   // the first guide is over
                Assert.Equal(0, game.Quit());

                game.EnterMainCity("2101");   // the server kept the finished guide (2801): the next one starts
                string next = game.WaitFor("Your mines keep the fleet supplied", 30);
                Assert.Contains("GuidePanel", next);
                Assert.DoesNotContain("open the sea map", next);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class GuideBoxTests
    {
        [Fact]
        public void TheMissionGuideOpensTheGuideBoxOnTheSeaMapOnce()
        {
            using (var game = new GameSession())
            {
                game.StartServer(guidesDone: false);
                Guide.First(game, "2102");
                Assert.Equal(0, game.Quit());

                game.EnterMainCity("2102");   // the second guide: the gold mine
                Guide.Follow(game, "Your mines keep the fleet supplied, captain: tap the gold mine.", "BuildViewManager/island/GOLDMINE");
                Assert.Equal(0, game.Quit());

                game.EnterMainCity("2102");   // the third: missions, whose end opens the box
                Guide.Follow(game, "Missions pay well, captain: open your mission list.", Login.Window + "PlayerPanel/missionBtn");
                Guide.Follow(game, "Well done! A supply box waits for you on the sea map.", Login.Window + "MissionPanel/closeBtn");
                game.Command("send PlayerPanel OnGuanka");
                string box = game.WaitFor("AddItemTip", 20);
                Assert.Contains("labName: label \"Exp book\"", box);
                Assert.Contains("labCount: label \"x2\"", box);
                Assert.Contains("labGold: label \"25K\"", game.WaitFor("labGold: label \"25K\"", 10));   // 20K and the box's 5K, once (the map may ask twice before the answer comes)
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class LevelGuideTests
    {
        [Fact]
        public void TheGuideOfTheLevelReachedStartsBackInTheMainCity()
        {
            using (var game = new GameSession())
            {
                game.StartServer(guidesDone: false);
                Guide.First(game, "2104");
                for (int fight = 1; fight <= 2; fight++)   // 50 exp a win; level 2 at 100
                {
                    if (fight == 2) game.Command("click " + Battle.Map + "Map1/MapItem");
                    game.Command("send MapCheckItem EnterIn");
                    game.WaitFor("labWords", 60);
                    for (int i = 0; i < 4; i++)
                    {
                        game.Command("send PlotPanel ClickOn");
                        game.Command("wait 1");
                    }
                    game.WaitFor("label_exp: label \"+50\"", 120);
                    Assert.DoesNotContain("A new rank", game.Command("screen"));
                    game.Command("send BattleReportPanel Exit");
                    game.WaitFor("GuankaMapPanel", 60);
                }
                game.Command("send GuankaMapPanel ReturnBack");
                string guide = game.WaitFor("A new rank, captain: fight again on the sea map.", 30);
                Assert.Contains("labLevel: label \"2\"", guide);
                Guide.Follow(game, "A new rank, captain: fight again on the sea map.", Login.Window + "PlayerPanel/seaMapBtn");
                Assert.DoesNotContain("GuidePanel", game.WaitFor("GuankaMapPanel", 20));
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
