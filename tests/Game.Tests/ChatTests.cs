/*
 * ChatJob holds the chat input's path and a helper that signs in and opens the chat, and the
 * channel tests use it too. One test sends a world message between two accounts on a level 9
 * server and checks both ends. The other runs on a server started without a level and checks the
 * empty-message tip and then the level gate tip.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>Chat: a world message typed in the main city's chat reaches another player online on the same server.</summary>
    static class ChatJob
    {
        /// <summary>
        /// Full path to the chat's text field; tests type into it with "type " + Input + the
        /// message.
        /// </summary>
        public const string Input = "GameManager/uiRoot/PanelManager/baseWindow/ChatPanel/input";

        /// <summary>Enters the main city as account id and opens the chat.</summary>
        public static void OpenChat(GameSession game, string id)
        {
            game.EnterMainCity(id);
            game.Command("send PlayerPanel OnChat");
            // OpenChat returns only once ChatPanel shows, so callers can type at once.
            Assert.Contains("ChatPanel", game.WaitFor("ChatPanel", 10));
        }
    }

    public class ChatTests
    {
        [Fact]
        public void AWorldMessageIsSeenByAnotherPlayerWithTheSendersName()
        {
            using (var game = new GameSession())
            using (var other = new GameSession())
            {
                game.StartServer("--level 9");           // world chat opens at level 9
                other.HttpPort = game.HttpPort;
                // other signs in and sits in the chat before game sends, so it is online to
                // receive the message.
                ChatJob.OpenChat(other, "7601");
                ChatJob.OpenChat(game, "7602");
                game.Command("type " + ChatJob.Input + " Ahoy there");
                game.Command("send ChatPanel Send");
                string line = GameSession.Part(game.WaitFor("Ahoy there", 10), "ChatLineItem0000", "tableChannel");
                Assert.Contains("channelLabel: label \"[World]test7602\"", line);
                // After a send the input field is cleared, which shows as an empty input on the
                // screen.
                Assert.Contains("input: input \"\"", game.Command("screen"));

                line = GameSession.Part(other.WaitFor("Ahoy there", 20), "ChatLineItem0000", "tableChannel");
                Assert.Contains("channelLabel: label \"[World]test7602\"", line);
                Assert.Contains("infoLabel: label \"Ahoy there\"", line);
                Assert.Equal(0, other.Quit());
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class ChatErrorTests
    {
        [Fact]
        public void AnEmptyMessageAndAPlayerBelowLevelNineShowTheirTips()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                ChatJob.OpenChat(game, "7603");
                // Nothing has been typed yet, so this send hits the empty-message tip.
                game.Command("send ChatPanel Send");
                Assert.Contains("contentLabel: label \"The message is empty.\"", game.WaitFor("The message is empty.", 5));
                game.Command("type " + ChatJob.Input + " Hello");
                game.Command("send ChatPanel Send");
                string screen = game.WaitFor("Chat opens at level 9.", 5);
                Assert.Contains("contentLabel: label \"Chat opens at level 9.\"", screen);
                // The refused message adds no chat line to the screen.
                Assert.DoesNotContain("ChatLineItem0000", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
