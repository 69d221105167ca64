/*
 * Covers medals end to end through the UI and the suit rule in-process. The UI test's asserts form
 * a chain of item counts and attack values: two medals are bought, one is upgraded twice with the
 * shortfall of the second upgrade paid in diamonds, then both are worn and one is taken off. The
 * in-process test builds a MedalSuitInfo directly. It checks how many bonuses a number of worn
 * medals lights and that GetFightProperty sums only the lit bonuses.
 */
using System.Linq;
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

                // Each medal is bought through its detail view and a confirm. The wait after the
                // loop checks that both arrived through the 2/2 count.
                foreach (string medal in new[] { "MedalItem0000", "MedalItem0001" })
                {
                    game.Command("send " + medal + " OnShowDetail");
                    game.Command("send medalDetail OnBuyMedal");
                    game.Command("send medalDetail ConfirmPurchase");
                }
                screen = game.WaitFor("labTotalCount: label \"2/2\"", 10);
                Assert.Contains("labMedalName: label \"骑士勋章\"", screen);
                // 3/2 means three medal items held against two needed for the next level.
                Assert.Contains("labCostItemNum: label \"3/2\"", screen);

                game.Command("send medalDetail OnUpgradeMedal");
                screen = game.WaitFor("labLevel: label \"Lv2\"", 10);
                // After Lv2, 3 − 2 = 1 item is left and 4 are needed.
                Assert.Contains("labCostItemNum: label \"1/4\"", screen);
                game.Command("send medalDetail OnUpgradeMedal");
                // With too few items the upgrade offers to pay the shortfall in diamonds, priced
                // at 30 here.
                screen = game.WaitFor("ItemToDiamondTip", 5);
                Assert.Contains("dimLabel: label \"30\"", screen);
                game.Command("send ItemToDiamondTip PayDim");
                screen = game.WaitFor("labLevel: label \"Lv3\"", 10);
                // Lv3 used the last item, leaving 0 of 6.
                Assert.Contains("labCostItemNum: label \"0/6\"", screen);
                Assert.Contains("labAtk: label \"50\"", screen);      // the two medals' book bonus

                game.Command("drag MedalItem0000 Wear1");
                game.Command("drag MedalItem0001 Wear2");
                screen = game.WaitFor("labAtk: label \"470\"", 10);   // both worn: their attack and the suit's 100
                Assert.Contains("medalObj", GameSession.Part(screen, "Wear1", "Wear2"));
                Assert.Contains("labMedalLv: label \"Lv3\"", GameSession.Part(screen, "Wear2", "Wear3"));
                game.Command("drag Wear1 MedalItem0000");
                // 470 − 260 = 210 is taken away: the first medal's attack plus the suit's 100.
                screen = game.WaitFor("labAtk: label \"260\"", 10);   // the first one off: its attack and the suit's are gone
                Assert.Contains("unlockObj", GameSession.Part(screen, "Wear1", "Wear2"));
                Assert.Equal(0, game.Quit());
            }
        }
    }
}

namespace Game.Tests
{
    /// <summary>The suit rules the medal panel's bonus rests on (in-process).</summary>
    public class MedalSuitRuleTests
    {
        [Fact]
        public void ASuitLightsItsBonusesByTheMedalsWornAndAddsOnlyTheLitOnes()
        {
            var pair = new MedalSuitInfo { conventionType = 2 };
            // With a suit of 2, one worn medal lights nothing and two light one bonus.
            Assert.Equal(new[] { 0, 1 }, new[] { pair.GetSuitPropLightCount(1), pair.GetSuitPropLightCount(2) });

            var four = new MedalSuitInfo { conventionType = 4 };
            // For a suit of 4 the lit count is the number worn minus 1. GetSuitLightNeedCount
            // gives the medals needed for each bonus, lit index + 2.
            Assert.Equal(new[] { 0, 1, 2, 3 }, new[] { 1, 2, 3, 4 }.Select(four.GetSuitPropLightCount));
            Assert.Equal(new[] { 2, 3, 4 }, new[] { 0, 1, 2 }.Select(four.GetSuitLightNeedCount));

            // Ids and values are added in pairs, and the order of the pairs is the order of the
            // bonuses, so the third bonus is atk 200.
            four.AddSuitPropertyId((byte)FightPropertyType.atk);
            four.AddSuitPropertyValue(100);
            four.AddSuitPropertyId((byte)FightPropertyType.healthVolume);
            four.AddSuitPropertyValue(500);
            four.AddSuitPropertyId((byte)FightPropertyType.atk);
            four.AddSuitPropertyValue(200);
            // Two worn medals light one bonus, atk 100. Four light three bonuses, which sum to atk
            // 100 + 200 = 300 and hp volume 500.
            FightProperty two = four.GetFightProperty(four.GetSuitPropLightCount(2)), all = four.GetFightProperty(four.GetSuitPropLightCount(4));
            Assert.Equal(100f, two.atk);
            Assert.Equal(0f, two.hpVolume);
            Assert.Equal(300f, all.atk);
            Assert.Equal(500f, all.hpVolume);
        }
    }
}
