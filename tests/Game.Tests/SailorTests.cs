using Xunit;

namespace Game.Tests
{
    /// <summary>A sailor's level-up and dismissal from the sailor list (one class a test, so that they run side by side).</summary>
    static class Sailors
    {
        public const string Detail = Login.Window + "ManagCaptainSailorPanel/sailorDitailItem";

        /// <summary>Enters the main city, opens the sailor list and the third sailor's detail (炮手乙, on no ship); returns its screen.</summary>
        public static string OpenDetail(GameSession game, string id)
        {
            Buildings.EnterMainCity(game, id);
            game.Command("send PlayerPanel OnShowSailors");
            game.WaitFor("labTotalSailors: label \"4\"", 20);
            game.Command("click SailorItem0002");
            return game.WaitFor("labName: label \"炮手乙\"", 20);
        }
    }

    public class SailorTests
    {
        [Fact]
        public void ASailorLevelsUpForGoldAndItsDismissalGivesBackPartOfIt()
        {
            using (var game = new GameSession())
            {
                Assert.Contains("labLv: label \"LV1\"", Sailors.OpenDetail(game, "1101"));
                game.Command("send " + Sailors.Detail + "/upgradeObj OnUpgradeSailor");
                string screen = game.WaitFor("labLv: label \"LV2\"", 20);
                Assert.Contains("labNextLv: label \"Lv3\"", screen);
                Assert.Contains("label_Lv: label \"+1\"", GameSession.Part(screen, "TipsSailorLvUp", "staticTipInstance"));

                // dismissing it gives back 80% of the 1000 gold of its level-up
                game.Command("click SailorItem0002");
                game.Command("send " + Sailors.Detail + " OnDeleteSailor");
                Assert.Contains("labReturnGold: label \"800\"", game.WaitFor("labReturnGold: label \"800\"", 20));
                game.Command("send " + Sailors.Detail + "/removeObj OnRemoveSailor");
                game.WaitFor("labTotalSailors: label \"3\"", 20);
                game.Command("send ManagCaptainSailorPanel OnReturnBack");
                Assert.Contains("labGold: label \"19.8K\"", game.WaitFor("labGold: label \"19.8K\"", 20));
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
                    game.WaitFor("labLv: label \"LV" + lv + "\"", 20);
                }
                game.Command("send " + Sailors.Detail + "/upgradeObj OnUpgradeSailor");
                string screen = game.WaitFor("CurrencyToDimTip", 20);
                Assert.Contains("labLv: label \"LV21\"", screen);
                game.Command("send CurrencyToDimTip PayDim");
                game.WaitFor("labLv: label \"LV22\"", 20);
                game.Command("send ManagCaptainSailorPanel OnReturnBack");
                Assert.Contains("labDiamond: label \"490\"", game.WaitFor("labDiamond: label \"490\"", 20));
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
