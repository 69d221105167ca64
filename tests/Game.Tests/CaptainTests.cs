/*
 * Drives captain features in a running game through text commands: `click`, and `send` to an
 * object's method, with WaitFor blocking on expected screen text. Captains.OpenList has to run
 * first, because it enters the main city and opens the captain list. FireSecond and UseExpBook
 * assume that list is open and leave the player back in it, so a test can chain them. Each test
 * class starts its own GameSession on its own account id (1103, 1104, 1105, 1108), so they can run
 * side by side. The tests chain resources: firing gives gold and books, books open a star or raise
 * a skill, and exp raises the captain level that caps a skill's level.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>A captain's firing for goods, its star, its skill's level-up after an exp book, the captain exercise (one class a test, so that they run side by side).</summary>
    static class Captains
    {
        /// <summary>
        /// The full path of the captain operate item, built on Login.Window. `send` and `click`
        /// address it by this path, and appended parts such as /capSkillGrid/SkillItem1 reach its
        /// children.
        /// </summary>
        public const string Operate = Login.Window + "ManagCaptainSailorPanel/captainOperateItem";

        /// <summary>Enters the main city and opens the captain list; returns its screen.</summary>
        public static string OpenList(GameSession game, string id)
        {
            // OnShowCaptains goes to PlayerPanel, which is part of the main city's screen, so the
            // city must be entered first.
            Buildings.EnterMainCity(game, id);
            game.Command("send PlayerPanel OnShowCaptains");
            // "2/200" is the captain count these accounts start with; FireSecond's "1/200" and the
            // later "6/200" count from it.
            return game.WaitFor("labCount: label \"2/200\"", 20);
        }

        /// <summary>Fires the second captain (山本, quality 4) after seeing its goods; returns the screen with the result.</summary>
        public static string FireSecond(GameSession game)
        {
            // The second row is selected, and its name is awaited, before FireBtnMethod, so the
            // fire acts on that captain and not on the first.
            game.Command("click ShiphouseCaptainItem0001");
            game.WaitFor("capNameLabel: label \"山本\"", 20);
            game.Command("send " + Operate + " FireBtnMethod");
            // FireBtnMethod opens a confirmation listing what the fire yields; the gold and the
            // book are checked there, before SureToFire confirms it.
            string screen = game.WaitFor("FireCaptainItem", 20);
            Assert.Contains("Label_Gold: label \"2000\"", screen);
            // Carriage returns are removed so the expected "\n" matches either line ending; that
            // newline makes the label end right after "Skill book", so a longer name would not
            // match.
            Assert.Contains("labName: label \"Skill book\"\n", screen.Replace("\r", ""));
            game.Command("send FireCaptainItem SureToFire");
            // The count falling from 2/200 to 1/200 shows the captain has left the list.
            return game.WaitFor("labCount: label \"1/200\"", 20);
        }

        /// <summary>From the captain list, uses the backpack's exp book (500 exp) on 哈尔西 (the first captain of the US toggle): he goes to level 3; returns the exp panel's screen, then opens him in the list again.</summary>
        public static string UseExpBook(GameSession game)
        {
            // Leaves the captain panel and opens the backpack from the main city, because the exp
            // book is used from the backpack.
            game.Command("send ManagCaptainSailorPanel OnReturnBack");
            game.Command("send PlayerPanel OnBackpack");
            string screen = game.WaitFor("name: label \"Exp book\"", 20);
            // The exp book's backpack row is found by text. The last "BackpackItem" before the
            // label starts that row's object name, and the rest of that line, trimmed, is taken as
            // the name. The screen dump therefore has to keep the name alone on its line.
            int at = screen.IndexOf("name: label \"Exp book\"");
            int from = screen.LastIndexOf("BackpackItem", at);
            game.Command("send " + screen.Substring(from, screen.IndexOf('\n', from) - from).Trim() + " ClickOnItem");
            game.Command("send BackpackPanel OnUse");
            game.WaitFor("CaptainExpPanel", 20);
            // The US toggle is clicked and then OnCheckToggle is sent, so the list refills with
            // that group; CaptainExpItem0000 is then its first captain.
            game.Command("click " + Login.Window + "CaptainExpPanel/toggleUS");
            game.Command("send " + Login.Window + "CaptainExpPanel OnCheckToggle");
            game.WaitFor("CaptainExpItem0000", 20);
            game.Command("send CaptainExpItem0000 OnUseExp");
            // This Lv3 screen is kept as the return value, before the exp panel and backpack are
            // closed.
            screen = game.WaitFor("labLv: label \"Lv3\"", 20);
            // Unwinds the exp panel and the backpack back to the captain list, then reselects the
            // first captain so callers can go on with his skills.
            game.Command("send " + Login.Window + "CaptainExpPanel OnClose");
            game.Command("send BackpackPanel ReturnBack");
            game.Command("send PlayerPanel OnShowCaptains");
            game.WaitFor("ShiphouseCaptainItem0000", 20);
            game.Command("click ShiphouseCaptainItem0000");
            return screen;
        }
    }

    public class CaptainTests
    {
        [Fact]
        public void AFiredCaptainsBooksOpenAnotherCaptainsSkillAndRaiseItAfterAnExpBook()
        {
            using (var game = new GameSession())
            {
                Captains.OpenList(game, "1103");
                string screen = Captains.FireSecond(game);
                // Only the part from FireCaptainResultItem to baseWindow is searched, so the gold
                // and book counts come from the fire result and not from other panels.
                string result = GameSession.Part(screen, "FireCaptainResultItem", "baseWindow");
                Assert.Contains("labName: label \"Gold\"", result);
                Assert.Contains("labCount: label \"x2000\"", result);
                Assert.Contains("labCount: label \"x4\"", result);          // 4 skill books for a quality 4 captain
                game.Command("send FireCaptainResultItem Closed");

                // the star opens 哈尔西's second skill for 2 advanced skill books
                game.Command("click ShiphouseCaptainItem0000");
                // Selecting the second skill slot shows its star cost as held/needed; 2/2 means
                // OpenSkill can pay it.
                game.Command("click " + Captains.Operate + "/capSkillGrid/SkillItem1");
                game.WaitFor("label_count: label \"2/2\"", 20);
                game.Command("send " + Captains.Operate + " OpenSkill");
                screen = game.WaitFor("nameLabel: label \"Finishing blow\"", 20);
                // 0/2 after the star opens: both books the fire gave were spent.
                Assert.Contains("count_label: label \"0/2\"", screen);

                // an exp book (500 exp) takes him to level 3; then his first skill rises for a skill book and 1000 gold
                Assert.Contains("labExp: label \"200/300\"", Captains.UseExpBook(game));
                // held/needed: the 4 skill books from the fire against 1 needed for Lv2.
                game.WaitFor("labItemNum: label \"4/1\"", 20);
                game.Command("send " + Captains.Operate + " SkillUpBtn");
                // After the level-up: 4 − 1 = 3 books held, and 2 are needed for Lv3.
                screen = game.WaitFor("labItemNum: label \"3/2\"", 20);
                Assert.Contains("skillLevelLabel: label \"Lv.2\"", screen);
                game.Command("send ManagCaptainSailorPanel OnReturnBack");
                // The gold is checked after leaving the captain panel, on the main screen's
                // abbreviated label.
                Assert.Contains("labGold: label \"21K\"", game.WaitFor("labGold: label \"21K\"", 20));
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class CaptainErrorTests
    {
        [Fact]
        public void ASkillStopsAtItsCaptainsLevelThenWantsABookAndItsGoldAndAStarWantsItsBooks()
        {
            using (var game = new GameSession())
            {
                Captains.OpenList(game, "1104");
                game.Command("click ShiphouseCaptainItem0000");
                game.WaitFor("capNameLabel: label \"哈尔西\"", 20);
                // At captain level 1 the first skill is already Lv1, so SkillUpBtn is refused with
                // a tip and the level stays.
                game.Command("send " + Captains.Operate + " SkillUpBtn");
                string screen = game.WaitFor("A skill cannot pass its captain's level.", 20);
                Assert.Contains("skillLevelLabel: label \"Lv.1\"", screen);

                // With 0/2 books the star cannot be paid, so OpenSkill shows the items tip and
                // slot 1 keeps its locked marker noOpenObj.
                game.Command("click " + Captains.Operate + "/capSkillGrid/SkillItem1");
                game.WaitFor("label_count: label \"0/2\"", 20);
                game.Command("send " + Captains.Operate + " OpenSkill");
                screen = game.WaitFor("Not enough items.", 20);
                Assert.Contains("noOpenObj", GameSession.Part(screen, "SkillItem1", "skillNameLabel"));

                // at level 3 his first skill wants a skill book (the star's tip is clicked away first)
                game.Command("click FloatTip065534");
                Captains.UseExpBook(game);
                // 0/1: no skill book held and one needed, so the next press must fail on items
                // rather than on captain level.
                game.WaitFor("labItemNum: label \"0/1\"", 20);
                game.Command("send " + Captains.Operate + " SkillUpBtn");
                screen = game.WaitFor("Not enough items.", 20);
                // Exactly one "Not enough items." is on screen, which shows the star's earlier tip
                // was cleared and this one comes from the skill press.
                Assert.Single(System.Text.RegularExpressions.Regex.Matches(screen, "Not enough items."));
                Assert.Contains("skillLevelLabel: label \"Lv.1\"", screen);

                // auto-recruiting leaves 1000 gold; firing 邓尼茨 (quality 3) gives 1500 gold and 3 skill books: Lv2 for 1000 gold, Lv3 wants 2000
                game.Command("send ManagCaptainSailorPanel OnRecruitCaptain");
                game.WaitFor("labCost: label \"2000\"", 20);
                game.Command("click autoToggle");
                game.Command("send basicItem OnPrimaryRecruit");
                // The auto-recruit ends with a currency tip, awaited with a longer limit (40) than
                // the other steps.
                game.WaitFor("CurrencyTip", 40);
                game.Command("send CurrencyTip OnClick");
                game.Command("send SchoolPanel OnClose");
                game.Command("send PlayerPanel OnShowCaptains");
                // 6/200: the recruit added four captains to the two the account had.
                game.WaitFor("labCount: label \"6/200\"", 20);
                // ShiphouseCaptainItem0004 is the fifth row; its name is awaited so the quality 3
                // captain is the one fired.
                game.Command("click ShiphouseCaptainItem0004");
                game.WaitFor("capNameLabel: label \"邓尼茨\"", 20);
                game.Command("send " + Captains.Operate + " FireBtnMethod");
                game.Command("send FireCaptainItem SureToFire");
                game.Command("send FireCaptainResultItem Closed");
                game.Command("click ShiphouseCaptainItem0000");
                // 3/1: the three books from the fire against the one needed for Lv2.
                game.WaitFor("labItemNum: label \"3/1\"", 20);
                game.Command("send " + Captains.Operate + " SkillUpBtn");
                // 2/2 at Lv2: one book spent and two needed for Lv3. Books suffice, so the next
                // press can only fail on gold.
                game.WaitFor("labItemNum: label \"2/2\"", 20);
                game.Command("send " + Captains.Operate + " SkillUpBtn");
                // Gold: 1000 + 1500 − 1000 = 1500 left against 2000 needed, so the tip offers to
                // cover the missing 500, and the skill stays at Lv2.
                screen = game.WaitFor("CurrencyToDimTip", 20);
                Assert.Contains("labCount: label \"500\"", GameSession.Part(screen, "CurrencyToDimTip", "staticTipInstance"));
                Assert.Contains("skillLevelLabel: label \"Lv.2\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class CaptainExerciseTests
    {
        [Fact]
        public void AnExerciseOfAPickedCaptainIsFreeFirstThenPaidInDiamonds()
        {
            using (var game = new GameSession())
            {
                Captains.OpenList(game, "1105");
                game.Command("send ManagCaptainSailorPanel OnRecruitCaptain");
                game.WaitFor("labCost: label \"2000\"", 20);
                // The exercise is opened from the recruit screen (SchoolPanel), and a captain is
                // picked from its officer list.
                game.Command("send SchoolPanel OnShowExercise");
                game.Command("send captainExercisePanel OnSelectOfficer");
                game.WaitFor("ShiphouseCaptainItem0000", 20);
                game.Command("click ShiphouseCaptainItem0000");
                string screen = game.WaitFor("labOfficer: label \"哈尔西\"", 20);
                // Before any exercise the cost reads 0.
                Assert.Contains("labCost: label \"0\"", screen);

                // OnSouch1 runs one exercise. After the free one the cost reads 10, and the reward
                // text and counter 0/10 are checked.
                game.Command("send captainExercisePanel OnSouch1");
                screen = game.WaitFor("labCost: label \"10\"", 20);
                Assert.Contains("label: label \"Gold x1010\"", screen);
                Assert.Contains("labCount: label \"0/10\"", screen);
                game.Command("send captainExercisePanel OnSouch1");
                // The paid exercise moves the counter to 1/10 and the next cost up from 10 to 20.
                screen = game.WaitFor("labCount: label \"1/10\"", 20);
                Assert.Contains("labCost: label \"20\"", screen);
                game.Command("send SchoolPanel OnClose");
                // 490 diamonds: the one paid exercise at 10 is the only diamond spend here.
                Assert.Contains("labDiamond: label \"490\"", game.WaitFor("labDiamond: label \"490\"", 20));
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class CaptainPromoteTests
    {
        [Fact]
        public void APromotionWantsAMedalWhichAnExerciseGivesThenASameNamedCaptain()
        {
            using (var game = new GameSession())
            {
                Captains.OpenList(game, "1108");
                game.Command("click ShiphouseCaptainItem0000");
                game.WaitFor("capNameLabel: label \"哈尔西\"", 20);
                game.Command("send " + Captains.Operate + " OnShowPrometionDetail");
                // Before any exercise the first star needs one medal (0/1) and no same-named
                // captain (0/0).
                Assert.Contains("labNeedCaptain: label \"0/0\"", game.WaitFor("labNeedItem: label \"0/1\"", 20));
                // Promoting without the medal opens a detail tip for the missing item; its part of
                // the screen must name the Promotion medal.
                game.Command("send CaptainPromotePanel OnPromote");
                string screen = game.WaitFor("AllGoodsDetailTip", 20);
                Assert.Contains("labName: label \"Promotion medal\"", GameSession.Part(screen, "AllGoodsDetailTip", "staticTipInstance"));

                // the free exercise gives a promotion medal
                game.Command("send CaptainPromotePanel OnClose");
                game.Command("send ManagCaptainSailorPanel OnRecruitCaptain");
                game.WaitFor("labCost: label \"2000\"", 20);
                game.Command("send SchoolPanel OnShowExercise");
                game.Command("send captainExercisePanel OnSelectOfficer");
                game.WaitFor("ShiphouseCaptainItem0000", 20);
                game.Command("click ShiphouseCaptainItem0000");
                game.WaitFor("labOfficer: label \"哈尔西\"", 20);
                // This is the free first exercise; cost 10 showing means it ran and the medal was
                // given.
                game.Command("send captainExercisePanel OnSouch1");
                game.WaitFor("labCost: label \"10\"", 20);
                game.Command("send SchoolPanel OnClose");
                game.Command("send PlayerPanel OnShowCaptains");
                game.WaitFor("ShiphouseCaptainItem0000", 20);
                game.Command("click ShiphouseCaptainItem0000");
                game.WaitFor("capNameLabel: label \"哈尔西\"", 20);
                game.Command("send " + Captains.Operate + " OnShowPrometionDetail");
                // 1/1: the exercise's medal is now held, so OnPromote can succeed.
                game.WaitFor("labNeedItem: label \"1/1\"", 20);
                game.Command("send CaptainPromotePanel OnPromote");
                // the next star wants a same-named captain and two medals
                screen = game.WaitFor("labNeedItem: label \"0/2\"", 20);
                Assert.Contains("labNeedCaptain: label \"0/1\"", screen);
                game.Command("send CaptainPromotePanel OnPromote");
                // without a same-named captain a promotion opens the picker of same-named captains (none)
                screen = game.WaitFor("addCaptainObj", 20);
                // The picker's grid, from addCaptainGrid to uicamera, holds no Item0000 entry, so
                // it lists no captains.
                Assert.DoesNotContain("Item0000", GameSession.Part(screen, "addCaptainGrid", "uicamera"));
                Assert.Contains("labNeedCaptain: label \"0/1\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
