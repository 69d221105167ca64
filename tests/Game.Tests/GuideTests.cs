using Xunit;

namespace Game.Tests
{
    /// <summary>The tutorial guide: with the server started without --guides-done a new player is led step by step on the GuidePanel. One class a test.</summary>
    public class GuideTests
    {
        [Fact]
        public void ANewPlayerIsLedThroughTheFirstGuideAndTheNextLoginGoesOnFromIt()
        {
            using (var game = new GameSession())
            {
                game.StartServer(guidesDone: false);
                game.EnterMainCity("2101");
                string first = game.WaitFor("Captain, your fleet awaits: open the sea map.", 30);
                Assert.Contains("Plot_Text: label \"Captain, your fleet awaits: open the sea map.\"", first);
                game.Command("send GuidePanel Next");
                game.Command("wait 1");   // the guide then rings the sea map's button
                game.Command("click " + Login.Window + "PlayerPanel/seaMapBtn");
                string second = game.WaitFor("Tap the first stage to see the enemy.", 30);
                Assert.Contains("GuankaMapPanel", second);

                game.Command("send GuidePanel Next");
                game.Command("wait 1");
                game.Command("click " + Battle.Map + "Map1/MapItem");
                string detail = game.WaitFor("label_CostEnery: label \"6\"", 10);
                Assert.DoesNotContain("GuidePanel", detail);   // the first guide is over
                Assert.Equal(0, game.Quit());

                game.EnterMainCity("2101");   // the server kept the finished guide: the next one starts
                string next = game.WaitFor("Your mines keep the fleet supplied, captain.", 30);
                Assert.Contains("GuidePanel", next);
                Assert.DoesNotContain("open the sea map", next);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
