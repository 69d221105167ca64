/*
 * Checks two activity reward pages by opening the activities panel, clicking a page's list item
 * and sending ActivityPanel OnClaim. The first test covers player level tiers; the second covers
 * headquarters tiers, then stage-star tiers. When a reached tier is claimed, its reward is added
 * and labTier moves on to the next tier. A tier not yet reached answers "Not claimable yet." and
 * leaves the resources unchanged.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>The activities' reward tiers (player level, stage stars, arena rank, headquarters level): each tier taken once reached.</summary>
    public class ActivityLevelRewardTests
    {
        [Fact]
        public void TheLevelTierReachedIsTakenOnceAndTheNextNotReachedIsRefused()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                game.EnterMainCity("7411");
                game.Command("send PlayerPanel OnActivity");
                // The item is awaited before the click, so the click is sent only once it is on
                // screen.
                game.WaitFor("ActivityOpenItem0006", 15);
                game.Command("click ActivityOpenItem0006");      // the player level's tiers: level 1 reached
                string screen = game.WaitFor("labTier: label \"1\"", 10);
                Assert.Contains("claimButton", screen);
                Assert.Contains("labDiamond: label \"500\"", screen);

                game.Command("send ActivityPanel OnClaim");
                screen = game.WaitFor("labTier: label \"5\"", 10);       // taken: the next tier, level 5, not reached
                // 500 becomes 520, so the level-1 tier gave 20 diamonds.
                Assert.Contains("labDiamond: label \"520\"", screen);
                // Appending "" turns a null slice into an empty string, which DoesNotContain can
                // take.
                Assert.DoesNotContain("claimButton", GameSession.Part(screen, "rewardView", "rewardGrid") + "");

                game.Command("send ActivityPanel OnClaim");
                screen = game.WaitFor("Not claimable yet.", 5);
                // Diamonds still at 520 show that the refused claim gave nothing.
                Assert.Contains("labDiamond: label \"520\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class ActivityBuildingRewardTests
    {
        [Fact]
        public void TheHeadquartersTierIsTakenAndTheStarTierWaitsForStars()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                game.EnterMainCity("7426");
                game.Command("send PlayerPanel OnActivity");
                game.WaitFor("ActivityOpenItem0009", 15);
                game.Command("click ActivityOpenItem0009");      // headquarters level 1 reached: 5000 steel
                string screen = game.WaitFor("labTier: label \"1\"", 10);
                Assert.Contains("labIron: label \"20K\"", screen);
                game.Command("send ActivityPanel OnClaim");
                // 20K becomes 25K, the 5000 steel of the level-1 tier, and labTier moves on to 2.
                screen = game.WaitFor("labIron: label \"25K\"", 10);
                Assert.Contains("labTier: label \"2\"", screen);

                // A second list item is clicked with the activities panel still open.
                game.Command("click ActivityOpenItem0007");      // stage stars: 3 needed, none won yet
                screen = game.WaitFor("labTier: label \"3\"", 10);
                game.Command("send ActivityPanel OnClaim");
                screen = game.WaitFor("Not claimable yet.", 5);
                // Gold at 20K shows that the refused star claim added nothing.
                Assert.Contains("labGold: label \"20K\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
