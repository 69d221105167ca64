/*
 * Drives a running player through server pick, registration and login by sending text commands to
 * a GameSession and asserting on the screen text it returns. The static Login helper holds the
 * registration steps and the main-city check that the test classes share. Each test class starts
 * its own server and player inside a using block, so the session is disposed even when an
 * assertion throws. Each test ends by asserting that Quit returns 0.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>The login job: pick a server, register or log in, enter the main city (the README's sessions). One class a test, so that they run side by side.</summary>
    static class Login
    {
        /// <summary>
        /// Root path of the UI window. A panel name and a child name are appended to it to address
        /// one input or item, as the type commands below do.
        /// </summary>
        public const string Window = "GameManager/uiRoot/PanelManager/baseWindow/";

        /// <summary>
        /// Goes from the start panel to the register panel, fills both inputs and sends OnRegister.
        /// It does not wait for the outcome, so each caller waits for the servers panel itself. The
        /// fixed waits sit between each panel switch and the next command aimed at the new panel.
        /// </summary>
        public static void Register(GameSession game, string name, string password)
        {
            game.Command("wait 8");
            game.Command("send StartPanel ToLogin");
            game.Command("wait 1");
            game.Command("send LoginPanel ToRegister");
            game.Command("wait 1");
            game.Command("type " + Window + "RegisterPanel/nameInput " + name);
            game.Command("type " + Window + "RegisterPanel/passwordInput " + password);
            game.Command("send RegisterPanel OnRegister");
        }

        /// <summary>
        /// Checks the state of a fresh role: level 1, 500 diamonds, and gold shown abbreviated as
        /// 20K. A test that has spent or gained resources before calling this would fail here.
        /// </summary>
        public static void AssertMainCity(string screen, string name)
        {
            Assert.Contains("PlayerPanel", screen);
            Assert.Contains("labName: label \"" + name + "\"", screen);
            Assert.Contains("labLevel: label \"1\"", screen);
            Assert.Contains("labDiamond: label \"500\"", screen);
            Assert.Contains("labGold: label \"20K\"", screen);
        }
    }

    public class LoginTests
    {
        const string Window = Login.Window;

        [Fact]
        public void RegisterEnterTheMainCityThenLogInAgainAsTheSamePlayer()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                game.StartPlayer();
                Login.Register(game, "marlow", "s3cret");
                // The servers panel follows a successful registration. Waiting for the second
                // server item makes sure both servers are listed before the labels are read.
                string servers = game.WaitFor("ServerItem0001", 10);
                Assert.Contains("Registered successfully.", servers);
                Assert.Contains("serverName: label \"S1 Atlantic\"", servers);
                Assert.Contains("serverName: label \"S2 Pacific\"", servers);
                // Picks the first last-login entry, and the next assert shows that this entry is
                // the second server.
                game.Command("send " + Window + "ServersPanel/lastLoginServers/ServerItem0000 OnSelectServer");
                game.Command("wait 1");
                // The start panel now names the picked server, and StartGame enters with it.
                Assert.Contains("serverLabel: label \"S2 Pacific\"", game.Command("screen"));
                game.Command("send StartPanel StartGame");
                Login.AssertMainCity(game.WaitFor("PlayerTitle", 40), "marlow");
                Assert.Equal(0, game.Quit());

                // Second run of the player on the same server. The account and the last server
                // come back on the start panel, with no registration or pick in between.
                game.StartPlayer();
                string start = game.WaitFor("serverLabel: label \"S2 Pacific\"", 30);   // the server list has come
                Assert.Contains("accountLabel: label \"marlow\"", start);
                Assert.Contains("serverLabel: label \"S2 Pacific\"", start);
                game.Command("send StartPanel StartGame");
                Login.AssertMainCity(game.WaitFor("PlayerTitle", 20), "marlow");
                Assert.Equal(0, game.Quit());
            }
        }

    }

    public class WrongPasswordTests
    {
        const string Window = Login.Window;

        [Fact]
        public void AWrongPasswordShowsItsTip()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                game.StartPlayer();
                Login.Register(game, "drake", "right");
                game.WaitFor("ServersPanel", 10);
                // Backs out of the servers panel to the start panel so that the login form can be
                // reached for the registered account.
                game.Command("send " + Window + "ServersPanel OnBack");
                game.Command("wait 1");
                game.Command("send StartPanel ToLogin");
                game.Command("wait 1");
                game.Command("type " + Window + "LoginPanel/nameInput drake");
                game.Command("type " + Window + "LoginPanel/passwordInput wrong");
                game.Command("send LoginPanel OnLogin");
                // The tip text is what the test waits for. The asserts then check that it is in
                // the tip's content label and that the main city never appeared.
                string screen = game.WaitFor("Wrong account or password.", 5);
                Assert.Contains("contentLabel: label \"Wrong account or password.\"", screen);
                Assert.DoesNotContain("PlayerPanel", screen);
                Assert.Equal(0, game.Quit());
            }
        }

    }

    public class PickerLoginTests
    {
        [Fact]
        public void ThePickerLogsInByAccountId()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                // With the picker an account id gives a role named test followed by that id. The
                // same starting checks apply as for a registered role.
                Login.AssertMainCity(game.EnterMainCity("4242"), "test4242");
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
