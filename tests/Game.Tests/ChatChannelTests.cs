using Xunit;

namespace Game.Tests
{
    /// <summary>Chat channels: a private line to a friend, started from the friend's detail, reaches that friend.</summary>
    public class ChatChannelTests
    {
        [Fact]
        public void APrivateLineReachesTheFriendItIsFor()
        {
            using (var game = new GameSession())
            using (var other = new GameSession())
            {
                game.StartServer("--level 9");
                other.HttpPort = game.HttpPort;
                FriendPointTests.Befriend(game, "1607", "1608");
                Assert.Equal(0, game.Quit());
                ChatJob.OpenChat(other, "1607");
                FriendJob.OpenFriends(game, "1608");
                game.WaitFor("FriendItem0000", 10);
                game.Command("click FriendItem0000");
                game.Command("send Detail TalkWithFriend");
                Assert.Contains("ChatPanel", game.WaitFor("ChatPanel", 10));
                game.Command("type " + ChatJob.Input + " Meet at dawn");
                game.Command("send ChatPanel Send");
                string line = GameSession.Part(game.WaitFor("Meet at dawn", 10), "ChatLineItem0000", "tableChannel");
                Assert.Contains("channelLabel: label \"[Private]Yousays totest1607:\"", line);   // the string table's spaces are trimmed

                line = GameSession.Part(other.WaitFor("Meet at dawn", 20), "ChatLineItem0000", "tableChannel");
                Assert.Contains("channelLabel: label \"[Private]test1608says toYou:\"", line);
                Assert.Contains("infoLabel: label \"Meet at dawn\"", line);
                Assert.Equal(0, other.Quit());
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
