/*
 * Checks the flagship's equipment page for player 1012 at level 30. The starting gun part comes
 * off and its bonus line empties. Armor plates from the backpack go on the hull part. The gun part
 * is put back while the hull part stays. Equipment holds the page's path for part messages, whose
 * number picks the slot: 0 for the gun, 3 for the hull.
 */
using Xunit;

namespace Game.Tests
{
    static class Equipment
    {
        public const string Page = Login.Window + "WarshipReformPanel/equipmentPanel";
    }

    public class ShipEquipmentTests
    {
        [Fact]
        public void TheFlagshipsEquipmentComesOffAndTwoPiecesGoOn()
        {
            using (var game = new GameSession())
            {
                game.StartServer("--level 30");           // the equipment page opens at level 15
                game.EnterMainCity("1012");
                game.Command("send " + Login.Window + "PlayerPanel OnShowFleet");
                game.Command("send " + Ships.House + " OnReform");
                // The reform panel counts as ready once the next-attack label reads 30. Only then
                // is the equipment page asked for.
                game.WaitFor("labNextAtk: label \"30\"", 10);
                game.Command("send " + Login.Window + "WarshipReformPanel CheckEquipment");
                string screen = game.WaitFor("labPart0: label \"Gun part: Fire control computer Lv1\"", 10);   // the new player's first piece, on the flagship
                Assert.Contains("propertyLabel: label \"Hit +300\\n\"", screen);
                game.Command("send " + Equipment.Page + " OnUnEquipPart 0");
                screen = game.WaitFor("labPart0: label \"Gun part: -\"", 10);
                Assert.Contains("propertyLabel: label \"\"", screen);
                game.Command("send " + Equipment.Page + " OnSelectPart 3");                       // the hull part: the armor plates in the backpack
                Assert.Contains("nameLabel: label \"Armor plates\"", game.WaitFor("SelectWarshipEquipTip", 10));
                // WarshipEquipItem0000 is the first item the select tip lists for the chosen slot.
                game.Command("click WarshipEquipItem0000");
                screen = game.WaitFor("labPart3: label \"Hull part: Armor plates Lv1\"", 10);
                Assert.Contains("propertyLabel: label \"HP +1000\\n\"", screen);
                game.Command("send " + Equipment.Page + " OnSelectPart 0");                       // the gun part again
                game.WaitFor("SelectWarshipEquipTip", 10);
                game.Command("click WarshipEquipItem0000");
                screen = game.WaitFor("labPart0: label \"Gun part: Fire control computer Lv1\"", 10);
                // Refitting the gun part leaves the armor plates on the hull part.
                Assert.Contains("labPart3: label \"Hull part: Armor plates Lv1\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
