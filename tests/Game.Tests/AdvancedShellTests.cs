/*
 * Follows the shell panel through one session. Two AP shells are built for gold and finished with
 * diamonds, and the arena's fight type is set to use them. A special-shell build that costs more
 * gold than is left is refused. An arena fight then ends without firing the shells. Events go to
 * panel names built from Login.Window, and each step waits for the label text that shows its
 * result before the next is sent.
 */
using Xunit;

namespace Game.Tests
{
    public class AdvancedShellTests
    {
        /// <summary>
        /// The panel's full name for send commands, made from the Login.Window prefix.
        /// </summary>
        const string Panel = Login.Window + "AdvancedShellPanel";

        [Fact]
        public void AShellIsBuiltForGoldSpedUpForDiamondsAndSetForAFightType()
        {
            using (var game = new GameSession())
            {
                Buildings.EnterMainCity(game, "1015");
                game.Command("send " + Login.Window + "PlayerPanel OnShell");
                string screen = game.WaitFor("shellInfoLabel: label \"AP shell x0\"", 10);
                game.Command("send " + Panel + " OnAddCount");                          // two AP shells: 2 x 2000 gold, 2 x 600 s
                game.Command("send " + Panel + " OnBuild");
                // The build waits for the queue text: 0 of 2 done in 1200 s, which is 2 x 600 s.
                screen = game.WaitFor("shellInfoLabel: label \"AP shell x0 (0/2, 1200s)\"", 10);
                // The two shells' 2 x 2000 = 4000 gold leave the 16K asserted here.
                Assert.Contains("labGold: label \"16K\"", screen);
                game.Command("send " + Panel + " OnSpeedUp");                           // 20 diamonds, a minute each
                screen = game.WaitFor("shellInfoLabel: label \"AP shell x2\"", 10);
                // "\\n" in the C# string matches a literal backslash-n inside the label text,
                // which joins the two shell kinds.
                Assert.Contains("AP shell x2\\nHE shell x0", screen);
                game.Command("send UseTypeGroup0001 ShowSetPanel");                    // the arena's shell
                game.Command("send " + Panel + " OnSetShell");
                screen = game.WaitFor("selectShellName: label \"AP shell (2", 10);  // the screen drops the colour code
                // Removing \r lets the newline-plus-indent pattern match either line ending. It
                // ties each selectShellName to the UseTypeGroup line right above it: 0001 gets the
                // AP shell, while 0000 keeps Normal shell.
                Assert.Contains("UseTypeGroup0001\n              selectShellName: label \"AP shell (2", screen.Replace("\r", ""));
                Assert.Contains("UseTypeGroup0000\n              selectShellName: label \"Normal shell\"", screen.Replace("\r", ""));
                game.Command("send " + Panel + " OnLastShell");                          // two special shells: 20K gold, more than the 16K left
                game.Command("send " + Panel + " OnBuild");
                screen = game.WaitFor("CurrencyToDimTip", 10);
                Assert.Contains("shellInfoLabel: label \"Special shell x0\"", screen);
                // Gold still at 16K shows that the refused build took nothing.
                Assert.Contains("labGold: label \"16K\"", screen);
                game.Command("send CurrencyToDimTip OnClick");
                game.Command("send " + Panel + " ReturnBack");
                game.Command("send PlayerPanel OnArena");                                // an arena fight: its start's 9182 arms the AP shells
                game.WaitFor("ArenaPlayerItem0003", 15);
                game.Command("send ArenaPlayerItem0003 Challenge");
                // The assert checks the screen WaitFor matched, showing two shells carried into
                // the fight.
                Assert.Contains("shellCount: label \"x2\"", game.WaitFor("shellCount: label \"x2\"", 30));
                game.Command("send FightPanel JumpFight");                               // ended before a spell fires one
                game.WaitFor("labWin", 20);
                game.Command("send ArenaFightBalancePanel ReturnBack");
                game.WaitFor("label_rank", 30);
                game.Command("send ArenaPanel ReturnBack");
                game.Command("send PlayerPanel OnShell");
                Assert.Contains("AP shell x2\\nHE shell x0", game.WaitFor("shellListLabel", 15));   // 9183: none fired, none gone
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
