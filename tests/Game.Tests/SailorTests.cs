/*
 * Runs sailor scenarios in a game session, one test class each: a level-up with a dismissal
 * refund, batch dismissal by quality, a level-up paid in diamonds once gold runs out, swapping and
 * removing a ship's gunner, and the automatic level-up of a ship's sailors. The static Sailors
 * helper holds the sailor detail's object path, opens a sailor's detail from the main city, and
 * polls the ship house's first gunner place. Tests send panel messages, then wait on screen text
 * before asserting, so each step sees the state the previous one left.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>A sailor's level-up and dismissal from the sailor list (one class a test, so that they run side by side).</summary>
    static class Sailors
    {
        /// <summary>
        /// Object path of the sailor detail item inside the sailor panel. Callers append a child
        /// such as /upgradeObj or /removeObj to reach its buttons.
        /// </summary>
        public const string Detail = Login.Window + "ManagCaptainSailorPanel/sailorDitailItem";

        /// <summary>Enters the main city, opens the sailor list and the third sailor's detail (炮手乙, on no ship); returns its screen.</summary>
        public static string OpenDetail(GameSession game, string id)
        {
            Buildings.EnterMainCity(game, id);
            game.Command("send PlayerPanel OnShowSailors");
            // The list must show all four sailors before a row is clicked, so the click lands on a
            // filled list.
            game.WaitFor("labTotalSailors: label \"4\"", 20);
            // Rows are numbered from 0000, so SailorItem0002 is the third row.
            game.Command("click SailorItem0002");
            return game.WaitFor("labName: label \"炮手乙\"", 20);
        }

        /// <summary>The ship house's first gunner place, once it holds text (at most 20 seconds).</summary>
        public static string Gunner(GameSession game, string text)
        {
            // Starting empty makes the first check fail for any non-empty text, so the loop polls
            // at least once.
            string gunner = string.Empty;
            // Polls once a second, up to 20 times. If the text never shows, the last cut of the
            // screen is returned and the caller's assertion decides.
            for (int i = 0; i < 20 && !gunner.Contains(text); i++)
            {
                game.Command("wait 1");
                // Only the text between the gunner0 and seaman0 markers is kept, so matching text
                // in another crew place cannot end the wait.
                gunner = GameSession.Part(game.Command("screen"), "gunner0", "seaman0");
            }
            return gunner;
        }
    }

    public class SailorTests
    {
        [Fact]
        public void ASailorLevelsUpForGoldAndItsDismissalGivesBackPartOfIt()
        {
            using (var game = new GameSession())
            {
                // Player 1101's third sailor starts at LV1. One upgrade message raises it to LV2
                // and the next-level label to Lv3.
                Assert.Contains("labLv: label \"LV1\"", Sailors.OpenDetail(game, "1101"));
                game.Command("send " + Sailors.Detail + "/upgradeObj OnUpgradeSailor");
                string screen = game.WaitFor("labLv: label \"LV2\"", 20);
                Assert.Contains("labNextLv: label \"Lv3\"", screen);
                // The +1 is looked for only between the level-up tip's marker and the static tip,
                // so a +1 elsewhere on screen cannot satisfy it.
                Assert.Contains("label_Lv: label \"+1\"", GameSession.Part(screen, "TipsSailorLvUp", "staticTipInstance"));

                // dismissing it gives back 80% of the 1000 gold of its level-up
                game.Command("click SailorItem0002");
                game.Command("send " + Sailors.Detail + " OnDeleteSailor");
                // The refund tip must show 800 before the remove button is sent.
                Assert.Contains("labReturnGold: label \"800\"", game.WaitFor("labReturnGold: label \"800\"", 20));
                game.Command("send " + Sailors.Detail + "/removeObj OnRemoveSailor");
                game.WaitFor("labTotalSailors: label \"3\"", 20);
                game.Command("send ManagCaptainSailorPanel OnReturnBack");
                // Gold is read back on the title bar after leaving the panel: 20K, less the 1000
                // of the level-up, plus the 800 refund, gives 19,800, shown as 19.8K.
                Assert.Contains("labGold: label \"19.8K\"", game.WaitFor("labGold: label \"19.8K\"", 20));
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class SailorBatchDismissalTests
    {
        [Fact]
        public void AQualityTickedAndUntickedLeavesTheBatchToTheOtherQuality()
        {
            using (var game = new GameSession())
            {
                Buildings.EnterMainCity(game, "1106");
                game.Command("send PlayerPanel OnShowSailors");
                game.WaitFor("labTotalSailors: label \"4\"", 20);
                // BatchFire opens the batch choice. Each quality box takes a click to flip it,
                // followed by its Select message so the panel reads the new state.
                game.Command("send manageSailorsGroup BatchFire");
                // quality A's two sailors are on the Fubuki: ticked and unticked again, they leave the batch
                game.Command("click selectBatchFireA");
                game.Command("send manageSailorsGroup SelectBatchFireA");
                game.Command("click selectBatchFireA");
                game.Command("send manageSailorsGroup SelectBatchFireA");
                game.Command("click selectBatchFireB");
                game.Command("send manageSailorsGroup SelectBatchFireB");
                game.Command("send manageSailorsGroup SureBatchFire");
                // With A unticked, only quality B is in the batch, and the tip counts one sailor.
                // Confirming it takes the list from four sailors to three.
                Assert.Contains("labCount: label \"1\"", GameSession.Part(game.WaitFor("batchFireSailorTip", 20), "batchFireSailorTip", "staticTipInstance"));
                game.Command("send batchFireSailorTip OnConfirm");
                Assert.Contains("labTotalSailors: label \"3\"", game.WaitFor("labTotalSailors: label \"3\"", 20));
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class SailorErrorTests
    {
        [Fact]
        public void ALevelUpWithTooLittleGoldOffersDiamondsForTheLack()
        {
            using (var game = new GameSession())
            {
                Sailors.OpenDetail(game, "1102");
                // 20 level-ups take the 20000 gold
                for (int lv = 2; lv <= 21; lv++)
                {
                    game.Command("send " + Sailors.Detail + "/upgradeObj OnUpgradeSailor");
                    // Each new level is awaited before the next press, so the loop ends with the
                    // sailor at LV21 and the gold spent.
                    game.WaitFor("labLv: label \"LV" + lv + "\"", 20);
                }
                game.Command("send " + Sailors.Detail + "/upgradeObj OnUpgradeSailor");
                // The 22nd press finds too little gold. The currency-to-diamond tip opens instead,
                // and the level stays at LV21.
                string screen = game.WaitFor("CurrencyToDimTip", 20);
                Assert.Contains("labLv: label \"LV21\"", screen);
                game.Command("send CurrencyToDimTip PayDim");
                // PayDim pays the lack in diamonds and the level-up goes through to LV22.
                game.WaitFor("labLv: label \"LV22\"", 20);
                game.Command("send ManagCaptainSailorPanel OnReturnBack");
                // The diamond count is read on the title bar after returning from the sailor
                // panel.
                Assert.Contains("labDiamond: label \"490\"", game.WaitFor("labDiamond: label \"490\"", 20));
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class ShipSailorTests
    {
        [Fact]
        public void AnotherSailorTakesAShipsGunnerPlaceAndLeavesIt()
        {
            using (var game = new GameSession())
            {
                Ships.Open(game, "1107");
                // ShipItem000 is the first listed ship. The captain toggle and OnCheckToggle
                // switch the ship house to its crew view, where gunner0 holds 炮手甲.
                game.Command("send ShipItem000 ClickShip");
                game.Command("click " + Ships.House + "/toggleCaptain");
                game.Command("send " + Ships.House + " OnCheckToggle");
                string screen = game.WaitFor("labSailorName: label \"炮手甲\"", 20);
                Assert.Contains("labSailorName: label \"炮手甲\"", GameSession.Part(screen, "gunner0", "seaman0"));

                game.Command("send gunner0 OnShowSailorList");
                // The gunner list offers one sailor (count 1). OnChangeSailor on its first item
                // puts that sailor in the place.
                game.WaitFor("labCount: label \"1\"", 20);
                game.Command("send " + Ships.House + "/allSailorsItemGroup/grid/SailorItem0000 OnChangeSailor");
                // The S_2 icon in the first gunner place marks the swap; the name 炮手乙 is then
                // checked in that same cut.
                Assert.Contains("labSailorName: label \"炮手乙\"", Sailors.Gunner(game, "icon: texture \"S_2\""));

                game.Command("send gunner0 OnShowSailorList");
                // These messages open the place's sailor detail in the ship house, so that its
                // remove button can be sent.
                game.Command("send gunner0 OnShowSailorDitails");
                game.Command("send " + Ships.House + " ShowSailorDetials");
                game.Command("send " + Ships.House + "/allSailorsItemGroup/sailorDetailItem OnRemoveSailor");
                // Once the place shows emptyObj, no icon may be left in it.
                Assert.DoesNotContain("icon: texture", Sailors.Gunner(game, "emptyObj"));
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class SailorAutoUpgradeTests
    {
        [Fact]
        public void AShipsSailorsLevelUpToThePlayersLevelForGold()
        {
            using (var game = new GameSession())
            {
                // The --level 3 option sets the player's level, which is the level the automatic
                // level-up climbs to.
                game.StartServer("--level 3");
                game.EnterMainCity("1109");
                game.Command("send " + Login.Window + "PlayerPanel OnShowFleet");
                game.WaitFor("NameLabel: label \"Exeter\"", 20);
                game.Command("send ShipItem000 ClickShip");
                game.Command("click " + Ships.House + "/toggleCaptain");
                game.Command("send " + Ships.House + " OnCheckToggle");
                game.WaitFor("labSailorName: label \"炮手甲\"", 20);
                game.Command("send " + Ships.House + " OnAutoUpgradeSailors");
                // The newline and spaces follow the screen dump's layout. The wait ends once 水手甲's
                // row is followed by its old level, that is, once the result list is filled.
                string screen = game.WaitFor("labSailorName: label \"水手甲\"\n              labOldLv", 20);
                string detail = GameSession.Part(screen, "sailorAutoUpgradeDetail", "noStar");
                // 炮手甲 rises from level 1 to 3. The cost 2K is checked within the same detail cut.
                Assert.Contains("labSailorName: label \"炮手甲\"\n              labOldLv: label \"1\"\n              labCurrentLv: label \"3\"", detail);
                Assert.Contains("labUpgradeCost: label \"2K\"", detail);
                // Gold is checked on the whole screen, since the title bar lies outside the detail
                // cut.
                Assert.Contains("labGold: label \"16K\"", screen);

                // at the player's level, none can rise
                game.Command("send " + Ships.House + " OnAutoUpgradeSailors");
                // The second press has no sailor below level 3 to raise, and answers with this
                // message instead of a cost.
                Assert.Contains("The sailors are at your level.", game.WaitFor("The sailors are at your level.", 20));
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
