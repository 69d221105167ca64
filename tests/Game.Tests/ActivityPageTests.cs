/*
 * Checks five activity pages and the activity notice by driving a game session through text
 * commands. ActivityPage.Open performs the shared opening steps and returns the screen once a
 * page's expected text appears. ActivityPage.Number reads a label's leading integer from that
 * screen text. Each page test then sends the page's event, waits for the changed screen and
 * asserts on labels or on slices cut with GameSession.Part. Each test ends with ActivityDump.Save,
 * called under its own tag in a finally block.
 */
using System;
using Xunit;

namespace Game.Tests
{
    static class ActivityPage
    {
        /// <summary>Enters the main city, opens the activities and the page of the activity button; returns the screen once `shown` shows.</summary>
        public static string Open(GameSession game, string id, string item, string shown)
        {
            game.StartServer();
            game.EnterMainCity(id);
            game.Command("send PlayerPanel OnActivity");
            // The list item is awaited before it is clicked, so the click is sent only once that
            // item is on screen.
            game.WaitFor(item, 15);
            game.Command("click " + item);
            return game.WaitFor(shown, 10);
        }

        /// <summary>
        /// Reads the number at the start of a label's text on a screen, failing the test if the
        /// label isn't shown.
        /// </summary>
        public static int Number(string screen, string label)
        {
            // LastIndexOf takes the label's last occurrence on the screen.
            int a = screen.LastIndexOf(label + ": label \"");
            Assert.True(a >= 0, label + " not shown");
            // 9 is the length of `: label "`, so a now points at the first character of the
            // label's text.
            a += label.Length + 9;
            string text = screen.Substring(a, screen.IndexOf('"', a) - a);
            // Only the part before '/' is parsed. "120/200" gives 120, and text that isn't an
            // integer makes int.Parse throw.
            return int.Parse(text.Split('/')[0]);
        }
    }

    public class DrinkingTests
    {
        [Fact]
        public void ADrinkGivesFiftyEnergyOnceInItsWindow()
        {
            using (var game = new GameSession())
            {
                try
                {
                    string screen = ActivityPage.Open(game, "7421", "ActivityOpenItem0005", "labEnergy: label \"+50\"");
                    // The expected drink window is half of the UTC day. At 15:00 UTC hour is 12,
                    // so the label must read "12:00 - 24:00".
                    int hour = DateTime.UtcNow.Hour < 12 ? 0 : 12;
                    Assert.Contains("labTime: label \"" + hour.ToString("00") + ":00 - " + (hour + 12).ToString("00") + ":00\"", screen);
                    Assert.Contains("drinkButton", screen);
                    // The page also shows a labEnergy of "+50". Number's last match is taken here
                    // as the player's energy, which the wait below expects to be 50 higher and
                    // followed by '/'.
                    int energy = ActivityPage.Number(screen, "labEnergy");

                    game.Command("send DrinkItemGroup OnDrink");
                    // drunkObj appearing and drinkButton vanishing show that the window's one
                    // drink is used.
                    screen = game.WaitFor("drunkObj", 10);
                    screen = game.WaitFor("labEnergy: label \"" + (energy + 50) + "/", 10);
                    Assert.DoesNotContain("drinkButton", screen);
                    Assert.Equal(0, game.Quit());
                }
                finally { ActivityDump.Save(game, "drink"); }
            }
        }
    }

    public class MedalAwardTests
    {
        [Fact]
        public void TheDaysMedalAwardGivesItsPrestigeOnceAndASecondIsRefused()
        {
            using (var game = new GameSession())
            {
                try
                {
                    string screen = ActivityPage.Open(game, "7422", "ActivityOpenItem0010", "labPrestige: label \"+50\"");
                    Assert.Contains("awardButton", screen);

                    game.Command("send AwardMedalItemGroup OnAward");
                    // The prestige tip is awaited first, then awardedObj, whose screen must no
                    // longer have the award button.
                    screen = game.WaitFor("Prestige+50", 10);
                    screen = game.WaitFor("awardedObj", 10);
                    Assert.DoesNotContain("awardButton", screen);

                    // The second award is sent anyway and must be answered by the already-claimed
                    // tip.
                    game.Command("send AwardMedalItemGroup OnAward");
                    screen = game.WaitFor("Reward already claimed.", 10);
                    Assert.Equal(0, game.Quit());
                }
                finally { ActivityDump.Save(game, "medal"); }
            }
        }
    }

