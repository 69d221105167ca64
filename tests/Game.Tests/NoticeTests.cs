using Xunit;

namespace Game.Tests
{
    /// <summary>The notices from the server: the login notice (3303) on the NoticePanel while the island loads, the rolling notice (3301) on the main city.</summary>
    public class NoticeTests
    {
        [Fact]
        public void TheLoginNoticeShowsWhileTheIslandLoadsAndTheRollingNoticeOnTheMainCity()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                game.StartPlayer("--scene Picker");
                game.WaitForServerList();
                game.Command("type LoginTest/idInput 4731");
                game.Command("send LoginTest Login");
                string screen = string.Empty;
                for (int i = 0; i < 600 && !screen.Contains("NoticeItem"); i++) screen = game.Command("screen");   // one a frame: the island loads at once here
                string notice = GameSession.Part(screen, "NoticePanel", "ProLabel");
                Assert.Contains("Title: label \"Notice\"", notice);
                Assert.Contains("Text: label \"The fleet awaits your orders.", notice);

                screen = game.WaitFor("RollingLabel: label \"Welcome, admiral.\"", 40);
                Assert.Contains("RollingLabel: label \"Welcome, admiral.\"", GameSession.Part(screen, "noticeRoll", "uicamera"));
                Assert.Equal(0, game.Quit());
            }
        }
    }
}

namespace Game.Tests
{
    /// <summary>The rolling message (2151), sent only by the test panel's Roll: the server rolls it to everyone on the server, the sender too (RollTextItem).</summary>
    public class RollMessageTests
    {
        [Fact]
        public void TheTestPanelsRollRollsTheMessage()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                game.EnterMainCity("4732");
                game.Command("send TestBtn Show");
                game.Command("type " + TestPanelTests.Panel + "MsgText Storm ahead");
                game.Command("send TestBtn Roll");
                Assert.Contains("word: label \"Storm ahead\"", GameSession.Part(game.WaitFor("Storm ahead", 10), "RollTextItem", "staticTipInstance"));
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
