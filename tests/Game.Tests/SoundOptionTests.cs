/*
 * Turns music and sound effects off, quits, logs in again and checks that both stayed off while
 * the fight sound stayed on, then turns music back on. OpenSound opens the option panel on its
 * sound page and returns the screen, and each check reads the part of the screen between two
 * setting names.
 */
using Xunit;

namespace Game.Tests
{
    public class SoundOptionTests
    {
        /// <summary>
        /// Path prefix of the sound page; the setting names are added to it.
        /// </summary>
        const string Sound = Login.Window + "SystemOptionPanel/soundOption/";

        static string OpenSound(GameSession game)
        {
            game.Command("send PlayerPanel OnShowOption");
            game.Command("send SystemOptionPanel OnSound");
            return game.WaitFor("soundOption", 10);
        }

        [Fact]
        public void MusicAndSoundTurnedOffStayOffAfterARestartAndTurnOnAgain()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                game.EnterMainCity("2201");
                string screen = OpenSound(game);
                // Music starts full, at 1.00.
                Assert.Contains("slider 1.00", GameSession.Part(screen, "soundBg", "soundFight"));
                // Each click on a scroll bar switches its setting off here and back on at the end.
                game.Command("click " + Sound + "soundBg/scrollBar");
                game.Command("click " + Sound + "soundEffect/scrollBar");
                Assert.Equal(0, game.Quit());

                // The second login shows whether the settings were kept after the quit.
                game.EnterMainCity("2201");
                screen = OpenSound(game);
                Assert.Contains("closeLabel", GameSession.Part(screen, "soundEffect", "soundBg"));
                Assert.Contains("slider 0.00", GameSession.Part(screen, "soundBg", "soundFight"));
                Assert.Contains("slider 1.00", GameSession.Part(screen, "soundFight", "CameraRotate"));
                game.Command("click " + Sound + "soundBg/scrollBar");
                screen = game.Command("screen");
                // The label name is checked as the screen spells it.
                Assert.Contains("openLable", GameSession.Part(screen, "soundBg", "soundFight"));
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
