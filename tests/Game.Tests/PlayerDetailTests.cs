using Xunit;

namespace Game.Tests
{
    /// <summary>The player's own detail (PlayerDetail, at its stand-in spot under the settings panel): a new name through the ChangeNamePanel (a rename card from the friend shop) and a new icon, seen by a friend.</summary>
    public class PlayerDetailTests
    {
        const string Name = Login.Window + "SystemOptionPanel/playerDetail/changeNameWindow/name";

        /// <summary>From the main city: the settings panel, the detail's Init, Show and Refresh (sent by hand), and its name window.</summary>
        internal static void OpenDetail(GameSession game)
        {
            game.Command("send PlayerPanel OnShowOption");
            game.WaitFor("playerDetail", 10);
            game.Command("send playerDetail Init");
            game.Command("send playerDetail Show");
            game.Command("send playerDetail Refresh");
            game.Command("send playerDetail ShowChangeName");
        }

        internal static string Rename(GameSession game, string name, string waitFor)
        {
            game.Command("type " + Name + " " + name);
            game.Command("send changeNameWindow ApplyChangeName");
            return game.WaitFor(waitFor, 10);
        }

        [Fact]
        public void ANewNameAndIconShowToAFriendAndATakenNameShowsItsTip()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                FriendPointTests.Befriend(game, "5821", "5822");
                game.Command("send FriendsPanel GiveAll");                 // 10 friend points buy a rename card
                game.WaitFor("Btn_Has", 10);
                game.Command("send FriendsPanel ShowFriendShop");
                game.WaitFor("FriendGoodsItem0001", 10);
                game.Command("send FriendGoodsItem0001 Buy");
                game.WaitFor("label_point: label \"0\"", 10);
                Assert.Equal(0, game.Quit());

                game.EnterMainCity("5822");
                OpenDetail(game);
                Assert.Contains("This name is already taken.", Rename(game, "test5821", "This name is already taken."));
                Assert.Contains("contentLabel: label \"Name changed.\"", Rename(game, "Seawolf", "Name changed."));
                game.Command("send PlayerIconItem0002 Select");
                game.Command("wait 1");
                game.Command("send playerDetail Show");
                game.Command("send playerDetail Refresh");
                Assert.Contains("selectObj", GameSession.Part(game.Command("screen"), "PlayerIconItem0002", "PlayerIconItem0003"));
                game.Command("send SystemOptionPanel OnClose");
                game.Command("send PlayerPanel OnShowFleet");               // the title bar with the player's name
                Assert.Contains("labName: label \"Seawolf\"", game.WaitFor("labName", 10));
                Assert.Equal(0, game.Quit());

                FriendJob.OpenFriends(game, "5821");
                string friend = GameSession.Part(game.WaitFor("Seawolf", 10), "FriendItem0000", "label_Count");
                Assert.Contains("label_name: label \"Seawolf\"", friend);
                Assert.Contains("icon: texture \"icon3\"", friend);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class ChangeNameTipTests
    {
        [Fact]
        public void AnEmptyNameOrNoRenameCardShowsItsTip()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                game.EnterMainCity("5823");
                PlayerDetailTests.OpenDetail(game);
                game.Command("send changeNameWindow ApplyChangeName");
                Assert.Contains("contentLabel: label \"Please enter a name.\"", game.WaitFor("Please enter a name.", 10));
                Assert.Contains("contentLabel: label \"You need a rename card.\"", PlayerDetailTests.Rename(game, "Seawolf", "You need a rename card."));
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