    public class SevenDayBoxTests
    {
        [Fact]
        public void TheFirstDaysDiscountBuysABoxThatWantsItsKey()
        {
            using (var game = new GameSession())
            {
                try
                {
                    // labBronze reads "0/0" before any purchase, so the open below must be refused
                    // with the no-boxes tip.
                    string screen = ActivityPage.Open(game, "7423", "ActivityOpenItem0011", "labBronze: label \"0/0\"");
                    game.Command("send OpenBoxItemGroup OnOpen 3");
                    screen = game.WaitFor("No boxes left.", 10);

                    game.Command("click ActivityOpenItem0000");
                    screen = game.WaitFor("SevenDayRewardItem0006", 10);
                    // Day 1's discount price is 20 diamonds. The wait for 480 below shows that
                    // exactly that was spent.
                    Assert.Contains("buyDimLabel: label \"20\"", GameSession.Part(screen, "SevenDayRewardItem0000", "SevenDayRewardItem0001"));
                    game.Command("send SevenDayRewardItem0000 OnBuyReward");
                    screen = game.WaitFor("labDiamond: label \"480\"", 10);
                    Assert.Contains("buyEndObj", GameSession.Part(screen, "SevenDayRewardItem0000", "SevenDayRewardItem0001"));

                    game.Command("click ActivityOpenItem0011");
                    // After the purchase the bronze label reads "1/0": one box, no key. Opening it
                    // is refused, and the count stays the same.
                    screen = game.WaitFor("labBronze: label \"1/0\"", 10);
                    game.Command("send OpenBoxItemGroup OnOpen 3");
                    screen = game.WaitFor("No keys left.", 10);
                    Assert.Contains("labBronze: label \"1/0\"", screen);
                    Assert.Equal(0, game.Quit());
                }
                finally { ActivityDump.Save(game, "box"); }
            }
        }
    }

    public class TurntableTests
    {
        [Fact]
        public void TheFreeTurnThenAPaidOneAndTenRefusedForTooFewDiamonds()
        {
            using (var game = new GameSession())
            {
                try
                {
                    string screen = ActivityPage.Open(game, "7424", "ActivityOpenItem0012", "SuperNum: label \"1000\"");
                    Assert.Contains("Turn13", screen);
                    // The slice from CostNum to SuperNum holds the cost text, which is "x1" while
                    // the day's free turn is still unused.
                    Assert.Contains("x1\"", GameSession.Part(screen, "CostNum", "SuperNum"));

                    game.Command("send TurntableItemGroup OnStart");     // the day's free turn
                    // Once the free turn is spent the cost label shows the 100-diamond price.
                    screen = game.WaitFor("CostNum: label \"[b]100\"", 10);
                    game.Command("wait 14");

                    game.Command("send TurntableItemGroup StartForTen");  // 1000 diamonds: too few, the recharge tip
                    screen = game.WaitFor("RechargeTip", 10);

                    game.Command("send TurntableItemGroup OnStart");     // 100 diamonds, the jackpot grows by 10
                    screen = game.WaitFor("SuperNum: label \"1010\"", 10);
                    game.Command("wait 14");
                    // The screen command prints the current screen, which is read once the wait
                    // has passed.
                    screen = game.Command("screen");
                    int diamonds = ActivityPage.Number(screen, "NowNum");
                    Assert.Contains(diamonds, new[] { 400, 420, 450, 500 });      // 100 paid, and the place's diamonds if it gave any
                    // AllOutput holds the session's whole output, so an exception printed at any
                    // step fails the test.
                    Assert.DoesNotContain("Exception", game.AllOutput);
                    Assert.Equal(0, game.Quit());
                }
                finally { ActivityDump.Save(game, "turn"); }
            }
        }
    }

    public class ActivityNoticeTests
    {
        [Fact]
        public void TheNoticeListsTheActivitiesWithARewardWaitingInTheirOrder()
        {
            using (var game = new GameSession())
            {
                try
                {
                    game.StartServer();
                    game.EnterMainCity("7425");
                    // The notice is reached through the options panel, which is awaited before its
                    // OnNotice is sent.
                    game.Command("send PlayerPanel OnShowOption");
                    game.WaitFor("SystemOptionPanel", 10);
                    game.Command("send SystemOptionPanel OnNotice");
                    // Waiting for the third item means the first two items each have a next marker
                    // to end their slice.
                    string screen = game.WaitFor("ActivityItem0002", 10);
                    Assert.Contains("labTitle: label \"Seven-day login\"", GameSession.Part(screen, "ActivityItem0000", "ActivityItem0001"));
                    Assert.Contains("labContext: label \"A drink gives 50 energy now.\"", GameSession.Part(screen, "ActivityItem0001", "ActivityItem0002"));
                    // The third item is sliced from its marker to the end of the screen.
                    Assert.Contains("labTitle: label \"Monthly sign-in\"", screen.Substring(screen.IndexOf("ActivityItem0002")));
                    Assert.Equal(0, game.Quit());
                }
                finally { ActivityDump.Save(game, "notice"); }
            }
        }
    }
}
