/*
 * Each of the five tests starts a server, enters the main city with its own argument and drives
 * one reward panel by sending messages, then checks labels in the screen text. Each wraps its
 * steps in try/finally, so ActivityDump writes the whole session output whether the test passes or
 * fails. The asserted numbers are fixed expectations of the game's reward data, not values
 * computed here.
 */
using System;
using Xunit;

namespace Game.Tests
{
    /// <summary>Writes a session's output where a failed run can be read.</summary>
    static class ActivityDump
    {
        /// <summary>
        /// Writes to w18-NAME.txt in the temp folder, replacing any earlier file of that name. Any
        /// exception is swallowed, because this runs in a finally, where a thrown exception would
        /// replace the test's own failure.
        /// </summary>
        public static void Save(GameSession game, string name)
        {
            try { System.IO.File.WriteAllText(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "w18-" + name + ".txt"), game.AllOutput); } catch (Exception) { }
        }
    }

    public class MonthCheckTests
    {
        [Fact]
        public void TheSignInPanelChecksInTodayOnceForTheDaysReward()
        {
            using (var game = new GameSession())
            {
                try
                {
                    game.StartServer();
                    game.EnterMainCity("7412");
                    game.Command("send PlayerPanel OnShowOnLineReward");
                    string screen = game.WaitFor("label_count: label \"1K\"", 15);      // day 1 of the month: 1000 gold
                    Assert.Contains("AttendanceButton", screen);

                    game.Command("send monthCheckItem OnClick");
                    // The gold label reaching 21K is the sign that the check-in went through; the
                    // button's absence below confirms it.
                    screen = game.WaitFor("labGold: label \"21K\"", 10);
                    Assert.DoesNotContain("AttendanceButton", screen);
                    Assert.Contains("State", GameSession.Part(screen, "monthCheckItem", "MoneyTable"));     // the day shows checked

                    game.Command("send monthCheckItem OnClick");       // checked today: no second check-in
                    // Two seconds of frames give a second check-in, if one were granted, time to
                    // change the gold before the screen is read.
                    game.Command("wait 2");
                    screen = game.Command("screen");
                    Assert.Contains("labGold: label \"21K\"", screen);
                    Assert.Equal(0, game.Quit());
                }
                finally { ActivityDump.Save(game, "month"); }
            }
        }
    }

    public class ActiveRewardTests
    {
        [Fact]
        public void AMissionRewardTakenGivesTenPointsAndTheFirstTierIsClaimed()
        {
            using (var game = new GameSession())
            {
                try
                {
                    game.StartServer();
                    game.EnterMainCity("7413");
                    game.Command("send PlayerPanel ShowActiveRrewardPanel");
                    // With no points yet, the first tier needs 10 points and shows no claim
                    // button.
                    string screen = game.WaitFor("labNeed: label \"10\"", 15);
                    Assert.Contains("labValue: label \"0\"", screen);
                    Assert.DoesNotContain("claimButton", screen);
                    game.Command("send ActiveRrewardPanel OnClose");

                    game.Command("send PlayerPanel OnMissionMain");
                    game.WaitFor("MissionItem0000", 10);
                    game.Command("send MissionPanel OnMain");
                    // Taking the first main mission's reward is what raises the activity points to
                    // the 10 checked below.
                    game.Command("send MissionItem0000 Award");
                    game.WaitFor("Exp book x1", 10);
                    game.Command("send MissionPanel OnClose");
                    // The panel is reopened only after PlayerPanel is back, so
                    // ShowActiveRrewardPanel reaches a live object.
                    game.WaitFor("PlayerPanel", 5);

                    game.Command("send PlayerPanel ShowActiveRrewardPanel");
                    screen = game.WaitFor("labValue: label \"10\"", 15);
                    Assert.Contains("claimButton", screen);
                    game.Command("send ActiveRrewardPanel OnClaim");
                    screen = game.WaitFor("labNeed: label \"30\"", 10);       // taken: the next tier, 30 points
                    Assert.Contains("labDiamond: label \"520\"", screen);
                    Assert.DoesNotContain("claimButton", screen);
                    Assert.Equal(0, game.Quit());
                }
                finally { ActivityDump.Save(game, "active"); }
            }
        }
    }

    public class GiftCodeTests
    {
        [Fact]
        public void AHeldCodeGivesItsRewardOnceAndAWrongCodeIsRefused()
        {
            using (var game = new GameSession())
            {
                try
                {
                    game.StartServer();
                    game.EnterMainCity("7414");
                    game.Command("send PlayerPanel OnShowOption");
                    game.WaitFor("SystemOptionPanel", 10);
                    game.Command("send SystemOptionPanel OnGiftPackage");
                    // A code the server does not hold is tried first and must be refused before
                    // the real code is used.
                    game.Command("type exchangeInput NOSUCHCODE");
                    game.Command("send giftPackage Exchange");
                    string screen = game.WaitFor("Wrong code.", 10);

                    game.Command("type exchangeInput WELCOME2026");
                    game.Command("send giftPackage Exchange");
                    screen = game.WaitFor("Code redeemed.", 10);
                    screen = game.WaitFor("labDiamond: label \"600\"", 10);

                    // Redeeming the same code again must be refused, and the diamonds must stay at
                    // 600.
                    game.Command("send giftPackage Exchange");
                    screen = game.WaitFor("Code already used.", 10);
                    Assert.Contains("labDiamond: label \"600\"", screen);
                    Assert.Equal(0, game.Quit());
                }
                finally { ActivityDump.Save(game, "gift"); }
            }
        }
    }

    public class VipExpBonusTests
    {
        [Fact]
        public void TheDaysVipExpIsClaimedOnce()
        {
            using (var game = new GameSession())
            {
                try
                {
                    game.StartServer();
                    game.EnterMainCity("7415");
                    game.Command("send PlayerPanel OnActivity");
                    game.WaitFor("ActivityOpenItem0014", 15);
                    // Uses click rather than send, so the item must be active and enabled or the
                    // command reports an error.
                    game.Command("click ActivityOpenItem0014");
                    string screen = game.WaitFor("labDayExp: label \"10\"", 10);
                    Assert.Contains("labVip: label \"VIP0\"", screen);
                    Assert.Contains("claimBtn", screen);

                    game.Command("send VipExpItem OnClaim");
                    screen = game.WaitFor("disClaimBtn", 10);
                    // The colon limits the match to a claimBtn line that shows content, because
                    // the screen prints "name: content" only when there is some.
                    Assert.DoesNotContain("claimBtn:", screen);
                    Assert.Equal(0, game.Quit());
                }
                finally { ActivityDump.Save(game, "vipexp"); }
            }
        }
    }

    public class FirstPurchaseTests
    {
        [Fact]
        public void TheFirstPurchaseRewardIsRefusedWithoutARecharge()
        {
            using (var game = new GameSession())
            {
                try
                {
                    game.StartServer();
                    game.EnterMainCity("7416");
                    game.Command("send PlayerPanel OnActivity");
                    game.WaitFor("ActivityOpenItem0013", 15);
                    game.Command("click ActivityOpenItem0013");
                    string screen = game.WaitFor("PurchaseFristRewardItem", 10);
                    Assert.Contains("GoToBtn", screen);

                    // Without a recharge, the reward request must be refused and the diamonds must
                    // stay at 500.
                    game.Command("send PurchaseFristItemGroup GetReward");
                    screen = game.WaitFor("Not claimable yet.", 10);
                    Assert.Contains("labDiamond: label \"500\"", screen);
                    Assert.Equal(0, game.Quit());
                }
                finally { ActivityDump.Save(game, "first"); }
            }
        }
    }
}
