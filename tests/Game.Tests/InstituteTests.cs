/*
 * Tests of the institute reached by clicking the island's institute building and entering it.
 * Research takes its gold and iron at once, runs a timer and raises the project's level when the
 * time is up; a new login shows the level and gold kept. The second test pays diamonds for missing
 * gold, queues a second research behind the running one and pays diamonds to finish the running
 * one, which then starts the queued one.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>The institute: entered from the island's institute building, a technology researched (one class a test, so that they run side by side).</summary>
    static class Institute
    {
        /// <summary>
        /// Returns once ProjectItem2 shows, so at least three project rows are listed before
        /// callers cut parts out.
        /// </summary>
        public static string Open(GameSession game)
        {
            game.Command("click BuildViewManager/island/GRADUATESCHOOL");
            game.WaitFor("buildItem", 5);
            // EnterIn on the building's popup opens the institute page.
            game.Command("send buildItem EnterIn");
            return game.WaitFor("ProjectItem2", 10);
        }

        /// <summary>Shows a project's details and presses research.</summary>
        public static void Research(GameSession game, string item)
        {
            // Research is pressed right after the detail is asked for, without waiting; the detail
            // panel is the one shown for that item.
            game.Command("send " + item + " OnShowDetail");
            game.Command("send projectDetailDetail OnResearch");
        }
    }

    public class InstituteTests
    {
        [Fact]
        public void ResearchTakesItsCostAndRaisesTheLevelWhenItsTimeIsUpAndTheServerKeepsIt()
        {
            using (var game = new GameSession())
            {
                Buildings.EnterMainCity(game, "7701");
                Institute.Open(game);
                game.Command("send ProjectItem0 OnShowDetail");
                string screen = game.WaitFor("labNeedTime: label \"00:00:10\"", 5);
                Assert.Contains("labName: label \"Gunnery\"", GameSession.Part(screen, "projectDetailDetail", "labLevel"));
                // Gunnery level 1 costs 2K gold and 200 iron and takes ten seconds.
                Assert.Contains("labNeedValue: label \"2K\"", screen);
                Assert.Contains("labNeedValue: label \"200\"", screen);

                game.Command("send projectDetailDetail OnResearch");
                // The player starts with 20K of each: 20K less 2K leaves 18K gold, and 20K less
                // 200 leaves 19.8K iron.
                screen = game.WaitFor("labGold: label \"18K\"", 10);
                Assert.Contains("labIron: label \"19.8K\"", screen);
                // Under ten seconds remain, so the timer begins "00:00:0".
                Assert.Contains("labTime: label \"00:00:0", GameSession.Part(screen, "ProjectItem0", "ProjectItem1"));
                // While the research runs the detail shows a finish button where research was.
                Assert.Contains("finishButton", GameSession.Part(screen, "projectDetailDetail", "labTip"));

                // Up to 20 seconds covers the ten-second research and the update of the list.
                screen = game.WaitFor("labLevel: label \"Lv.2\"", 20);
                Assert.Contains("labLevel: label \"Lv.2\"", GameSession.Part(screen, "ProjectItem0", "ProjectItem1"));
                Assert.Contains("labLevel: label \"LV.2\"", screen);
                // The next level takes an hour, shown on the same detail.
                Assert.Contains("labNeedTime: label \"01:00:00\"", screen);
                Assert.Equal(0, game.Quit());

                // A new login on the same server: the kept level and gold below come from the
                // server, not the earlier screen.
                game.EnterMainCity("7701");
                screen = Institute.Open(game);
                Assert.Contains("labLevel: label \"Lv.2\"", GameSession.Part(screen, "ProjectItem0", "ProjectItem1"));
                Assert.Contains("labGold: label \"18K\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class InstituteCostAndQueueTests
    {
        [Fact]
        public void TooFewResourcesShowTheirTipAResearchWaitsBehindTheRunningOneAndDiamondsFinishIt()
        {
            using (var game = new GameSession())
            {
                Buildings.EnterMainCity(game, "7702");
                Institute.Open(game);
                // damage control asks 30K gold, the player has 20K: the lack costs 100 diamonds
                Institute.Research(game, "ProjectItem1");
                // Damage control's 30K gold less the 20K held is a 10K lack, at 100 diamonds.
                string screen = game.WaitFor("CurrencyToDimTip", 5);
                Assert.Contains("labCount: label \"10K\"", screen);
                Assert.Contains("dimLabel: label \"100\"", screen);
                game.Command("send CurrencyToDimTip PayDim");
                // The account holds 500 diamonds, so paying 100 leaves 400, and all 20K gold is
                // spent.
                screen = game.WaitFor("labDiamond: label \"400\"", 10);
                Assert.Contains("labGold: label \"0\"", screen);
                Assert.Contains("labTime: label \"00:29:", GameSession.Part(screen, "ProjectItem1", "ProjectItem2"));
                // While a research runs, Gunnery's row has no research button.
                Assert.DoesNotContain("researchButtonObj", GameSession.Part(screen, "ProjectItem0", "ProjectItem1"));

                Institute.Research(game, "ProjectItem0");
                // Gunnery's 2K gold with no gold left costs 20 diamonds, the same rate as 10K for
                // 100.
                Assert.Contains("dimLabel: label \"20\"", game.WaitFor("dimLabel: label \"20\"", 5));
                game.Command("send CurrencyToDimTip PayDim");
                screen = game.WaitFor("labDiamond: label \"380\"", 10);
                // Paid for, Gunnery waits behind the running research instead of starting, and its
                // detail can cancel it.
                Assert.Contains("labWaiting", GameSession.Part(screen, "ProjectItem0", "ProjectItem1"));
                Assert.Contains("cancelButton", GameSession.Part(screen, "projectDetailDetail", "labTip"));

                game.Command("send ProjectItem1 OnShowDetail");
                game.Command("send projectDetailDetail OnFinishResearch");
                // Finishing the rest of damage control's time costs 30 diamonds.
                Assert.Contains("labDim: label \"30\"", game.WaitFor("TimeToDimTip", 5));
                game.Command("send TimeToDimTip PayDim");
                // 380 less 30 leaves 350.
                screen = game.WaitFor("labDiamond: label \"350\"", 10);
                Assert.Contains("labLevel: label \"MAX\"", GameSession.Part(screen, "ProjectItem1", "ProjectItem2"));
                Assert.Contains("labLevel: label \"LV.2\"", screen);
                // With damage control done, the queued Gunnery starts and its timer runs.
                Assert.Contains("labTime: label \"00:00:", GameSession.Part(screen, "ProjectItem0", "ProjectItem1"));
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
