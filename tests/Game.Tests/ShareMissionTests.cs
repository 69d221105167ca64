using Xunit;

namespace Game.Tests
{
    /// <summary>Share missions on a channel with a social SDK (202, DraviTra with Facebook): the panel lists the missions of Data/shareMission, and the reward waits for all shares (the code's tip);
    /// a stage's share (the stage map's star box) and an arena fight's share, each answered with success through the SDK's callback object, count 1/1; the reward's diamonds are then taken once.</summary>
    public class ShareMissionTests
    {
        /// <summary>Shares from the open share tip; the native side answers with success.</summary>
        static void ShareWithSuccess(GameSession game)
        {
            game.Command("send TipShare OnShare");
            game.Command("wait 1");     // the share starts at the end of the frame
            Assert.Contains("Unity3D ShareApp calling...", game.AllOutput);
            game.Command("send DraviTraCallbackMessage OnGameSdkCallback {\"DraviTraChannel\":1,\"callbackType\":\"SharePicture\",\"code\":0,\"data\":\"\"}");
        }

        [Fact]
        public void EveryMissionIsDoneByASuccessfulShareAndTheRewardIsTakenOnce()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                game.PickerLogin("1610", "202");
                game.Command("send PlayerPanel OnShowShareMissionPanel");
                string screen = game.WaitFor("ShareMissionItem0001", 10);
                Assert.Contains("curnums: label \"0/1\"", GameSession.Part(screen, "ShareMissionItem0000", "ShareMissionItem0001"));
                Assert.Contains("curNums: label \"0/2\"", screen);
                Assert.Contains("diaCount: label \"50\"", screen);
                game.Command("send ShareMissionPanel getReward");
                Assert.Contains("contentLabel: label \"Finish all the shares first.\"", game.WaitFor("Finish all the shares first.", 5));   // string 3540, the code's tip

                game.Command("send ShareMissionItem0000 gotopanel");    // the stage map
                game.Command("send GuankaMapPanel OpenBox");
                game.Command("send OpenBoxItem Share");
                ShareWithSuccess(game);
                game.Command("send GuankaMapPanel ReturnBack");
                game.Command("send PlayerPanel OnArena");
                game.Command("send ArenaPlayerItem0003 Challenge");
                game.WaitFor("labWin: label \"Victory\"", 150);
                game.Command("send ArenaFightBalancePanel Share");
                ShareWithSuccess(game);
                game.Command("send ArenaFightBalancePanel ReturnBack");
                game.Command("send ArenaPanel ReturnBack");
                game.Command("send PlayerPanel OnShowShareMissionPanel");
                screen = game.WaitFor("curNums: label \"2/2\"", 10);
                Assert.Contains("curnums: label \"1/1\"", GameSession.Part(screen, "ShareMissionItem0000", "ShareMissionItem0001"));
                Assert.Contains("curnums: label \"1/1\"", GameSession.Part(screen, "ShareMissionItem0001", "diaCount"));
                string diamonds = (int.Parse(GameSession.Label(screen, "labDiamond")) + 50).ToString();   // the title bar's, and the reward's 50

                game.Command("send ShareMissionPanel getReward");
                screen = game.WaitFor("bt_isGet", 10);
                Assert.Equal(diamonds, GameSession.Label(screen, "labDiamond"));
                Assert.DoesNotContain("bt_Get", screen);
                game.Command("send ShareMissionPanel getReward");       // taken: the server gives nothing more
                game.Command("wait 2");
                Assert.Equal(diamonds, GameSession.Label(game.Command("screen"), "labDiamond"));
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
