/*
 * Drives a game session through text commands to check three activities: the regression seven-day
 * reward, the captain recruitment record and the main city's next-day reward countdown. Each test
 * starts a server, enters the main city under its own player id, sends panel events, and asserts
 * on the screen text returned by WaitFor or printed by the screen command. Each test calls
 * ActivityDump.Save with its own tag in a finally block, so the call runs whether the asserts pass
 * or throw, before the using block disposes the session.
 */
using System;
using Xunit;

namespace Game.Tests
{
    public class RegressionRewardTests
    {
        [Fact]
        public void TheFirstRegressionDayIsTakenOnceAndTheSecondWaits()
        {
            // The try sits inside the using block, so the finally's dump call still has a live
            // session.
            using (var game = new GameSession())
            {
                try
                {
                    game.StartServer();
                    game.EnterMainCity("7417");
                    game.Command("send PlayerPanel OnGrowUpActivity");
                    // The wait is on the seventh item (0006), so every day's item is on screen
                    // before the slices below are cut.
                    string screen = game.WaitFor("RegressionSevenDayRewardItem0006", 15);
                    // Part cuts the screen from day 1's marker to day 2's, so these asserts see
                    // only the first day's buttons.
                    string day1 = GameSession.Part(screen, "RegressionSevenDayRewardItem0000", "RegressionSevenDayRewardItem0001");
                    Assert.Contains("buttonGet", day1);
                    Assert.Contains("buttonLock", GameSession.Part(screen, "RegressionSevenDayRewardItem0001", "RegressionSevenDayRewardItem0002"));

                    game.Command("send RegressionSevenDayRewardItem0000 OnClaimReward");
                    screen = game.WaitFor("labDiamond: label \"550\"", 10);
                    // The wait for buttonGot comes after the diamond wait because each WaitFor
                    // returns only the screen it matched. The later screen is the one that must no
                    // longer hold day 1's buttonGet.
                    screen = game.WaitFor("buttonGot", 10);
                    Assert.DoesNotContain("buttonGet", GameSession.Part(screen, "RegressionSevenDayRewardItem0000", "RegressionSevenDayRewardItem0001"));
                    Assert.Equal(0, game.Quit());
                }
                finally { ActivityDump.Save(game, "regression"); }
            }
        }
    }

    public class CaptainRecordTests
    {
        [Fact]
        public void TheActivityListsRecordRecruitsForGoldAndTenForDiamondsAndIsRefreshed()
        {
            using (var game = new GameSession())
            {
                try
                {
                    game.StartServer();
                    game.EnterMainCity("7418");
                    game.Command("send PlayerPanel OnActivity");
                    // The last list item (0015) is awaited before the click, so the whole list is
                    // on screen when the click is sent.
                    game.WaitFor("ActivityOpenItem0015", 15);
                    game.Command("click ActivityOpenItem0015");                      // the list's Captain recruitment: the school's record
                    // labGoldNum counts the gold recruits left. It is 3 here, and the gold recruit
                    // below brings it to 2.
                    string screen = game.WaitFor("labGoldNum: label \"3\"", 10);
                    Assert.Contains("labDiamondPriceTen: label \"450\"", screen);

                    game.Command("send captainRecordItemGroup OnGoldRecruit");       // 10K gold: a captain's pieces
                    screen = game.WaitFor("labGoldNum: label \"2\"", 10);
                    // The slice from AddCaptainPieceTip to labCount holds the tip that names the
                    // pieces given.
                    Assert.Contains("piece\"", GameSession.Part(screen, "AddCaptainPieceTip", "labCount"));

                    game.Command("send captainRecordItemGroup OnRecruitTen");        // 450 diamonds: ten recruits
                    screen = game.WaitFor(" piece x", 10);

                    game.Command("send captainRecordItemGroup OnRefreshRecord");     // 20 diamonds each: 50, 30, then 10 left
                    game.Command("send captainRecordItemGroup OnRefreshRecord");
                    game.Command("wait 1");
                    game.Command("send captainRecordItemGroup OnRefreshRecord");
                    screen = game.WaitFor("Not enough diamonds.", 10);
                    // Closing SchoolPanel and then ActivityPanel leads back to the screen whose
                    // labDiamond and labGold show what all the spending left.
                    game.Command("send SchoolPanel OnClose");
                    game.WaitFor("ActivityPanel", 10);
                    game.Command("send ActivityPanel OnClose");
                    screen = game.WaitFor("labDiamond: label \"10\"", 10);
                    // 10K gold remains after the 10K gold recruit, and 10 diamonds show that the
                    // refused third refresh took nothing.
                    Assert.Contains("labGold: label \"10K\"", screen);
                    Assert.Equal(0, game.Quit());
                }
                finally { ActivityDump.Save(game, "captain"); }
            }
        }
    }

    public class NextDayRewardTests
    {
        [Fact]
        public void TheNextDayRewardsTimerCountsDownOnTheMainCity()
        {
            using (var game = new GameSession())
            {
                try
                {
                    game.StartServer();
                    game.EnterMainCity("7419");
                    game.Command("wait 2");
                    // Two readings of the getNextDayReward label, taken with a wait 3 between
                    // them, must differ if the countdown is running.
                    string first = GameSession.Label(game.Command("screen"), "getNextDayReward");
                    game.Command("wait 3");
                    string second = GameSession.Label(game.Command("screen"), "getNextDayReward");
                    // Seconds until the next UTC midnight. At 22:30:00 UTC the day has run 81000
                    // s, so left is 5400 and left / 3600 is 1, giving "01:" as the expected hour
                    // prefix.
                    int left = (int)(86400 - DateTimeOffset.UtcNow.ToUnixTimeSeconds() % 86400);
                    Assert.NotEqual(first, second);
                    Assert.Contains((left / 3600).ToString("00") + ":", second);
                    Assert.Equal(0, game.Quit());
                }
                finally { ActivityDump.Save(game, "nextday"); }
            }
        }
    }
}
