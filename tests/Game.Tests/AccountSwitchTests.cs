/*
 * Registers and logs in one account, opens the player's detail and switches account from the
 * system options. It then checks that the start panel still shows the old name, that the title bar
 * is gone and that no exception was logged. Finally it registers a second account and enters the
 * main city as that one.
 */
using Xunit;

namespace Game.Tests
{
    public class AccountSwitchTests
    {
        const string Window = Login.Window;

        /// <summary>
        /// Picks the first server of the last-login list, starts the game and returns what WaitFor
        /// gives once PlayerTitle shows, which the callers pass to AssertMainCity.
        /// </summary>
        static string EnterFirstServer(GameSession game)
        {
            game.WaitFor("ServerItem0000", 10);
            game.Command("send " + Window + "ServersPanel/lastLoginServers/ServerItem0000 OnSelectServer");
            // Runs a second of frames between selecting the server and starting the game.
            game.Command("wait 1");
            game.Command("send StartPanel StartGame");
            return game.WaitFor("PlayerTitle", 40);
        }

        [Fact]
        public void SwitchingTheAccountGoesBackToTheStartPanelWhereAnotherLogsIn()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                game.StartPlayer();
                Login.Register(game, "rodney", "pw1");
                Login.AssertMainCity(EnterFirstServer(game), "rodney");

                PlayerDetailTests.OpenDetail(game);                 // the player's detail stays open in the title bar
                game.Command("send ShipHousePanel ReturnBack");
                game.Command("send PlayerPanel OnShowOption");
                game.Command("send SystemOptionPanel OnChengePlayer");
                string screen = game.WaitFor("StartPanel", 10);
                Assert.Contains("accountLabel: label \"rodney\"", screen);
                Assert.DoesNotContain("PlayerTitle", screen);
                Assert.DoesNotContain("Exception", game.AllOutput);   // the detail does not run without a player

                // The second account is registered in the same session, through the login and
                // register panels, without restarting the player.
                game.Command("send StartPanel ToLogin");
                game.Command("send LoginPanel ToRegister");
                game.Command("type " + Window + "RegisterPanel/nameInput nelson");
                game.Command("type " + Window + "RegisterPanel/passwordInput pw2");
                game.Command("send RegisterPanel OnRegister");
                Login.AssertMainCity(EnterFirstServer(game), "nelson");
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
