/*
 * Two tests switch the game's texts between English and Chinese. On the start panel, before any
 * login, choosing a language reloads the texts at once and a restarted client keeps the choice. In
 * the options panel in the main city, a chosen language takes effect only when ChangeLanguage
 * confirms it.
 */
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
                // The client starts without logging in, so the start panel with its server state
                // shows.
                game.StartPlayer();
                game.WaitFor("serverStateLabel: label \"Smooth\"", 20);
                game.Command("send StartPanel ShowLanguageGridObj");
                string screen = game.WaitFor("LanguageItem0001", 5);
                Assert.Contains("nameLabel: label \"简体中文\"", screen);
                // Item 0001 is Chinese; the server state label changes at once.
                game.Command("click LanguageItem0001");
                Assert.Contains("serverStateLabel: label \"流畅\"", game.WaitFor("流畅", 5));
                Assert.Equal(0, game.Quit());

                game.StartPlayer();
                // A second client start shows Chinese before anything is chosen, so the choice
                // outlived the client.
                Assert.Contains("serverStateLabel: label \"流畅\"", game.WaitFor("流畅", 20));
                game.Command("send StartPanel ShowLanguageGridObj");
                // Item 0000 is English, set back here.
                game.Command("click LanguageItem0000");
                Assert.Contains("serverStateLabel: label \"Smooth\"", game.WaitFor("Smooth", 5));
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class LanguageOptionTests
    {
        [Fact]
        public void TheOptionsLanguageListChangesTheLanguageOnceConfirmed()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                game.EnterMainCity("7711");
                game.Command("send PlayerPanel OnShowOption");
                string screen = game.WaitFor("switchAccountLabel: label \"Log out\"", 10);
                // \s+ allows only whitespace between the item marker and its name, so the Chinese
                // name must be item 0001's own label.
                Assert.Matches("LanguageItem0001\\s+nameLabel: label \"简体中文\"", screen);
                // The click only selects the item; the texts change once ChangeLanguage is sent.
                game.Command("click LanguageItem0001");
                game.Command("send SystemOptionPanel ChangeLanguage");
                Assert.Contains("switchAccountLabel: label \"注销\"", game.WaitFor("注销", 10));
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
