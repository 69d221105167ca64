/*
 * Two mission tests. The first claims a finished main mission and reopens the panel to see the
 * next main mission in its place. The second reads the daily missions at level 30 and checks that
 * a refresh paid in diamonds swaps the list. Screens are read with the screen command right after
 * a tab is switched, so the tab's items are expected to be present by then.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>Missions: a main mission met by the new harbour is claimed from the mission panel.</summary>
    public class MissionTests
    {
        [Fact]
        public void AFinishedMainMissionIsClaimedAndStaysClaimed()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                game.EnterMainCity("7402");

                game.Command("send PlayerPanel OnMissionMain");
                // The wait for the first item covers the panel's loading. The main tab is chosen
                // after it.
                game.WaitFor("MissionItem0000", 10);
                game.Command("send MissionPanel OnMain");
                string screen = game.Command("screen");
                int a = screen.IndexOf("MissionItem0000");
                // The first mission's text is cut up to the second item, so these asserts hold for
                // that mission alone. If there is no second item, IndexOf gives −1 and Substring
                // throws.
                string item = screen.Substring(a, screen.IndexOf("MissionItem0001") - a);
                Assert.Contains("titlle: label \"Harbour master\"", item);
                Assert.Contains("proLabel: label \"1/1\"", item);
                Assert.Contains("GetWard", item);
                // mainCount is 1 before the claim and 0 after it.
                Assert.Contains("mainCount: label \"1\"", screen);

                game.Command("send MissionItem0000 Award");
                screen = game.WaitFor("Exp book x1", 10);
                Assert.Contains("Gold x1000", screen);
                // Gold is 20K + 1000 = 21K, and iron also shows 21K.
                Assert.Contains("labGold: label \"21K\"", screen);
                Assert.Contains("labIron: label \"21K\"", screen);
                Assert.Contains("mainCount: label \"0\"", screen);
                Assert.DoesNotContain("Harbour master", screen);

                game.Command("send MissionPanel OnClose");
                game.WaitFor("PlayerPanel", 5);
                game.Command("send PlayerPanel OnMissionMain");
                game.WaitFor("MissionItem0000", 10);
                game.Command("send MissionPanel OnMain");
                screen = game.Command("screen");
                // After reopening, the claimed mission is gone and the next main mission is
                // listed.
                Assert.Contains("titlle: label \"First battle\"", screen);
                Assert.DoesNotContain("Harbour master", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}

namespace Game.Tests
{
    /// <summary>Daily missions: their reward is the player level's (level 30 here); a refresh for diamonds puts new daily missions in the place of the unfinished ones.</summary>
    public class DailyMissionRefreshTests
    {
        [Fact]
        public void RefreshingTheDailyMissionsShowsTheNewListAndTakesItsPrice()
        {
            using (var game = new GameSession())
            {
                game.StartServer("--level 30");
                game.EnterMainCity("2001");
                game.Command("send PlayerPanel OnMissionMain");
                game.WaitFor("MissionItem0000", 10);
                game.Command("send MissionPanel OnDaily");
                string screen = game.Command("screen");
                Assert.Contains("titlle: label \"Daily battle\"", screen);
                // Part limits the 3K reward to the first daily mission.
                Assert.Contains("labCount: label \"3K\"", GameSession.Part(screen, "MissionItem0000", "MissionItem0001"));   // Data/dayMissionReward's reward at level 30
                // The diamond text is kept exactly as shown, up to the line's end, so the refresh
                // can be checked by the change alone.
                string diamonds = GameSession.Part(screen, "labDiamond", "\n");

                game.Command("send MissionPanel OnRefresh");
                screen = game.WaitFor("Daily hiring", 10);
                Assert.Contains("titlle: label \"Daily recruit\"", screen);
                Assert.Contains("titlle: label \"Daily climb\"", screen);
                Assert.DoesNotContain("Daily battle", screen);
                // The price is not checked by value, only by the change in diamonds.
                Assert.NotEqual(diamonds, GameSession.Part(screen, "labDiamond", "\n"));

                // A second refresh changes the list again: Daily battle is back and Daily hiring
                // is gone.
                game.Command("send MissionPanel OnRefresh");
                screen = game.WaitFor("Daily battle", 10);
                Assert.DoesNotContain("Daily hiring", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
