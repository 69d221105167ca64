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
                game.WaitFor("ActivityOpenItem0006", 15);
                game.Command("click ActivityOpenItem0006");      // the player level's tiers: level 1 reached
                string screen = game.WaitFor("labTier: label \"1\"", 10);
                Assert.Contains("claimButton", screen);
                Assert.Contains("labDiamond: label \"500\"", screen);

                game.Command("send ActivityPanel OnClaim");
                screen = game.WaitFor("labTier: label \"5\"", 10);       // taken: the next tier, level 5, not reached
                Assert.Contains("labDiamond: label \"520\"", screen);
                Assert.DoesNotContain("claimButton", GameSession.Part(screen, "rewardView", "rewardGrid") + "");

                game.Command("send ActivityPanel OnClaim");
                screen = game.WaitFor("Not claimable yet.", 5);
                Assert.Contains("labDiamond: label \"520\"", screen);
                System.IO.File.WriteAllText("/tmp/w18/tier.txt", game.AllOutput);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
