/*
 * Tests the GM question window, opened from the main city through the system options.
 * Buildings.EnterMainCity logs the account in. Panel joins Login.Window and "GmOnlinePanel/" to
 * form the path that type needs for the title and question fields. GmOnlineTests sends an empty
 * question and then a titled one, and reads that one back with the GM's reply in the answer list.
 * GmQuestionLimitTests spends all ten questions and checks that the eleventh is refused.
 */
using Xunit;

namespace Game.Tests
{
    public class GmOnlineTests
    {
        public const string Panel = Login.Window + "GmOnlinePanel/";

        [Fact]
        public void AQuestionSentToTheGmIsListedWithItsNewAnswerAndAnEmptyOneShowsTheTip()
        {
            using (var game = new GameSession())
            {
                Buildings.EnterMainCity(game, "2202");
                game.Command("send PlayerPanel OnShowOption");
                game.Command("send SystemOptionPanel openGmOnline");
                // An account starts with 10 questions.
                Assert.Contains("sendnums: label \"Questions left: 10\"", game.WaitFor("Questions left: 10", 10));
                game.Command("send GmOnlinePanel send");
                // Sending with both fields empty shows the tip; one "screen" command reads it
                // without waiting.
                Assert.Contains("Please enter a title and a question.", game.Command("screen"));

                game.Command("type " + Panel + "myTitle0 Ship stuck");
                game.Command("type " + Panel + "questionsInfo0 My cruiser does not leave the harbour.");
                // The 38-character question leaves 462, so the counter counts down from 500.
                Assert.Contains("Characters left: 462", game.Command("screen"));
                game.Command("send GmOnlinePanel send");
                // A sent question uses one of the ten.
                Assert.Contains("Questions left: 9", game.WaitFor("Questions left: 9", 10));
                game.Command("send GmOnlinePanel questionAnswer");
                string screen = game.WaitFor("GmReplyItems0000", 10);
                // uiCornerMark inside the first reply row, cut off at sendnums, marks its answer
                // as unread.
                Assert.Contains("uiCornerMark", GameSession.Part(screen, "GmReplyItems0000", "sendnums"));
                Assert.Contains("asknums: label \"1/10\"", screen);
                // Opening the row shows the question and the GM's reply, which quotes the title.
                game.Command("send GmReplyItems0000 clickItemBT");
                screen = game.Command("screen");
                Assert.Contains("myAskDesc: label \"My cruiser does not leave the harbour.\"", screen);
                Assert.Contains("gmReplyDesc: label \"Thank you for your bug report \"Ship stuck\", admiral: the GM has read it.\"", screen);
                // Once the row has been opened, its unread mark is gone.
                Assert.DoesNotContain("uiCornerMark", GameSession.Part(screen, "GmReplyItems0000", "sendnums"));
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class GmQuestionLimitTests
    {
        [Fact]
        public void AfterTenQuestionsNoneIsLeftAndTheNextShowsTheTip()
        {
            using (var game = new GameSession())
            {
                Buildings.EnterMainCity(game, "2205");
                game.Command("send PlayerPanel OnShowOption");
                game.Command("send SystemOptionPanel openGmOnline");
                game.WaitFor("Questions left: 10", 10);
                for (int i = 1; i <= 10; i++)
                {
                    game.Command("type " + GmOnlineTests.Panel + "myTitle0 Question " + i);
                    game.Command("type " + GmOnlineTests.Panel + "questionsInfo0 Text " + i);
                    game.Command("send GmOnlinePanel send");
                    // The closing quote makes the match whole, so a label reading 10 cannot
                    // satisfy "Questions left: 1".
                    game.WaitFor("Questions left: " + (10 - i) + "\"", 10);
                }
                game.Command("type " + GmOnlineTests.Panel + "myTitle0 One more");
                game.Command("type " + GmOnlineTests.Panel + "questionsInfo0 Text");
                // The eleventh send is refused with a tip, and the counter stays at 0.
                game.Command("send GmOnlinePanel send");
                string screen = game.Command("screen");
                Assert.Contains("No questions left.", screen);
                Assert.Contains("sendnums: label \"Questions left: 0\"", screen);
                game.Command("send GmOnlinePanel questionAnswer");
                // The answer list counts all ten asked questions.
                Assert.Contains("asknums: label \"10/10\"", game.WaitFor("10/10", 10));
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
