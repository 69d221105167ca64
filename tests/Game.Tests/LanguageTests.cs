using Xunit;

namespace Game.Tests
{
    public class LanguageTests
    {
        [Fact]
        public void TheStartPanelsLanguageListReloadsTheTextsFromThatLanguagesTable()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                game.StartPlayer();
                game.WaitFor("serverStateLabel: label \"Smooth\"", 20);
                game.Command("send StartPanel ShowLanguageGridObj");
                string screen = game.WaitFor("LanguageItem0001", 5);
                Assert.Contains("nameLabel: label \"简体中文\"", screen);
                game.Command("click LanguageItem0001");
                Assert.Contains("serverStateLabel: label \"流畅\"", game.WaitFor("流畅", 5));
                Assert.Equal(0, game.Quit());

                game.StartPlayer();
                Assert.Contains("serverStateLabel: label \"流畅\"", game.WaitFor("流畅", 20));
                game.Command("send StartPanel ShowLanguageGridObj");
                game.Command("click LanguageItem0000");
                Assert.Contains("serverStateLabel: label \"Smooth\"", game.WaitFor("Smooth", 5));
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
