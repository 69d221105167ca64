/*
 * Dismisses a sailor on account 1013 for its sailor souls, reforms the Fubuki once to open its
 * first ship soul, then raises that soul three levels and checks that one more level-up shows the
 * sailor souls tip. Each command is followed by a wait on a label in the screen dump, so a command
 * is only sent once the panel it targets has updated.
 */
using Xunit;

namespace Game.Tests
{
    public class ShipSoulTests
    {
        /// <summary>
        /// Path of the soul panel inside the reform panel; every soul command below goes to it.
        /// </summary>
        const string Soul = Login.Window + "WarshipReformPanel/warShipSoulPanel";

        [Fact]
        public void AReformedShipsSoulRisesForADismissedSailorsSoulsThenTheirLackShowsTheCodesTip()
        {
            using (var game = new GameSession())
            {
                game.StartServer("--level 30");
                game.EnterMainCity("1013");
                game.Command("send PlayerPanel OnShowSailors");                          // a sailor dismissed for its sailor souls
                game.WaitFor("labTotalSailors: label \"4\"", 20);
                game.Command("click SailorItem0002");
                game.WaitFor("labName: label \"炮手乙\"", 20);
                // Deleting opens a confirm object; the remove call on it does the dismissal, and
                // the total falling from 4 to 3 shows it went through.
                game.Command("send " + Sailors.Detail + " OnDeleteSailor");
                game.Command("send " + Sailors.Detail + "/removeObj OnRemoveSailor");
                game.WaitFor("labTotalSailors: label \"3\"", 20);
                game.Command("send ManagCaptainSailorPanel OnReturnBack");
                game.Command("send " + Login.Window + "PlayerPanel OnShowFleet");
                game.Command("send " + Ships.House + " OnReform");
                game.WaitFor("labNextAtk: label \"30\"", 10);
                game.Command("send " + Login.Window + "WarshipReformPanel OnReform");   // reform level 1 opens the first soul
                game.WaitFor("labCurLv: label \"Lv1\"", 10);
                game.Command("send " + Login.Window + "WarshipReformPanel CheckShipSoul");
                game.Command("send " + Soul + " ShowLevelUp");
                game.WaitFor("nameLabel: label \"Soul of fireLV0\"", 10);
                // Each pass waits for the name to show its new level before the next LevelUp, so
                // no request is sent while the last is still pending.
                for (int lv = 1; lv <= 3; lv++)                                           // 10, 8, 12 sailor souls
                {
                    game.Command("send " + Soul + " LevelUp");
                    game.WaitFor("nameLabel: label \"Soul of fireLV" + lv + "\"", 10);
                }
                Assert.Contains("countLabel: label \"0/20\"", game.Command("screen"));   // the dismissal's 30 souls are spent
                // A fourth LevelUp with nothing left; the name staying at LV3 below shows the tip
                // replaced the level-up.
                game.Command("send " + Soul + " LevelUp");
                string screen = game.WaitFor("labName: label \"Sailor souls\"", 10);       // the code's CurrencyTip: sailor souls can't be bought
                Assert.Contains("nameLabel: label \"Soul of fireLV3\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
