/*
 * Exercises the backpack and the item panels it leads to in the main city, one class a test, each
 * with its own player id and server start. The tests find an item's row by locating its name label
 * and searching back for the nearest BackpackItem header. They then drive the panels with send and
 * click commands and read counts and gold from the screen text. Covered are using a gold pack,
 * composing radars from parts, selling equipment, spending speed-up cards on a gun's level-up, and
 * buying exp books.
 */
using Xunit;

namespace Game.Tests
{
    public class BackpackTests
    {
        [Fact]
        public void UsingAGoldPackTakesOneAndGivesItsGold()
        {
            using (var game = new GameSession())
            {
                Buildings.EnterMainCity(game, "7801");
                game.Command("send PlayerPanel OnBackpack");
                string screen = game.WaitFor("Gold pack", 10);
                // The closing quote in the search text keeps a longer item name that begins the
                // same way from matching.
                int at = screen.IndexOf("name: label \"Gold pack\"");
                // The row is taken to be the last BackpackItem header above the name, so this
                // holds only if no other header lies between the gold pack's header and its name
                // label.
                int from = screen.LastIndexOf("BackpackItem", at);
                // The header line, cut at its newline and trimmed, gives the object name that
                // ClickOnItem is sent to.
                string item = screen.Substring(from, screen.IndexOf('\n', from) - from).Trim();
                // The count is checked only in the slice from the header to the name label, so
                // another row's num label cannot satisfy it.
                Assert.Contains("num: label \"2\"", screen.Substring(from, at - from));

                game.Command("send " + item + " ClickOnItem");
                screen = game.WaitFor("Label_Name: label \"Gold pack\"", 5);
                Assert.Contains("Label_Count: label \"2\"", screen);
                Assert.Contains("Btn_Use", screen);
                game.Command("send BackpackPanel OnUse");
                // The pack's gold shows in the backpack's gold label and in the top bar's labGold,
                // and the pack count falls from 2 to 1.
                screen = game.WaitFor("label_Gold: label \"25K\"", 10);
                Assert.Contains("Label_Count: label \"1\"", screen);
                Assert.Contains("labGold: label \"25K\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}

namespace Game.Tests
{
    /// <summary>Composing: two radar parts and 1K gold make a radar, twice; the one part left is too few.</summary>
    public class ComposeTests
    {
        [Fact]
        public void TwoPartsMakeARadarUntilThePartsRunShort()
        {
            using (var game = new GameSession())
            {
                Buildings.EnterMainCity(game, "2002");
                game.Command("send PlayerPanel OnBackpack");
                game.WaitFor("BackpackPanel", 10);
                // The Radar part detail is awaited only after PartToggle switches the backpack's
                // view.
                game.Command("click PartToggle");
                string screen = game.WaitFor("Label_Name: label \"Radar part\"", 5);
                Assert.Contains("Label_Count: label \"5\"", screen);
                // Each compose uses two parts: the count goes from 5 to 3 and gold to 19K, then to
                // 1 and 18K. The third try, with one part, gives Not enough items and changes
                // neither the count nor the gold.
                game.Command("send BackpackPanel OnCompose");
                screen = game.WaitFor("Label_Count: label \"3\"", 10);
                Assert.Contains("label_Gold: label \"19K\"", screen);
                game.Command("send BackpackPanel OnCompose");
                screen = game.WaitFor("Label_Count: label \"1\"", 10);
                Assert.Contains("label_Gold: label \"18K\"", screen);
                game.Command("send BackpackPanel OnCompose");
                screen = game.WaitFor("Not enough items.", 10);
                Assert.Contains("Label_Count: label \"1\"", screen);
                Assert.Contains("label_Gold: label \"18K\"", screen);

                // ItemToggle switches back, so the composed radars can be counted in their own
                // backpack row.
                game.Command("click ItemToggle");
                screen = game.Command("screen");
                int at = screen.IndexOf("name: label \"Radar\"");
                // Same header-to-name slice as for the gold pack; the closing quote keeps Radar
                // part from matching, and the two composes give 2.
                Assert.Contains("num: label \"2\"", screen.Substring(screen.LastIndexOf("BackpackItem", at), at - screen.LastIndexOf("BackpackItem", at)));
                Assert.Equal(0, game.Quit());
            }
        }
    }
}

namespace Game.Tests
{
    /// <summary>Equipment sale: each of the two pieces goes for its price in gold.</summary>
    public class EquipmentSaleTests
    {
        [Fact]
        public void SellingBothPiecesOfEquipmentGivesTheirGold()
        {
            using (var game = new GameSession())
            {
                Buildings.EnterMainCity(game, "2003");
                game.Command("send PlayerPanel OnBackpack");
                game.WaitFor("BackpackPanel", 10);
                game.Command("click EquipToggle");
                string screen = game.WaitFor("Label_Name: label \"Fire control computer\"", 5);
                Assert.Contains("nameLabel: label \"Armor plates\"", screen);
                game.Command("send BackpackPanel OnSaleEquip");
                // The first sale removes the fire control computer, leaves Armor plates in the
                // detail, and gold reaches 21.5K. The second sale reaches 23K and empties the
                // equipment list.
                screen = game.WaitFor("label_Gold: label \"21.5K\"", 10);
                Assert.Contains("Label_Name: label \"Armor plates\"", screen);
                Assert.DoesNotContain("Fire control computer", screen);
                game.Command("send BackpackPanel OnSaleEquip");
                screen = game.WaitFor("label_Gold: label \"23K\"", 10);
                Assert.DoesNotContain("WarshipEquipItem0000", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}

namespace Game.Tests
{
    /// <summary>Speed-up cards: each takes 5 minutes off a part's 10-minute level-up; the second ends it.</summary>
    public class SpeedUpCardTests
    {
        [Fact]
        public void TwoCardsEndTheMainGunsLevelUp()
        {
            using (var game = new GameSession())
            {
                Ships.Open(game, "2004");
                // The refit panel is reached through the house's toggle and ShipRefitOnClick.
                // LevelUp starts the 356mm gun's upgrade, and gold at 18K marks it as begun before
                // Finish opens the diamond tip.
                game.Command("click " + Ships.House + "/toggleUnit");
                game.Command("send " + Ships.House + " ShipRefitOnClick");
                game.WaitFor("TitleLabel: label \"356mm gun\"", 10);
                game.Command("click " + Ships.Refit + "/unit0/UnitItem");
                game.WaitFor("Label_LV: label \"LV1\"", 10);
                game.Command("send " + Ships.Refit + "/unitDetailedItemItem LevelUp");
                game.WaitFor("labGold: label \"18K\"", 10);
                game.Command("send " + Ships.Refit + "/unitDetailedItemItem Finish");
                string screen = game.WaitFor("TimeToDimTip", 5);
                Assert.Contains("labCardCount: label \"5\"", screen);
                // Only the hour and minute part of the time is matched, since the seconds keep
                // ticking. The tip starts with five cards and 00:09 left.
                Assert.Contains("labTime: label \"00:09:", screen);
                game.Command("send TimeToDimTip UseCard");
                screen = game.WaitFor("labCardCount: label \"4\"", 10);
                // One card leaves 00:04 and a finish price of 5 diamonds. The second card ends the
                // upgrade: the gun shows LV2 as the 406mm gun, and the tip closes.
                Assert.Contains("labTime: label \"00:04:", screen);
                Assert.Contains("labDim: label \"5\"", screen);
                game.Command("send TimeToDimTip UseCard");
                screen = game.WaitFor("Label_LV: label \"LV2\"", 10);
                Assert.Contains("TitleLabel: label \"406mm gun\"", screen);
                Assert.DoesNotContain("TimeToDimTip", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}

namespace Game.Tests
{
    /// <summary>Exp items: the captains' exp panel, opened from an exp book, buys more of them for gold.</summary>
    public class ExpItemTests
    {
        [Fact]
        public void TwoExpBooksAreBoughtForGold()
        {
            using (var game = new GameSession())
            {
                Buildings.EnterMainCity(game, "2006");
                game.Command("send PlayerPanel OnBackpack");
                string screen = game.WaitFor("Exp book", 10);
                int at = screen.IndexOf("name: label \"Exp book\"");
                int from = screen.LastIndexOf("BackpackItem", at);
                // The inline form of the gold pack's row lookup; using the book opens
                // CaptainExpPanel, where the count reads x5.
                game.Command("send " + screen.Substring(from, screen.IndexOf('\n', from) - from).Trim() + " ClickOnItem");
                game.Command("send BackpackPanel OnUse");
                Assert.Contains("labItemCount: label \"x5\"", game.WaitFor("CaptainExpPanel", 10));
                game.Command("send CaptainExpPanel OnBuyExpItem");
                game.Command("send CaptainExpPanel OnBuyExpItem");
                // Only the final count is awaited, so the two buy commands go out back to back and
                // must together raise x5 to x7.
                game.WaitFor("labItemCount: label \"x7\"", 10);
                game.Command("send CaptainExpPanel OnClose");
                screen = game.WaitFor("label_Gold: label \"19.8K\"", 10);   // 100 gold a book
                // After closing, the backpack's own count agrees with the panel's 7.
                Assert.Contains("Label_Count: label \"7\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
