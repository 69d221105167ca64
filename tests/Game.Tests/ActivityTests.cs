/*
 * Checks the seven-day login page, the limited level gift and the names on three button lists by
 * driving a game session through text commands. ActivityJob.OpenActivities starts the server,
 * enters the main city and opens the activities panel, returning once the seventh day is listed.
 * The tests then slice the screen between item markers with GameSession.Part, so each assert reads
 * one item. ActivityNameTests.Names pulls label texts from such a slice with a regular expression,
 * and the tests compare them in order with the expected lists.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    /// <summary>The activities: the seven-day login rewards opened from the main city, the first day's reward taken; the limited level gift's tiers.</summary>
    static class ActivityJob
    {
        /// <summary>Enters the main city and opens the activities; returns the screen once the seven days are listed.</summary>
        public static string OpenActivities(GameSession game, string id)
        {
            game.StartServer();
            game.EnterMainCity(id);
            game.Command("send PlayerPanel OnActivity");
            // Waiting for the seventh day's label means all seven day items are on screen before
            // the caller slices them.
            return game.WaitFor("dayLabel: label \"Day 7\"", 15);
        }
    }

    public class ActivityTests
    {
        [Fact]
        public void TheFirstDaysRewardIsTakenOnceIntoDiamondsAndTheBackpack()
        {
            using (var game = new GameSession())
            {
                string screen = ActivityJob.OpenActivities(game, "7401");
                Assert.Contains("nameLabel: label \"Seven-day login\"", screen);
                string day1 = GameSession.Part(screen, "SevenDayRewardItem0000", "SevenDayRewardItem0001");
                Assert.Contains("dayLabel: label \"Day 1\"", day1);
                Assert.Contains("buttonGet", day1);
                Assert.Contains("labCount: label \"x50\"", day1);
                Assert.Contains("labName: label \"Speed-up card\"", day1);
                Assert.Contains("buttonLock", GameSession.Part(screen, "SevenDayRewardItem0001", "SevenDayRewardItem0002"));
                Assert.Contains("labDiamond: label \"500\"", screen);

                game.Command("send SevenDayRewardItem0000 OnClaimReward");
                // 500 becomes 550 once day 1 is claimed.
                screen = game.WaitFor("labDiamond: label \"550\"", 10);
                day1 = GameSession.Part(screen, "SevenDayRewardItem0000", "SevenDayRewardItem0001");
                Assert.Contains("buttonGot", day1);
                Assert.DoesNotContain("buttonGet", day1);

                game.Command("send SevenDayRewardItem0000 OnClaimReward");     // taken: the button is gone, nothing more is given
                game.Command("send ActivityPanel OnClose");
                game.WaitFor("PlayerPanel", 5);
                game.Command("send PlayerPanel OnBackpack");
                screen = game.WaitFor("BackpackItem", 10);
                // The slice runs from the last BackpackItem marker before the Speed-up card's name
                // up to that name, so the num assert reads that item's own count.
                int at = screen.IndexOf("name: label \"Speed-up card\"");
                Assert.Contains("num: label \"7\"", screen.Substring(screen.LastIndexOf("BackpackItem", at), at - screen.LastIndexOf("BackpackItem", at)));
                // 550 again after the second send shows it added no diamonds.
                Assert.Contains("labDiamond: label \"550\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class ActivityErrorTests
    {
        [Fact]
        public void ALevelGiftTierNotReachedShowsItsTipAndGivesNothing()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                game.EnterMainCity("7402");
                game.Command("send PlayerPanel OnLimitActivity");
                // The third tier (0002) is awaited, so the second tier's slice has an end marker.
                string screen = game.WaitFor("LimitActivityItem0002", 15);
                Assert.Contains("labName: label \"Level gift\"", screen);
                string tier = GameSession.Part(screen, "LimitActivityItem0001", "LimitActivityItem0002");
                Assert.Contains("labProgress: label \"2: 5\"", tier);      // level 5 needed, the player is level 1
                Assert.Contains("labClaim: label \"Not reached\"", tier);
                Assert.Contains("labName: label \"Exp book\"", tier);

                game.Command("send LimitActivityItem0001 OnClaim");
                screen = game.WaitFor("Not claimable yet.", 5);
                Assert.Contains("contentLabel: label \"Not claimable yet.\"", screen);
                Assert.Contains("labClaim: label \"Not reached\"", GameSession.Part(screen, "LimitActivityItem0001", "LimitActivityItem0002"));
                // Gold still at 20K shows that the refused claim gave nothing.
                Assert.Contains("labGold: label \"20K\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class ActivityNameTests
    {
        /// <summary>The texts of the labels `label` on a screen, from the line holding `from` to the next holding `to`, in order.</summary>
        static string[] Names(string screen, string from, string to, string label)
        {
            // The required whitespace before the label stops a match on a longer name that merely
            // ends in it. Group 1 captures the text between the quotes, in screen order.
            return Regex.Matches(GameSession.Part(screen, from, to), "\\s" + label + ": label \"([^\"]*)\"").Select(m => m.Groups[1].Value).ToArray();
        }

        [Fact]
        public void EachButtonOfTheActivitiesTheLimitedActivitiesAndTheTiroPageNamesItsPage()
        {
            using (var game = new GameSession())
            {
                game.StartServer("--level 30");
                game.EnterMainCity("7403");
                game.Command("send PlayerPanel OnActivity");
                string screen = game.WaitFor("ActivityOpenItem0015", 15);
                // Assert.Equal checks both count and order: 16 names, one per item 0000 to 0015.
                Assert.Equal(new[] { "Seven-day login", "Growth fund", "Super monthly card", "VIP gifts", "Luxury monthly card", "Energy supply", "Level rewards", "Star rewards",
                    "Arena rewards", "Building rewards", "Prestige award", "Treasure boxes", "Turntable", "First recharge", "VIP experience", "Captain recruitment" },
                    Names(screen, "ActivityOpenItem0000", "groupParent", "nameLabel"));
                game.Command("send ActivityPanel OnClose");
                game.Command("send PlayerPanel OnLimitActivity");
                screen = game.WaitFor("LimitActivityButtonItem0012", 15);
                // The limited activities list 13 buttons, 0000 to 0012, which the wait above
                // covers.
                Assert.Equal(new[] { "Spring festival", "Limited buy", "Limited warship", "Limited captain", "Recharge rebate", "Score shop", "VIP weekly gift", "Energy discount",
                    "VIP daily gift", "Recharge draw", "Turntable", "Limited shop", "Level gift" }, Names(screen, "LimitActivityButtonItem0000", "activityGrid", "labName"));
                game.Command("send LimitActivityPanel OnClose");
                game.Command("send PlayerPanel OnShowSlotMachine");
                screen = game.WaitFor("TiroButtonItem0001", 15);
                // The tiro page lists two buttons, read up to timeLabel.
                Assert.Equal(new[] { "Newcomer diamonds", "Slot machine" }, Names(screen, "TiroButtonItem0000", "timeLabel", "labName"));
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
