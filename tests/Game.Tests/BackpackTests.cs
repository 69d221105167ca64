using Xunit;

namespace Game.Tests
{
    public class BackpackTests
    {
        [Fact]
        public void UsingAGoldPackTakesOneAndGivesItsGold()
        {
            using (var game = new GameSession())
            {
                Buildings.EnterMainCity(game, "7801");
                game.Command("send PlayerPanel OnBackpack");
                string screen = game.WaitFor("Gold pack", 10);
                int at = screen.IndexOf("name: label \"Gold pack\"");
                int from = screen.LastIndexOf("BackpackItem", at);
                string item = screen.Substring(from, screen.IndexOf('\n', from) - from).Trim();
                Assert.Contains("num: label \"2\"", screen.Substring(from, at - from));

                game.Command("send " + item + " ClickOnItem");
                screen = game.WaitFor("Label_Name: label \"Gold pack\"", 5);
                Assert.Contains("Label_Count: label \"2\"", screen);
                Assert.Contains("Btn_Use", screen);
                game.Command("send BackpackPanel OnUse");
                screen = game.WaitFor("label_Gold: label \"25K\"", 10);
                Assert.Contains("Label_Count: label \"1\"", screen);
                Assert.Contains("labGold: label \"25K\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
