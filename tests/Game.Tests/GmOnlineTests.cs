using Xunit;

namespace Game.Tests
{
    public class GmOnlineTests
    {
        const string Panel = Login.Window + "GmOnlinePanel/";

        [Fact]
        public void AQuestionSentToTheGmIsListedWithItsNewAnswerAndAnEmptyOneShowsTheTip()
        {
            using (var game = new GameSession())
            {
                Buildings.EnterMainCity(game, "2202");
                game.Command("send PlayerPanel OnShowOption");
                game.Command("send SystemOptionPanel openGmOnline");
                Assert.Contains("sendnums: label \"Questions left: 10\"", game.WaitFor("Questions left: 10", 10));
                game.Command("send GmOnlinePanel send");
                Assert.Contains("Please enter a title and a question.", game.Command("screen"));

                game.Command("type " + Panel + "myTitle0 Ship stuck");
                game.Command("type " + Panel + "questionsInfo0 My cruiser does not leave the harbour.");
                Assert.Contains("Characters left: 462", game.Command("screen"));
                game.Command("send GmOnlinePanel send");
                Assert.Contains("Questions left: 9", game.WaitFor("Questions left: 9", 10));
                game.Command("send GmOnlinePanel questionAnswer");
                string screen = game.WaitFor("GmReplyItems0000", 10);
                Assert.Contains("uiCornerMark", GameSession.Part(screen, "GmReplyItems0000", "sendnums"));
                Assert.Contains("asknums: label \"1/10\"", screen);
                game.Command("send GmReplyItems0000 clickItemBT");
                screen = game.Command("screen");
                Assert.Contains("myAskDesc: label \"My cruiser does not leave the harbour.\"", screen);
                Assert.Contains("gmReplyDesc: label \"Thank you for your bug report \"Ship stuck\", admiral: the GM has read it.\"", screen);
                Assert.DoesNotContain("uiCornerMark", GameSession.Part(screen, "GmReplyItems0000", "sendnums"));
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
