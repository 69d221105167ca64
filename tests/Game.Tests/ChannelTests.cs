/*
 * Tests channel logins, pays and shares. A server is started and a channel is chosen by code in
 * the picker. The test then plays the native SDK's part by sending JSON answers to the game's
 * callback objects. What the game asks of the native side is read from output lines such as
 * "Unity3D login calling...". A login test starts the login, sends the SDK's answer, then
 * StartGame, and checks the name label with its channel prefix. Pay tests press a recharge item,
 * answer it, and check that the diamonds stay at 500. Share tests expect "Sharing failed."
 * ChannelRuleTests works in-process on the picker and the static channel, and puts the channel
 * back afterwards.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>Channel SDKs: a login through the channel chosen in the picker, a pay and a share; the native side answers through `send` to its callback object (one class a test, so that they run side by side).</summary>
    static class ChannelJob
    {
        /// <summary>Starts the server (with serverArgs) and the picker, and chooses the channel.</summary>
        public static void Choose(GameSession game, string channel, string serverArgs = "")
        {
            // The server starts first, and the picker then starts with the channel code, which
            // decides which SDK wrapper the game uses.
            game.StartServer(serverArgs);
            game.StartPicker(channel);
        }

        /// <summary>Chooses the channel in the picker and starts the StartPanel's login; the channel's wrapper calls its native side.</summary>
        public static void StartLogin(GameSession game, string channel, string serverArgs = "")
        {
            Choose(game, channel, serverArgs);
            game.Command("send StartPanel ToLogin");
            // The wrapper's call to its native side shows up only as this output line, so its
            // presence shows the login was handed on.
            Assert.Contains("Unity3D login calling...", game.AllOutput);
        }

        /// <summary>The Tencent SDK reports a login with the user's openId and asks the person's info; StartGame logs in with it; returns the main city's screen.</summary>
        public static string EnterAsTencentUser(GameSession game, string openId)
        {
            // Imitates the SDK's successful login (code 0) with openId and session fields; only
            // openId is checked later, as part of the name label.
            game.Command("send TencentGameSdkManager OnTencentGameSdkCallback {\"callbackType\":\"Login\",\"code\":0,\"data\":{\"openId\":\"" + openId + "\",\"openKey\":\"k\",\"sessionId\":\"s\",\"sessionType\":\"t\",\"pf\":\"p\",\"pfKey\":\"pk\",\"platform\":2,\"pay_token\":\"pt\",\"access_token\":\"at\"}}");
            // After this login answer the game asks the native side for the person's info.
            Assert.Contains("Unity3D getPersonInfo calling...", game.AllOutput);
            game.Command("send StartPanel StartGame");
            return game.WaitFor("PlayerTitle", 60);
        }

        /// <summary>After a pay was started: the Tencent SDK was called; its failed answer shows "Payment failed." and the diamonds stay 500; returns that screen.</summary>
        public static string FailTencentPay(GameSession game)
        {
            Assert.Contains("Unity3D pay calling...", game.AllOutput);
            // code -1 is the failed pay answer; the tip appears and no diamonds are credited.
            game.Command("send TencentGameSdkManager OnTencentGameSdkCallback {\"callbackType\":\"Pay\",\"code\":-1,\"data\":1}");
            string screen = game.WaitFor("Payment failed.", 20);
            Assert.Contains("contentLabel: label \"Payment failed.\"", screen);
            Assert.Contains("labDiamond: label \"500\"", screen);
            return screen;
        }

        /// <summary>The Oppo SDK reports a login, then the user's ssoid and token; StartGame logs in with them; returns the main city's screen.</summary>
        public static string EnterAsOppoUser(GameSession game, string ssoid)
        {
            // The first answer (code 1) carries no user; the game asks for user info, and the
            // second answer supplies ssoid and a token built as "t" + ssoid.
            game.Command("send OppoGameSdkManager OnOppoGameSdkCallback {\"callbackType\":\"Login\",\"code\":1}");
            Assert.Contains("Unity3D getUserInfo calling...", game.AllOutput);
            game.Command("send OppoGameSdkManager OnOppoGameSdkCallback {\"callbackType\":\"GetUserInfo\",\"code\":1,\"ssoid\":\"" + ssoid + "\",\"token\":\"t" + ssoid + "\"}");
            game.Command("send StartPanel StartGame");
            return game.WaitFor("PlayerTitle", 60);
        }
    }

    public class MzwLoginTests
    {
        [Fact]
        public void TheMzwSdksTokenLogsInAndEntersTheGame()
        {
            using (var game = new GameSession())
            {
                ChannelJob.StartLogin(game, "110");
                // The answer's data is the user id; the name label is expected to be the channel
                // prefix plus that id.
                game.Command("send MzwGameSdkManager OnMzwGameSdkCallback {\"callbackType\":\"Login\",\"code\":1,\"data\":\"2301\"}");
                game.Command("send StartPanel StartGame");
                string screen = game.WaitFor("PlayerTitle", 60);
                // The output names the custom channel that picker code 110 selected.
                Assert.Contains("customChannel : Android_Mzw", game.AllOutput);
                Assert.Contains("labName: label \"mzw:2301\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class VivoLoginTests
    {
        [Fact]
        public void TheVivoSdksOpenIdLogsInAndEntersTheGame()
        {
            using (var game = new GameSession())
            {
                ChannelJob.StartLogin(game, "109");
                game.Command("send VivoGameSdkManager OnVivoGameSdkCallback {\"callbackType\":\"Login\",\"code\":0,\"name\":\"v\",\"openid\":\"2307\",\"authtoken\":\"a2307\"}");
                // After this login the game asks the native side to show its float view.
                Assert.Contains("Unity3D showFloatView calling...", game.AllOutput);
                game.Command("send StartPanel StartGame");
                Assert.Contains("labName: label \"vivo:2307\"", game.WaitFor("PlayerTitle", 60));
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class HuaweiLoginTests
    {
        [Fact]
        public void TheHuaweiSdksTokenLogsInAndEntersTheGame()
        {
            using (var game = new GameSession())
            {
                ChannelJob.StartLogin(game, "114");
                // This answer nests the token under data.accesstoken; the name label uses that
                // value.
                game.Command("send HuaweiGameSdkManager OnHuaweiGameSdkCallback {\"callbackType\":\"Login\",\"code\":1,\"data\":{\"accesstoken\":\"2308\",\"username\":\"hw\"}}");
                game.Command("send StartPanel StartGame");
                Assert.Contains("labName: label \"huawei:2308\"", game.WaitFor("PlayerTitle", 60));
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class KugouLoginTests
    {
        [Fact]
        public void TheKugouSdksUserLogsInAndEntersTheGame()
        {
            using (var game = new GameSession())
            {
                ChannelJob.StartLogin(game, "112");
                game.Command("send KugouGameSdkManager OnKugouGameSdkCallback {\"callbackType\":\"Login\",\"code\":1,\"data\":{\"username\":\"2309\",\"nickname\":\"kg\",\"token\":\"k2309\"}}");
                // After this login the game asks the native side to create its float button.
                Assert.Contains("Unity3D createFloatButton calling...", game.AllOutput);
                game.Command("send StartPanel StartGame");
                Assert.Contains("labName: label \"kugou:2309\"", game.WaitFor("PlayerTitle", 60));
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class TencentLoginTests
    {
        [Fact]
        public void TheTencentSdksOpenIdLogsInAndItsPayEndsUnpaid()
        {
            using (var game = new GameSession())
            {
                ChannelJob.StartLogin(game, "107");
                Assert.Contains("labName: label \"tencent:2310\"", ChannelJob.EnterAsTencentUser(game, "2310"));
                game.Command("send PlayerPanel OnRecharge");
                // The fifth item is awaited so the recharge list is filled before item 0002 is
                // pressed.
                game.WaitFor("ChongZhiItem0004", 20);
                game.Command("send ChongZhiItem0002 ChongZhi");
                ChannelJob.FailTencentPay(game);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class FenviToLoginTests
    {
        [Fact]
        public void TheFenviToSdksUserLogsInAndEntersTheGame()
        {
            using (var game = new GameSession())
            {
                ChannelJob.StartLogin(game, "301");
                // This channel's user comes in through the FenviToSDK object's init answer, not a
                // login callback.
                game.Command("send FenviToSDK OnFenviToSDKInit {\"userid\":\"2311\",\"username\":\"fv\"}");
                game.Command("send StartPanel StartGame");
                Assert.Contains("labName: label \"fenvito:2311\"", game.WaitFor("PlayerTitle", 60));
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class MilaNorLoginTests
    {
        [Fact]
        public void TheMilaNorFacebookLoginEntersTheGameAndItsPayOrderStaysUnpaid()
        {
            using (var game = new GameSession())
            {
                // Choose without StartLogin: this channel's login is started by BravoVel's
                // LoginFaceBook, not by StartPanel's ToLogin.
                ChannelJob.Choose(game, "203");
                game.Command("send BravoVel LoginFaceBook");
                Assert.Contains("Unity3D Login calling...", game.AllOutput);
                game.Command("send BravoVel OnGameSdkCallback {\"callbackType\":\"Login\",\"code\":0,\"data\":\"2313\"}");
                game.Command("send StartPanel StartGame");
                Assert.Contains("labName: label \"milanor:2313\"", game.WaitFor("PlayerTitle", 60));
                game.Command("send PlayerPanel OnRecharge");
                game.WaitFor("ChongZhiItem0004", 20);
                game.Command("send ChongZhiItem0002 ChongZhi");
                game.WaitFor("oriderID=", 20);     // the login server made the order, unpaid
                // The pay answer is followed by an immediate screen read rather than a wait; the
                // diamonds must still read 500.
                game.Command("send BravoVel OnGameSdkCallback {\"callbackType\":\"Pay\",\"code\":1,\"data\":\"\"}");
                Assert.Contains("labDiamond: label \"500\"", game.Command("screen"));
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class OppoLoginTests
    {
        [Fact]
        public void AFailedOppoLoginShowsItsTipAndTheUsersTokenThenEntersTheGame()
        {
            using (var game = new GameSession())
            {
                ChannelJob.StartLogin(game, "104");
                // code 0 is the failed login answer here, and the failure tip shows at once on the
                // screen.
                game.Command("send OppoGameSdkManager OnOppoGameSdkCallback {\"callbackType\":\"Login\",\"code\":0}");
                Assert.Contains("contentLabel: label \"Login failed.\"", game.Command("screen"));
                game.Command("send StartPanel StartGame");     // no user yet: the login starts again
                // Splitting on the marker gives one more part than there are matches, so Length −
                // 1 counts the calls: 2 means the retry called the native side once more.
                Assert.Equal(2, game.AllOutput.Split("Unity3D login calling...").Length - 1);
                string screen = ChannelJob.EnterAsOppoUser(game, "2302");
                Assert.Contains("labName: label \"oppo:2302\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class ChannelPayTests
    {
        [Fact]
        public void AnOppoPayEndsUnpaidWithItsTipAndCreditsNothing()
        {
            using (var game = new GameSession())
            {
                ChannelJob.StartLogin(game, "104");
                ChannelJob.EnterAsOppoUser(game, "2303");
                game.Command("send PlayerPanel OnRecharge");
                game.WaitFor("ChongZhiItem0004", 20);
                game.Command("send ChongZhiItem0002 ChongZhi");
                game.Command("send OppoGameSdkManager OnOppoGameSdkCallback {\"callbackType\":\"Pay\",\"code\":-6}");     // the user cancelled
                Assert.Contains("contentLabel: label \"Payment failed.\"", game.WaitFor("Payment failed.", 20));
                game.Command("send ChongZhiItem0003 ChongZhi");
                game.Command("send OppoGameSdkManager OnOppoGameSdkCallback {\"callbackType\":\"Pay\",\"code\":-2}");     // the product was not found
                // Two pay calls, one for each recharge item pressed, each answered with a failing
                // code.
                Assert.Equal(2, game.AllOutput.Split("Unity3D pay calling...").Length - 1);
                string screen = game.WaitFor("Payment failed.", 20);
                Assert.Contains("contentLabel: label \"Payment failed.\"", screen);
                Assert.Contains("labDiamond: label \"500\"", screen);
                // The VIP progress label still shows 100 to go, so neither pay counted toward it.
                Assert.Contains("nextVipNeedCurrencyLabel: label \"100\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class ChannelShareTests
    {
        [Fact]
        public void AShareOnAChannelWithoutASocialSdkReportsFailure()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                // The picker scene is started without a channel code, and the login is typed in by
                // id.
                game.StartPlayer("--scene Picker");
                game.WaitForServerList();
                game.Command("type LoginTest/idInput 2305");     // the picker's default channel has no social SDK
                game.Command("send LoginTest Login");
                game.WaitFor("PlayerTitle", 60);
                game.Command("send PlayerPanel OnShowOption");
                game.Command("send SystemOptionPanel ShareApp");
                string screen = game.WaitFor("TipShare", 20);
                // Carriage returns are stripped so the multi-line expected text matches; its
                // indentation ties the title and description to TipShare's children.
                Assert.Contains("TipShare\n          titleLabel: label \"battleship\"\n          desLabel: label \"Let's Fight together!\"", screen.Replace("\r", ""));
                game.Command("send TipShare OnShare");
                Assert.Contains("contentLabel: label \"Sharing failed.\"", game.WaitFor("Sharing failed.", 20));
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class FacebookShareTests
    {
        [Fact]
        public void TheFacebookShareOfTheDraviTraChannelReportsNoSuccess()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                // Logs in through the picker as id 2306 on channel 202.
                game.PickerLogin("2306", "202");
                game.Command("send PlayerPanel OnShowOption");
                game.Command("send SystemOptionPanel ShareApp");
                game.Command("wait 1");     // the share starts at the end of the frame
                Assert.Contains("Unity3D ShareApp calling...", game.AllOutput);
                // The answer marks DraviTraChannel 1 and SharePicture with code 1; the game shows
                // "Sharing failed." for it.
                game.Command("send DraviTraCallbackMessage OnGameSdkCallback {\"DraviTraChannel\":1,\"callbackType\":\"SharePicture\",\"code\":1,\"data\":\"\"}");
                Assert.Contains("contentLabel: label \"Sharing failed.\"", game.WaitFor("Sharing failed.", 20));
                // No TipShare shows on this channel's path: the share goes straight to the native
                // side.
                Assert.DoesNotContain("TipShare", game.Command("screen"));
                Assert.Equal(0, game.Quit());
            }
        }
    }

    /// <summary>The VK native side answers a share through RussCallbackMessage, which hands it to VkCallbackMessage (a VK login can't enter the game here: VkSdk.GetUserId() has no user).</summary>
    public class VkShareTests
    {
        [Fact]
        public void AFailedVkShareAnswerThroughTheRussCallbackShowsSharingFailed()
        {
            using (var game = new GameSession())
            {
                ChannelJob.Choose(game, "1003");
                // No failure tip shows before the callback, so the tip awaited afterwards comes
                // from this answer.
                Assert.DoesNotContain("Sharing failed.", game.Command("screen"));
                game.Command("send RussCallbackMessage OnGameSdkCallback {\"RussChannel\":2,\"callbackType\":\"SharePicture\",\"code\":1,\"data\":\"\"}");
                Assert.Contains("contentLabel: label \"Sharing failed.\"", game.WaitFor("Sharing failed.", 20));
                // The output line shows the answer was handed on to VkCallbackMessage.
                Assert.Contains("VkCallbackMessage: jsonstr=", game.AllOutput);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    /// <summary>The rules the channel jobs rest on, in-process: the picker's channel is the game's channel, and the channel decides whether a share has a social SDK.</summary>
    public class ChannelRuleTests
    {
        [Fact]
        public void ThePickersChannelBecomesTheGamesAndUnreadableTextKeepsIt()
        {
            // The channel is static state shared by everything in the process, so it is saved here
            // and restored in finally, even when an assertion fails.
            ChannelType kept = AccountControl.Channel;
            try
            {
                // The picker and its input are built as plain components on new objects, so
                // ChangeChannel reads the code from channleInput's value.
                var picker = new UnityEngine.GameObject("picker").AddComponent<ChosePlatformController>();
                picker.channleInput = new UnityEngine.GameObject("channleInput").AddComponent<UIInput>();
                picker.channleInput.value = "202";
                picker.ChangeChannel();
                Assert.Equal(ChannelType.Android_DraviTraFB, AccountControl.Channel);
                // Whether a share is possible follows the channel: it is on for 202 and off for
                // 104.
                Assert.True(ShareManager.GetInstance().CanShare());
                picker.channleInput.value = "104";
                picker.ChangeChannel();
                Assert.Equal(ChannelType.Android_Oppo, AccountControl.Channel);
                Assert.False(ShareManager.GetInstance().CanShare());
                // Text that is not a channel code leaves the channel at its last value, 104.
                picker.channleInput.value = "oppo";
                picker.ChangeChannel();
                Assert.Equal(ChannelType.Android_Oppo, AccountControl.Channel);
            }
            finally
            {
                AccountControl.Channel = kept;
            }
        }
    }
}
