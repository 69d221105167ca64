using Xunit;

namespace Game.Tests
{
    /// <summary>Share missions: the panel lists the missions of Data/shareMission with none shared, and taking the reward before all are shared shows the code's tip.</summary>
    public class ShareMissionTests
    {
        [Fact]
        public void TheMissionsShowUnsharedAndTheRewardWaitsForAllShares()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                game.EnterMainCity("1610");
                game.Command("send PlayerPanel OnShowShareMissionPanel");
                string screen = game.WaitFor("ShareMissionItem0002", 10);
                Assert.Contains("curnums: label \"0/1\"", GameSession.Part(screen, "ShareMissionItem0000", "ShareMissionItem0001"));
                Assert.Contains("curNums: label \"0/3\"", screen);
                Assert.Contains("diaCount: label \"50\"", screen);
                game.Command("send ShareMissionPanel getReward");
                Assert.Contains("contentLabel: label \"Finish all the shares first.\"", game.WaitFor("Finish all the shares first.", 5));   // string 3540, the code's tip
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
