/*
 * Two end-to-end tests drive two client sessions against one server, which only the first session
 * starts; the second takes its HTTP port. The private test befriends two accounts and signs the
 * first session in again as one of the friends. It then opens the other friend's detail, starts a
 * chat from it and checks the line's label on both ends. The guild test first shows the tip for
 * guild chat without a guild, then creates a guild, has a second account apply and be accepted,
 * and checks that a guild line sent by the member reaches the leader. Each Quit must return 0
 * before a session signs in as another account.
 */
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
                // other starts no server of its own; taking game's port makes both clients talk to
                // the server started above.
                other.HttpPort = game.HttpPort;
                FriendPointTests.Befriend(game, "1607", "1608");
                // game quits so it can sign in again as 1608; the friendship made by Befriend has
                // to outlast this Quit for FriendItem0000 to appear later.
                Assert.Equal(0, game.Quit());
                // 1607 is put in the chat before any line is sent, so it is on the chat panel when
                // the private line arrives.
                ChatJob.OpenChat(other, "1607");
                FriendJob.OpenFriends(game, "1608");
                game.WaitFor("FriendItem0000", 10);
                // Clicking the first friend item opens that friend's detail, and its
                // TalkWithFriend opens ChatPanel for that friend.
                game.Command("click FriendItem0000");
                game.Command("send Detail TalkWithFriend");
                Assert.Contains("ChatPanel", game.WaitFor("ChatPanel", 10));
                game.Command("type " + ChatJob.Input + " Meet at dawn");
                game.Command("send ChatPanel Send");
                string line = GameSession.Part(game.WaitFor("Meet at dawn", 10), "ChatLineItem0000", "tableChannel");
                Assert.Contains("channelLabel: label \"[Private]Yousays totest1607:\"", line);   // the string table's spaces are trimmed

                // On the receiving side the same first-line slice names the sender and addresses
                // You, the mirror of the sender's label.
                line = GameSession.Part(other.WaitFor("Meet at dawn", 20), "ChatLineItem0000", "tableChannel");
                Assert.Contains("channelLabel: label \"[Private]test1608says toYou:\"", line);
                Assert.Contains("infoLabel: label \"Meet at dawn\"", line);
                Assert.Equal(0, other.Quit());
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class GuildChatTests
    {
        /// <summary>From the open guild panel, opens the chat on the guild channel.</summary>
        static void OpenGuildChat(GameSession game)
        {
            // This starts from the guild panel and returns to the player panel, so the guild panel
            // must already be open when this is called.
            game.Command("send GuildPanel ReturnBack");
            game.Command("send PlayerPanel OnChat");
            game.WaitFor("ChatPanel", 10);
            GuildChannel(game);
        }

        /// <summary>Turns the open chat to the guild channel.</summary>
        static void GuildChannel(GameSession game)
        {
            // The guild channel's toggle is clicked first, then CheckChannel is sent so the panel
            // acts on the toggled channel.
            game.Command("click GameManager/uiRoot/PanelManager/baseWindow/ChatPanel/toggleArmy");
            game.Command("send ChatPanel CheckChannel");
        }

        [Fact]
        public void AGuildLineReachesTheGuildAndNeedsAGuild()
        {
            using (var game = new GameSession())
            using (var other = new GameSession())
            {
                game.StartServer();
                other.HttpPort = game.HttpPort;
                ChatJob.OpenChat(game, "1606");
                GuildChannel(game);
                game.Command("type " + ChatJob.Input + " Anyone?");
                game.Command("send ChatPanel Send");
                // Without a guild the send is refused with this tip, and the same session is then
                // reused for other accounts after Quit.
                Assert.Contains("contentLabel: label \"Join a guild first.\"", game.WaitFor("Join a guild first.", 5));
                Assert.Equal(0, game.Quit());

                // 1605 opens the guild screen while it has no guild, waits for PageNum and creates
                // Kraken; the guild name label shows once the guild exists.
                GuildJob.OpenGuild(game, "1605", "PageNum");
                GuildJob.Create(game, "Kraken", false, "Label_GuildName: label \"Kraken\"");
                Assert.Equal(0, game.Quit());
                // 1606 sees Kraken as the first guild item and applies; appliedObj marks the
                // application.
                GuildJob.OpenGuild(game, "1606", "GuildItem0000");
                game.Command("send GuildItem0000 Join");
                game.WaitFor("appliedObj", 10);
                Assert.Equal(0, game.Quit());
                // 1605 signs in again, accepts the first applicant and waits for the join notice
                // before opening guild chat.
                GuildJob.OpenGuild(game, "1605", "Label_GuildName");
                game.Command("send GuildPanel ShowApplyList");
                game.WaitFor("GuildApplyItem0000", 10);
                game.Command("send GuildApplyItem0000 Accept");
                game.WaitFor("test1606 joined the guild.", 10);
                OpenGuildChat(game);
                GuildJob.OpenGuild(other, "1606", "Label_GuildName");   // the client learns its guild here
                OpenGuildChat(other);
                other.Command("type " + ChatJob.Input + " Ready");
                other.Command("send ChatPanel Send");
                // The sender sees its own guild line first, labelled with its name.
                Assert.Contains("channelLabel: label \"[Guild]test1606\"", GameSession.Part(other.WaitFor("Ready", 10), "ChatLineItem0000", "tableChannel"));
                string line = GameSession.Part(game.WaitFor("Ready", 20), "ChatLineItem0000", "tableChannel");
                Assert.Contains("channelLabel: label \"[Guild]test1606\"", line);
                Assert.Contains("infoLabel: label \"Ready\"", line);
                Assert.Equal(0, other.Quit());
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
