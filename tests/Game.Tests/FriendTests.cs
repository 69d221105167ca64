/*
 * FriendJob holds the steps the friend tests share. OpenFriends logs an account in to the main
 * city and opens the friend panel. SearchAndAdd types a code on the add page, searches, and sends
 * a request to the first row found, unless the awaited tip starts with "No such". FriendTests has
 * 7612 ask 7611 and 7611 agree, then checks that both lists show one friend of 200 and that
 * searching again gives the already-friends tip. FriendErrorTests checks the tips for an unknown
 * code and for one's own code, which is read from the add page's label_Id.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    /// <summary>Friends: from the main city a player asks another to be friends, the other agrees, both see each other in the friend list.</summary>
    static class FriendJob
    {
        /// <summary>Enters the main city as account id and opens the friends; returns the screen.</summary>
        public static string OpenFriends(GameSession game, string id)
        {
            game.EnterMainCity(id);
            game.Command("send PlayerPanel OnFriend");
            // label_Count, the friend count, shows once the panel is open; the returned screen is
            // WaitFor's last one even if it never showed.
            return game.WaitFor("label_Count", 10);
        }

        /// <summary>On the add page, searches the code typed and asks that player; returns the screen once it shows `waitFor`.</summary>
        public static string SearchAndAdd(GameSession game, string code, string waitFor)
        {
            game.Command("type InputId " + code);
            game.Command("send FriendsPanel SearchFriend");
            // A "No such" search finds no row, so both the row check and the request are skipped;
            // the two lines test the same condition.
            if (!waitFor.StartsWith("No such")) Assert.Contains("FriendItem0000", game.WaitFor("FriendItem0000", 10));
            if (!waitFor.StartsWith("No such")) game.Command("send FriendItem0000 AddFriend");
            return game.WaitFor(waitFor, 10);
        }
    }

    public class FriendTests
    {
        [Fact]
        public void ARequestAgreedMakesBothPlayersFriends()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                FriendJob.OpenFriends(game, "7611");
                game.Command("send FriendsPanel CheckAdd");
                // Groups[1] holds the digits of 7611's own code from label_Id; it is empty when
                // the label is missing.
                string code = Regex.Match(game.WaitFor("label_Id", 10), "label_Id: label \"(\\d+)\"").Groups[1].Value;
                Assert.Equal(0, game.Quit());

                // A new account starts with 0 friends of the 200 allowed.
                Assert.Contains("label_Count: label \"0/200\"", FriendJob.OpenFriends(game, "7612"));
                game.Command("send FriendsPanel CheckAdd");
                // Part cuts the screen at label_Count, so this checks the first found row, 7611's.
                Assert.Contains("label_name: label \"test7611\"", GameSession.Part(game.WaitFor("FriendItem0000", 10), "FriendItem0000", "label_Count"));
                game.Command("send FriendItem0000 AddFriend");
                Assert.Contains("contentLabel: label \"Friend request sent.\"", game.WaitFor("Friend request sent.", 10));
                Assert.Equal(0, game.Quit());

                FriendJob.OpenFriends(game, "7611");
                game.Command("send FriendsPanel CheckApplyList");
                // 7612's request is the first row of the apply list.
                string item = GameSession.Part(game.WaitFor("Type_Applylist", 10), "FriendItem0000", "label_Count");
                Assert.Contains("label_name: label \"test7612\"", item);
                game.Command("send FriendItem0000 Agree");
                // One second of frames runs after Agree before the friend list is opened.
                game.Command("wait 1");
                game.Command("send FriendsPanel CheckFriendList");
                string screen = game.WaitFor("Type_Give", 10);
                Assert.Contains("label_name: label \"test7612\"", GameSession.Part(screen, "FriendItem0000", "label_Count"));
                // After agreeing, 7611's count rises to 1 of 200.
                Assert.Contains("label_Count: label \"1/200\"", screen);
                Assert.Equal(0, game.Quit());

                screen = FriendJob.OpenFriends(game, "7612");
                // The rows are waited for again, since OpenFriends returns as soon as label_Count
                // shows.
                screen = game.WaitFor("FriendItem0000", 10);
                Assert.Contains("label_name: label \"test7611\"", GameSession.Part(screen, "FriendItem0000", "label_Count"));
                Assert.Contains("label_Count: label \"1/200\"", screen);
                game.Command("send FriendsPanel CheckAdd");
                // With the two already friends, searching 7611's code again ends in this tip
                // rather than a new request.
                Assert.Contains("contentLabel: label \"You are already friends.\"", FriendJob.SearchAndAdd(game, code, "You are already friends."));
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class FriendErrorTests
    {
        [Fact]
        public void AnUnknownCodeAndOnesOwnCodeShowTheirTips()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                FriendJob.OpenFriends(game, "7613");
                game.Command("send FriendsPanel CheckAdd");
                string code = Regex.Match(game.WaitFor("label_Id", 10), "label_Id: label \"(\\d+)\"").Groups[1].Value;
                // The code 999 matches no player, so SearchAndAdd only searches and waits for the
                // tip.
                Assert.Contains("contentLabel: label \"No such player.\"", FriendJob.SearchAndAdd(game, "999", "No such player."));
                // Searching one's own code finds a row, and asking it gives the self tip.
                Assert.Contains("contentLabel: label \"You cannot add yourself.\"", FriendJob.SearchAndAdd(game, code, "You cannot add yourself."));
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
