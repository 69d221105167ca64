using Xunit;

namespace Game.Tests
{
    /// <summary>Medals (open at level 15): buy two, upgrade one until the medal items run short, wear both for the suit's bonus, take one off.</summary>
    public class MedalTests
    {
        [Fact]
        public void BoughtMedalsAreUpgradedWornForTheSuitAndTakenOff()
        {
            using (var game = new GameSession())
            {
                game.StartServer("--level 15");
                game.EnterMainCity("2005");
                game.Command("send PlayerPanel OnMedal");
                string screen = game.WaitFor("MedalItem0001", 10);
                Assert.Contains("labTotalCount: label \"0/2\"", screen);

                foreach (string medal in new[] { "MedalItem0000", "MedalItem0001" })
                {
                    game.Command("send " + medal + " OnShowDetail");
                    game.Command("send medalDetail OnBuyMedal");
                    game.Command("send medalDetail ConfirmPurchase");
                }
                screen = game.WaitFor("labTotalCount: label \"2/2\"", 10);
                Assert.Contains("labMedalName: label \"骑士勋章\"", screen);
                Assert.Contains("labCostItemNum: label \"3/2\"", screen);

                game.Command("send medalDetail OnUpgradeMedal");
                screen = game.WaitFor("labLevel: label \"Lv2\"", 10);
                Assert.Contains("labCostItemNum: label \"1/4\"", screen);
                game.Command("send medalDetail OnUpgradeMedal");
                screen = game.WaitFor("ItemToDiamondTip", 5);
                Assert.Contains("dimLabel: label \"30\"", screen);
                game.Command("send ItemToDiamondTip PayDim");
                screen = game.WaitFor("labLevel: label \"Lv3\"", 10);
                Assert.Contains("labCostItemNum: label \"0/6\"", screen);
                Assert.Contains("labAtk: label \"50\"", screen);      // the two medals' book bonus

                game.Command("drag MedalItem0000 Wear1");
                game.Command("drag MedalItem0001 Wear2");
                screen = game.WaitFor("labAtk: label \"470\"", 10);   // both worn: their attack and the suit's 100
                Assert.Contains("medalObj", GameSession.Part(screen, "Wear1", "Wear2"));
                Assert.Contains("labMedalLv: label \"Lv3\"", GameSession.Part(screen, "Wear2", "Wear3"));
                game.Command("drag Wear1 MedalItem0000");
                screen = game.WaitFor("labAtk: label \"260\"", 10);   // the first one off: its attack and the suit's are gone
                Assert.Contains("unlockObj", GameSession.Part(screen, "Wear1", "Wear2"));
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
