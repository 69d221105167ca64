/*
 * Crew.OpenSchool signs in, checks the captain list's 2/200 count and opens the school's captain
 * recruiting, where a basic recruit costs 2000 gold. One test recruits a captain and hires a
 * sailor, then checks the new counts, the 16K gold left and both lists. The other lets auto
 * recruiting run until the gold is short and checks the tips for too little gold and too few
 * diamonds.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>Captains and sailors: recruited in the school from the crew list, paid in gold (one class a test, so that they run side by side).</summary>
    static class Crew
    {
        /// <summary>Enters the main city, opens the captain list and from it the school's captain recruiting; returns its screen.</summary>
        public static string OpenSchool(GameSession game, string id)
        {
            Buildings.EnterMainCity(game, id);
            game.Command("send PlayerPanel OnShowCaptains");
            // A new account starts with 2 of 200 captains.
            Assert.Contains("labCount: label \"2/200\"", game.WaitFor("labCount: label \"2/200\"", 20));
            game.Command("send ManagCaptainSailorPanel OnRecruitCaptain");
            // OpenSchool returns the school screen once the basic cost shows.
            return game.WaitFor("labCost: label \"2000\"", 20);
        }
    }

    public class CrewTests
    {
        [Fact]
        public void ARecruitedCaptainAndAHiredSailorJoinTheListsForGold()
        {
            using (var game = new GameSession())
            {
                string screen = Crew.OpenSchool(game, "8501");
                Assert.Contains("labCaptainCount: label \"2/200\"", screen);

                // The primary recruit adds one captain, going from 2/200 to 3/200, and shows the
                // expected captain's name.
                game.Command("send basicItem OnPrimaryRecruit");
                screen = game.WaitFor("labCaptainCount: label \"3/200\"", 20);
                Assert.Contains("labName: label \"邓尼茨\"", screen);

                // The sailor tab starts at 4 of 200; hiring the first offered sailor makes 5 and
                // lists that sailor as recruited.
                game.Command("send SchoolPanel OnCheckSailors");
                screen = game.WaitFor("labSailorCount: label \"4/200\"", 20);
                Assert.Contains("labSailorName: label \"炮手甲\"", screen);
                game.Command("send SailorRecruitItem0000 OnHiring");
                screen = game.WaitFor("labSailorCount: label \"5/200\"", 20);
                Assert.Contains("SailorRecruitedItem0000", screen);

                // 2000 gold for the captain, 2000 for the sailor
                game.Command("send SchoolPanel OnClose");
                // 20000 less 4000 leaves 16K.
                Assert.Contains("labGold: label \"16K\"", game.WaitFor("labGold: label \"16K\"", 20));
                game.Command("send PlayerPanel OnShowCaptains");
                screen = game.WaitFor("labCount: label \"3/200\"", 20);
                Assert.Contains("labName: label \"邓尼茨\"", screen);
                game.Command("send ManagCaptainSailorPanel OnReturnBack");
                game.WaitFor("PlayerTitle", 20);
                game.Command("send PlayerPanel OnShowSailors");
                // The sailor total on the player panel matches the 5 seen in the school.
                Assert.Contains("labTotalSailors: label \"5\"", game.WaitFor("labTotalSailors: label \"5\"", 20));
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class CrewErrorTests
    {
        [Fact]
        public void AutoRecruitingStopsWhenTheGoldRunsOutAndTooFewGoldOrDiamondsShowTheirTips()
        {
            using (var game = new GameSession())
            {
                Crew.OpenSchool(game, "8502");
                // basic 2000, middle 5000, advanced 10000, basic 2000: 1000 of the 20000 gold is left
                game.Command("click autoToggle");
                // With autoToggle on, this single primary recruit keeps recruiting until the gold
                // runs short.
                game.Command("send basicItem OnPrimaryRecruit");
                string screen = game.WaitFor("CurrencyTip", 40);
                // The 4 auto recruits take the count from 2 to 6, and the toggle is off once
                // recruiting stops.
                Assert.Contains("labCaptainCount: label \"6/200\"", screen);
                Assert.Contains("autoToggle: toggle off", screen);
                // The currency tip reports the 1000 gold left.
                Assert.Contains("labCount: label \"1000\"", GameSession.Part(screen, "CurrencyTip", "staticTipInstance"));

                game.Command("send SchoolPanel OnCheckSailors");
                game.WaitFor("labSailorCount: label \"4/200\"", 20);
                game.Command("send SailorRecruitItem0000 OnHiring");
                // 1000 gold is too little for a 2000 gold sailor, so the tip shows and the count
                // stays at 4.
                screen = game.WaitFor("Not enough gold.", 20);
                Assert.Contains("contentLabel: label \"Not enough gold.\"", screen);
                Assert.Contains("labSailorCount: label \"4/200\"", screen);

                // Ten special recruits are asked for with too few diamonds, which brings up the
                // recharge tip.
                game.Command("send specialItem OnSpecialRecruitTen");
                Assert.Contains("RechargeTip", game.WaitFor("RechargeTip", 20));
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
