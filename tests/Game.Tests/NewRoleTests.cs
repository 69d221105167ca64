using Xunit;

namespace Game.Tests
{
    /// <summary>A new role: an account without a role plays the opening demo fight, then names its role on the CreatePlayerPanel. One class a test.</summary>
    static class NewRole
    {
        public const string NameInput = Login.Window + "CreatePlayerPanel/nameInput";

        /// <summary>Starts the server without roles on entry (unless it runs), logs in with the picker as a new account and plays the demo fight to its end; returns the screen with the CreatePlayerPanel.</summary>
        public static string PlayDemo(GameSession game, string id, bool startServer = true)
        {
            if (startServer) game.StartServer(rolesOnEntry: false);
            game.StartPlayer("--scene Picker");
            game.WaitForServerList();
            game.Command("type LoginTest/idInput " + id);
            game.Command("send LoginTest Login");
            string opening = game.WaitFor("Enemy fleet ahead", 60);
            Assert.Contains("FightPanel", opening);
            Assert.Contains("labWords: label \"Enemy fleet ahead, all ships open fire!\"", opening);
            for (int i = 0; i < 3; i++) game.Command("send PlotPanel ClickOn");
            // the UseSkill guide, once a ship's rage is full; misses may leave every rage short until the closing lines, which hold the fight
            string guide = game.WaitFor("A captain's skill is ready: tap the captain.", 60, "Fall back, we cannot hold them!");
            if (guide.Contains("Fall back, we cannot hold them!"))
                Assert.DoesNotContain("rageLabel: label \"1000/1000\"", GameSession.Part(guide, "MyShipGrid", "timeNum"));
            else
            {
                Assert.Contains("GuidePanel", guide);
                game.Command("send GuidePanel Next");
                game.Command("wait 1");   // the guide then rings the captain's icon
                game.Command("click " + Login.Window + "FightPanel/MyShipGrid/FightShipItemSelf0002/captainIcon");   // the Fubuki's captain
            }
            string closing = game.WaitFor("Fall back, we cannot hold them!", 90);   // the closing lines at 60 seconds left
            Assert.Matches("Label_Blood: label \"[0-9]+\\.[0-9]+/[0-9]+\"", closing);   // the ships have fought: a hull below its full strength
            game.Command("send PlotPanel ClickOn");
            game.Command("send PlotPanel ClickOn");
            game.WaitFor("CreatePlayerPanel", 30);
            string create = game.WaitFor("\nStar\n", 30);   // the "Login" scene the demo's end loads
            Assert.Contains("CreatePlayerPanel", create);
            Assert.DoesNotContain("PlayerTitle", create);
            return create;
        }
    }

    public class NewRoleTests
    {
        [Fact]
        public void ANewAccountPlaysTheDemoCreatesItsRoleAndLogsInStraightAfterwards()
        {
            using (var game = new GameSession())
            {
                NewRole.PlayDemo(game, "2401");
                game.Command("type " + NewRole.NameInput + " Nelson");
                game.Command("send CreatePlayerPanel OnCreate");
                Login.AssertMainCity(game.WaitFor("PlayerTitle", 40), "Nelson");
                Assert.Contains("OnRegistActor : Success", game.AllOutput);
                Assert.Equal(0, game.Quit());

                Login.AssertMainCity(game.EnterMainCity("2401"), "Nelson");   // no demo: straight into the main city
                Assert.DoesNotContain("OnRegistActor", game.AllOutput);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class NewRoleNameTests
    {
        [Fact]
        public void AnEmptyOrTakenNameShowsItsTipAndKeepsThePanel()
        {
            using (var game = new GameSession())
            {
                NewRole.PlayDemo(game, "2402");
                game.Command("send CreatePlayerPanel OnCreate");
                string empty = game.WaitFor("Please enter a name.", 10);
                Assert.Contains("contentLabel: label \"Please enter a name.\"", empty);
                Assert.Contains("CreatePlayerPanel", empty);

                game.Command("type " + NewRole.NameInput + " Rodney");
                game.Command("send CreatePlayerPanel OnCreate");
                Login.AssertMainCity(game.WaitFor("PlayerTitle", 40), "Rodney");
                Assert.Equal(0, game.Quit());

                NewRole.PlayDemo(game, "2403", false);   // a second new account on the same server
                game.Command("type " + NewRole.NameInput + " Rodney");
                game.Command("send CreatePlayerPanel OnCreate");
                string taken = game.WaitFor("This name is already taken.", 10);
                Assert.Contains("contentLabel: label \"This name is already taken.\"", taken);
                Assert.Contains("CreatePlayerPanel", taken);
                Assert.DoesNotContain("PlayerTitle", taken);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
