/*
 * The first game comment and the first fan-page visit, both made from the options, each add 50
 * diamonds, while a repeated comment adds none.
 */
using Xunit;

namespace Game.Tests
{
    public class CommentTests
    {
        [Fact]
        public void TheFirstCommentOfEachKindGivesFiftyDiamondsAndARepeatNothing()
        {
            using (var game = new GameSession())
            {
                Buildings.EnterMainCity(game, "2203");
                game.Command("send PlayerPanel OnShowOption");
                game.Command("send SystemOptionPanel CommentTip");
                game.Command("send CommentTip clickyes");
                // After the first comment the diamonds read 550, 50 more than before.
                string screen = game.WaitFor("labDiamond: label \"550\"", 10);
                Assert.Contains("label: label \"diamonds x50\"", screen);

                game.Command("send SystemOptionPanel CommentTip");
                game.Command("send CommentTip clickyes");
                game.Command("send SystemOptionPanel FacebookFenSi");
                game.Command("send FacebookFansTip clickyes");
                screen = game.WaitFor("labDiamond: label \"600\"", 10);
                // The screen is read again after a wait, so any late reward for the repeated
                // comment would show as more than 600.
                game.Command("wait 3");
                Assert.Contains("labDiamond: label \"600\"", game.Command("screen"));
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
