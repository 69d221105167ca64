using Xunit;

namespace Game.Tests
{
    /// <summary>The player's own detail (PlayerDetail, in the title bar): opened by a click on the player's info, a new name through its ChangeNamePanel (a rename card from the friend shop) and a new icon, seen by a friend.</summary>
    public class PlayerDetailTests
    {
        const string Name = Login.Window + "PlayerTitle/playerDetail/changeNameWindow/name";

        /// <summary>From the main city: the ship house's title bar, a click on the player's info (the detail) and on its rename button.</summary>
        internal static void OpenDetail(GameSession game)
        {
            game.Command("send PlayerPanel OnShowFleet");
            game.Command("click playerInfo");
            game.Command("click changeNameBtn");
        }

        internal static string Rename(GameSession game, string name, string waitFor)
        {
            game.Command("type " + Name + " " + name);
            game.Command("click applyNameBtn");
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
                game.Command("click closeNameBtn");
                game.Command("click PlayerIconItem0002");
                game.Command("wait 1");
                game.Command("click closeDetailBtn");                      // closed and opened again: the player's own icon
                game.Command("click playerInfo");
                string screen = game.Command("screen");
                Assert.Contains("selectObj", GameSession.Part(screen, "PlayerIconItem0002", "PlayerIconItem0003"));
                Assert.Contains("labName: label \"Seawolf\"", screen);    // the title bar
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
                game.Command("click applyNameBtn");
                Assert.Contains("contentLabel: label \"Please enter a name.\"", game.WaitFor("Please enter a name.", 10));
                Assert.Contains("contentLabel: label \"You need a rename card.\"", PlayerDetailTests.Rename(game, "Seawolf", "You need a rename card."));
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
