/*
 * Drives two accounts, 1601 and 1602, through the headless player against one server. Befriend
 * makes them friends: a sends the request from the add page and b agrees from the apply list, each
 * in its own player run ended by Quit. The test then has 1602 give to every friend, earn 10 friend
 * points and spend them in the shop. 1601 then takes the gift and gives one back, and 1602 finally
 * takes its own gift with GetAll. WaitFor only returns the last screen, so the assertion after it
 * is what fails when the text never shows.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>Friend points: friends give each other energy (the giver earns friend points, the taker gains energy) and spend the points in the friend shop.</summary>
    public class FriendPointTests
    {
        /// <summary>The first player (the other only one on the server) asks the second, who agrees.</summary>
        internal static void Befriend(GameSession game, string a, string b)
        {
            // Entering b's main city first puts a second account on the server, so a's add page
            // can list it as FriendItem0000.
            game.EnterMainCity(b);
            // Quit returns the player's exit code, and 0 means this run ended normally before the
            // next account logs in.
            Assert.Equal(0, game.Quit());
            FriendJob.OpenFriends(game, a);
            game.Command("send FriendsPanel CheckAdd");
            game.WaitFor("FriendItem0000", 10);
            game.Command("send FriendItem0000 AddFriend");
            game.WaitFor("Friend request sent.", 10);
            Assert.Equal(0, game.Quit());
            FriendJob.OpenFriends(game, b);
            game.Command("send FriendsPanel CheckApplyList");
            game.WaitFor("Type_Applylist", 10);
            game.Command("send FriendItem0000 Agree");
            game.Command("wait 1");
            game.Command("send FriendsPanel CheckFriendList");
            // Btn_Give only shows on a friend row, so this ends once the agreement has reached b's
            // list.
            game.WaitFor("Btn_Give", 10);
        }

        [Fact]
        public void GiftsGivenEarnPointsSpentInTheShopAndGiftsTakenAddEnergy()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                Befriend(game, "1601", "1602");
                game.Command("send FriendsPanel GiveAll");
                // Btn_Has replaces the give button once the gift is sent, and the giver then holds
                // 10 points.
                Assert.Contains("label_point: label \"10\"", game.WaitFor("Btn_Has", 10));
                game.Command("send FriendsPanel ShowFriendShop");
                // Part cuts the screen from the first goods row to the second, so the name check
                // is about item 0000 alone.
                Assert.Contains("Label_Name: label \"Speed-up card\"", GameSession.Part(game.WaitFor("FriendGoodsItem0000", 10), "FriendGoodsItem0000", "FriendGoodsItem0001"));
                game.Command("send FriendGoodsItem0000 Buy");
                // Buying the first good spends all 10 points.
                Assert.Contains("label_point: label \"0\"", game.WaitFor("label_point: label \"0\"", 10));
                game.Command("send FriendGoodsItem0001 Buy");
                // At 0 points the second good is refused with the shared resource tip.
                Assert.Contains("contentLabel: label \"Not enough resources.\"", game.WaitFor("Not enough resources.", 10));
                Assert.Equal(0, game.Quit());

                FriendJob.OpenFriends(game, "1601");
                // Cutting the screen at label_Count keeps the check to the first friend row, which
                // is 1602's.
                Assert.Contains("Btn_Get", GameSession.Part(game.WaitFor("Btn_Get", 10), "FriendItem0000", "label_Count"));
                game.Command("send FriendItem0000 Get");
                // One gift taken counts 1 of 20, and energy then reads 63 against 62.
                string screen = game.WaitFor("label_Get: label \"1/20\"", 10);
                Assert.Contains("labEnergy: label \"63/62\"", screen);
                // Once taken, that row's get button is gone.
                Assert.DoesNotContain("Btn_Get", GameSession.Part(screen, "FriendItem0000", "label_Count"));
                game.Command("send FriendItem0000 Give");
                Assert.Contains("label_point: label \"10\"", game.WaitFor("Btn_Has", 10));
                Assert.Equal(0, game.Quit());

                FriendJob.OpenFriends(game, "1602");
                game.WaitFor("Btn_Get", 10);
                // GetAll takes 1601's returned gift with one command, with the same 1/20 and 63/62
                // results.
                game.Command("send FriendsPanel GetAll");
                Assert.Contains("labEnergy: label \"63/62\"", game.WaitFor("label_Get: label \"1/20\"", 10));
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
