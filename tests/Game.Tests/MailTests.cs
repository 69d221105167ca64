/*
 * Follows the welcome mail from its marker in the main city, through reading it and taking its
 * attachment, to the count in the backpack. The markers newObj, attachObj, takenObj and takeBtn
 * are checked inside the first mail item only, which tracks each state change of that one mail.
 * Reopening the mail panel afterwards checks that the taken state persists.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>Mail: from the main city the welcome mail is read and its attachment taken.</summary>
    public class MailTests
    {
        [Fact]
        public void TheWelcomeMailIsReadAndItsAttachmentTaken()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                game.EnterMainCity("7401");
                Assert.Contains("newMailObj", game.WaitFor("newMailObj", 40));

                game.Command("send PlayerPanel OnMail");
                string item = GameSession.Part(game.WaitFor("MailItem0000", 10), "MailItem0000", "uicamera");
                Assert.Contains("titleLabel: label \"Welcome, Admiral!\"", item);
                Assert.Contains("newObj", item);
                Assert.Contains("attachObj", item);
                // Before the mail is opened an attachment is marked, but no take button is shown.
                Assert.DoesNotContain("takeBtn", item);

                game.Command("send MailItem0000 OnClick");
                string screen = game.WaitFor("contentLabel: label \"Your harbour is ready. Take these supplies to start.\"", 10);
                item = GameSession.Part(screen, "MailItem0000", "uicamera");
                Assert.DoesNotContain("newObj", item);
                Assert.Contains("labName: label \"Speed-up card\"", item);
                Assert.Contains("takeBtn", item);

                // Taking adds 100 diamonds (500 → 600), 5K gold (20K → 25K) and two speed-up
                // cards.
                game.Command("send MailPanel OnTake");
                screen = game.WaitFor("labDiamond: label \"600\"", 10);
                Assert.Contains("labGold: label \"25K\"", screen);
                Assert.Contains("Speed-up card x2", screen);
                item = GameSession.Part(screen, "MailItem0000", "uicamera");
                Assert.Contains("takenObj", item);
                Assert.DoesNotContain("attachObj", item);
                Assert.DoesNotContain("takeBtn", item);

                game.Command("send MailPanel OnClose");
                // Once the mail is read and taken, the main city shows no new-mail marker.
                Assert.DoesNotContain("newMailObj", game.WaitFor("PlayerPanel", 5));
                game.Command("send PlayerPanel OnMail");
                game.WaitFor("MailItem0000", 10);
                game.Command("send MailItem0000 OnClick");
                // After reopening, the mail stays taken, with no button and no new marker.
                item = GameSession.Part(game.WaitFor("takenObj", 5), "MailItem0000", "uicamera");
                Assert.DoesNotContain("takeBtn", item);
                Assert.DoesNotContain("newObj", item);

                game.Command("send MailPanel OnClose");
                game.WaitFor("PlayerPanel", 5);
                game.Command("send PlayerPanel OnBackpack");
                screen = game.WaitFor("BackpackItem", 10);
                // The count is read from the text between the last BackpackItem before the card's
                // name and that name, so it comes from the card's own item. 7 includes the two
                // from the mail.
                int at = screen.IndexOf("name: label \"Speed-up card\"");
                Assert.Contains("num: label \"7\"", screen.Substring(screen.LastIndexOf("BackpackItem", at), at - screen.LastIndexOf("BackpackItem", at)));
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
