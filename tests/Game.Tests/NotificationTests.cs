/*
 * Drives a full client and server session to open the push notification settings, then checks the
 * first two rows: the first row's title and its switch at full, and the second row's content text.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>Notifications: the push settings list the local notifications of Data/notification, each on by default.</summary>
    public class NotificationTests
    {
        [Fact]
        public void TheSettingsListTheTablesNotifications()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                game.EnterMainCity("1609");
                game.Command("send PlayerPanel OnNotification");
                // Waiting for the second row means both rows exist before slicing. Part between
                // the two row names limits the title and slider checks to the first row.
                string screen = game.WaitFor("NotificationItem0001", 10);
                string item = GameSession.Part(screen, "NotificationItem0000", "NotificationItem0001");
                Assert.Contains("titleLabel: label \"Energy full\"", item);
                Assert.Contains("sliderSwitch: slider 1.00", item);
                Assert.Contains("contentLabel: label \"Claim your daily supply.\"", GameSession.Part(screen, "NotificationItem0001", "uicamera"));
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
