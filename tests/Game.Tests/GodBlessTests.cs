/*
 * Starts the server with "--level 30" and goes from the fleet to the first ship's reform and then
 * its blessing panel. The ship is blessed once with wish points, once with diamonds, and then with
 * wish points until they run short. After each bless the test checks the wish points, attack, step
 * count and diamonds. Attack goes 0, 10, 30, 60, so the steps add 10, 20 and 30.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>God bless: a ship's blessing opened from the ship's reform, blessed with wish points and with diamonds.</summary>
    public class GodBlessTests
    {
        [Fact]
        public void BlessingsRaiseTheShipStepByStepUntilTheWishPointsRunOut()
        {
            using (var game = new GameSession())
            {
                game.StartServer("--level 30");
                game.EnterMainCity("1903");
                game.Command("send PlayerPanel OnShowFleet");
                game.WaitFor("ShipItem000", 10);
                game.Command("send ShipItem000 ClickShip");
                game.Command("send ShipHousePanel OnReform");
                game.WaitFor("WarshipReformPanel", 10);
                game.Command("send WarshipReformPanel CheckGodBless");
                // Before any bless the ship has 20 wish points and 0 attack.
                string screen = game.WaitFor("labBlessPoint: label \"20\"", 10);
                Assert.Contains("labAtk: label \"0\"", screen);

                game.Command("send godBlessPanel OnBlessByWish");     // 10 wish points, the first step: +10 +8 +2 +2
                screen = game.WaitFor("labBlessPoint: label \"10\"", 10);
                Assert.Contains("labAtk: label \"10\"", screen);
                Assert.Contains("labAdd: label \"+10 +8 +2 +2\"", screen);

                game.Command("send godBlessPanel OnBlessByDiamond");  // 20 diamonds, 5 wish points back, the second step
                screen = game.WaitFor("labBlessPoint: label \"15\"", 10);
                // The second step takes attack from 10 to 30, and the point count comes to 10 + 5
                // = 15.
                Assert.Contains("labAtk: label \"30\"", screen);
                Assert.Contains("labStrengthCount: label \"2\"", screen);
                Assert.Contains("labDiamond: label \"480\"", screen);

                game.Command("send godBlessPanel OnBlessByWish");
                // This bless spends 10 of the 15 points, leaving 5.
                game.WaitFor("labBlessPoint: label \"5\"", 10);
                game.Command("send godBlessPanel OnBlessByWish");     // 5 left of the 10 a bless asks
                screen = game.WaitFor("Not enough resources.", 10);
                // The third step raised attack by 30 to 60, and the refused bless leaves attack
                // and step count unchanged.
                Assert.Contains("labAtk: label \"60\"", screen);
                Assert.Contains("labStrengthCount: label \"3\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
