using Xunit;

namespace Game.Tests
{
    /// <summary>The slot machine: once the activities are known, the main city's slot machine panel (TiroPanel) has its page; a bingo costs its diamonds and pays between its least and most.</summary>
    public class SlotMachineTests
    {
        [Fact]
        public void ABingoTakesAUseAndPaysWithinItsRange()
        {
            using (var game = new GameSession())
            {
                game.StartServer("--level 30");
                game.EnterMainCity("7731");
                game.Command("send PlayerPanel OnActivity");
                game.Command("send ActivityPanel OnClose");
                game.Command("send PlayerPanel OnLimitActivity");
                game.Command("send LimitActivityPanel OnClose");
                game.Command("send PlayerPanel OnShowSlotMachine");
                game.Command("send TiroButtonItem0001 OnCheckToggle");
                string screen = game.WaitFor("labUseTime: label \"3\"", 15);
                Assert.Contains("labMaxReward: label \"10 - 80\"", screen);
                Assert.Contains("labCurDiamond: label \"500\"", screen);

                game.Command("send 9Activity OnBingo");
                game.WaitFor("labUseTime: label \"2\"", 15);
                game.Command("wait 5");   // the won diamonds count up on the label
                screen = game.Command("screen");
                Assert.Matches("labCurDiamond: label \"(4[89]\\d|5[0-4]\\d|550)\"", screen);   // 500 less 30, and 10 to 80 won
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
