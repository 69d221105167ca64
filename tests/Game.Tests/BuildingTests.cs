/*
 * Tests the main-city buildings through a helper that starts the server, enters as a given player,
 * and selects a building by clicking its node under BuildViewManager/island. It returns the screen
 * once the level label shows. One test upgrades the headquarters on its timer and then collects
 * the gold mine's output. The other pays diamonds to finish an upgrade and to cover missing
 * resources, hits the one-slot build queue's tip, and cancels an upgrade for a refund.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>The buildings of the main city: select, upgrade, finish, cancel, collect (one class a test, so that they run side by side).</summary>
    static class Buildings
    {
        /// <summary>
        /// Object paths under the login window; the island panel and its build item are the targets
        /// of the send commands.
        /// </summary>
        public const string Island = Login.Window + "PlayerPanel/islandPanel";
        public const string Item = Island + "/buildItem";

        public static void EnterMainCity(GameSession game, string id)
        {
            game.StartServer();
            game.EnterMainCity(id);
        }

        public static string Select(GameSession game, string building)
        {
            game.Command("click BuildViewManager/island/" + building);
            // The returned screen holds the selected building's detail once its level label
            // appears.
            return game.WaitFor("Label_LV", 5);
        }
    }

    public class BuildingTests
    {
        [Fact]
        public void TheHeadquartersUpgradesWhenItsTimeIsUpAndAMineIsCollected()
        {
            using (var game = new GameSession())
            {
                Buildings.EnterMainCity(game, "6101");
                string screen = Buildings.Select(game, "MAINBASE");
                Assert.Contains("Label_LV: label \"Headquarters  Lv1\"", screen);
                Assert.Contains("Label_Iron: label \"5K\"", screen);
                Assert.Contains("Label_Oil: label \"3K\"", screen);
                Assert.Contains("label_time: label \"00:00:15\"", screen);

                game.Command("send " + Buildings.Item + " LvUp");
                // The upgrade from Lv1 costs 5K iron and 3K oil at once, taking both from 20K to
                // 15K and 17K; the button turns to Speed up.
                screen = game.WaitFor("labIron: label \"15K\"", 10);
                Assert.Contains("labOil: label \"17K\"", screen);
                Assert.Contains("funSpirte: label \"Speed up\"", screen);
                Assert.Contains("Btn_SpeedUp", screen);

                // The 15-second timer runs out within this 40-second wait; the detail then shows
                // Lv2, a next cost of 20K iron, and the build button again.
                screen = game.WaitFor("Headquarters  Lv2", 40);
                Assert.Contains("Label_LV: label \"Headquarters  Lv2\"", screen);
                Assert.Contains("Label_Iron: label \"20K\"", screen);
                Assert.Contains("Btn_build", screen);

                Assert.Contains("Gold Mine  Lv1", Buildings.Select(game, "GOLDMINE"));
                game.Command("send " + Buildings.Island + " GetOutPut");
                // Collecting the mine adds 800 gold, from 20K to 20.8K.
                screen = game.WaitFor("label_outPut: label \"+800\"", 10);
                Assert.Contains("labGold: label \"20.8K\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class BuildingCostAndQueueTests
    {
        [Fact]
        public void DiamondsFinishAndCoverTheLackAFullQueueShowsItsTipAndCancelGivesBack()
        {
            using (var game = new GameSession())
            {
                Buildings.EnterMainCity(game, "6102");
                Buildings.Select(game, "MAINBASE");
                game.Command("send " + Buildings.Item + " LvUp");
                game.WaitFor("Btn_SpeedUp", 10);
                game.Command("send " + Buildings.Item + " SpeedUp");
                // Finishing the running upgrade costs 1 diamond, 500 to 499.
                Assert.Contains("labDim: label \"1\"", game.WaitFor("TimeToDimTip", 5));
                game.Command("send TimeToDimTip PayDim");
                string screen = game.WaitFor("Headquarters  Lv2", 10);
                Assert.Contains("labDiamond: label \"499\"", screen);

                // 20K steel and 20K oil asked, 15K and 17K owned: the lack costs 50 + 30 diamonds
                game.Command("send " + Buildings.Item + " LvUp");
                screen = game.WaitFor("CurrencyToDimTip", 5);
                Assert.Contains("labCount: label \"5K\"", screen);
                Assert.Contains("labCount: label \"3K\"", screen);
                Assert.Contains("dimLabel: label \"80\"", screen);
                game.Command("send CurrencyToDimTip PayDim");
                // Paying the 80 diamonds, 499 to 419, covers what is missing; the upgrade starts
                // and iron and oil both drop to zero.
                screen = game.WaitFor("labDiamond: label \"419\"", 10);
                Assert.Contains("labIron: label \"0\"", screen);
                Assert.Contains("labOil: label \"0\"", screen);
                Assert.Contains("funSpirte: label \"Speed up\"", screen);

                Buildings.Select(game, "GOLDMINE");
                game.Command("send " + Buildings.Item + " LvUp");
                // With the headquarters still upgrading, the single queue slot is full, so the
                // gold mine's LvUp shows the queue tip naming it, with 1/1.
                screen = game.WaitFor("TipsBuildingMax", 5);
                Assert.Contains("labQueue: label \"Headquarters\"", screen);
                Assert.Contains("labCount: label \"1/1\"", screen);
                game.Command("send TipsBuildingMax OnClick");

                Buildings.Select(game, "MAINBASE");
                // CancelLvUp needs the island's SureCancelLvUp to go through.
                game.Command("send " + Buildings.Item + " CancelLvUp");
                game.Command("send " + Buildings.Island + " SureCancelLvUp");
                // The refund brings iron and oil back to 15K and 17K, the amounts owned before the
                // diamond-covered upgrade, and the headquarters again offers its build button.
                screen = game.WaitFor("labIron: label \"15K\"", 10);
                Assert.Contains("labOil: label \"17K\"", screen);
                Assert.Contains("Btn_build", Buildings.Select(game, "MAINBASE"));
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
