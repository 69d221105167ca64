/*
 * Three tests of the climbing tower beyond a plain fight, each opening the axis tower through
 * Climbing.OpenTower on a server started at level 50. JumpFight skips a floor without a FightPanel
 * and makes the player its champion. The champion info shows the gold and copper key won, and from
 * it a champion ship, Bismarck, is hired. Five skipped floors then offer a blessing paid in stars,
 * and the player appears in the tower's floor ranking and in the rank panel's exploit ranking. The
 * last test checks that skipping stops once a floor's enemies outweigh the ships, and that the
 * stars fall as the margin narrows.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>The climbing tower's extras: a floor skipped by fight power, the champion's info, a champion ship hired, a blessing bought with stars every 5 floors, the floor and exploit rankings. One class a test.</summary>
    public class ClimbingChampionTests
    {
        [Fact]
        public void ASkippedFloorMakesTheChampionWhoseShipIsHired()
        {
            using (var game = new GameSession())
            {
                game.StartServer("--level 50");
                Climbing.OpenTower(game, "7811", "OnCheckAxis");
                game.WaitFor("labName: label \"Fubuki\"", 10);
                // Skipping floor 1 moves to Stage 2 with 3 stars and opens no FightPanel, so no
                // battle is played.
                game.Command("send ClimbingEnemy1 JumpFight");
                string home = game.WaitFor("labCurrentStage: label \"Stage 2\"", 10);
                Assert.Contains("labGotStar: label \"3\"", home);
                Assert.DoesNotContain("FightPanel", home);

                game.Command("send ClimbingHomePanel OnShowChampionInfo");
                string champion = game.WaitFor("labGetGold: label \"1.5K\"", 10);
                Assert.Contains("labName: label \"test7811\"", champion);
                Assert.Contains("labCopperKeyCount: label \"1\"", champion);

                // OnSelectOneBeer picks the hire offer; the home panel then lists Bismarck with 5
                // helps left today.
                game.Command("send ClimbingChampionPanel OnRecruitChampion");
                game.Command("send RecruitChampionPanel OnSelectOneBeer");
                home = game.WaitFor("labName: label \"Bismarck\"", 10);
                Assert.Contains("ClimbingHomePanel", home);
                Assert.Contains("Helps left today: 5", home);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class ClimbingBlessingTests
    {
        [Fact]
        public void FiveSkippedFloorsOfferABlessingAndRankThePlayer()
        {
            using (var game = new GameSession())
            {
                game.StartServer("--level 50");
                Climbing.OpenTower(game, "7812", "OnCheckAxis");
                game.Command("send ClimbingHomePanel OnShowChampionInfo");
                // Bismarck is hired before any floor is skipped.
                game.Command("send ClimbingChampionPanel OnRecruitChampion");
                game.Command("send RecruitChampionPanel OnSelectOneBeer");
                game.WaitFor("labName: label \"Bismarck\"", 10);
                // This loop skips floors 1 to 4, and each wait names the stage that opens; the
                // JumpFight after the loop clears floor 5, which brings up the blessing rather
                // than Stage 6.
                for (int floor = 2; floor <= 5; floor++)
                {
                    game.Command("send ClimbingEnemy1 JumpFight");
                    game.WaitFor("labCurrentStage: label \"Stage " + floor + "\"", 10);
                }
                game.Command("send ClimbingEnemy1 JumpFight");
                string bless = game.WaitFor("ClimbingBuffItem", 10);
                // 5 floors at 3 stars each give 15 stars.
                Assert.Contains("labCurrentStars: label \"15\"", bless);
                Assert.Contains("labValue: label \"5%\"", bless);

                game.Command("click GameManager/uiRoot/PanelManager/baseWindow/ClimbingTowerPanel/buffView/grid/ClimbingBuffItem");
                game.Command("send buffView OnConfirm");
                // Buying the 5% blessing leaves 12 of the 15 stars, so it cost 3, and the tower
                // then opens Stage 6.
                string home = game.WaitFor("labCurrentStars: label \"12\"", 10);
                Assert.Contains("labIncreaseAttack: label \"5%\"", home);
                Assert.Contains("labCurrentStage: label \"Stage 6\"", home);

                game.Command("send ClimbingHomePanel OnReturnBack");
                game.Command("send ClimbingCheckCampPanel OnRanking");
                // The tower's own ranking shows 5 cleared stages for the player.
                string ranking = game.WaitFor("labClearStage: label \"5\"", 10);
                Assert.Contains("test7812", ranking);

                game.Command("send PlayerPanel OnRank");
                game.Command("send RankPanel OnClickToggle 1");   // the climbing toggle (RankType 5)
                // The climbing ranking shows an exploit of 15 for the player, the same number as
                // the stars earned.
                ranking = game.WaitFor("labExploit: label \"15\"", 10);
                Assert.Contains("test7812", ranking);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class ClimbingSkipRuleTests
    {
        [Fact]
        public void AFloorIsSkippedOnlyWhileTheShipsOutweighItsEnemiesAndItsStarsGoByHowMuch()
        {
            using (var game = new GameSession())
            {
                game.StartServer("--level 50");
                Climbing.OpenTower(game, "7813", "OnCheckAxis");
                string home = game.WaitFor("labName: label \"Fubuki\"", 10);
                // Part cuts the screen from ClimbingEnemy1 to ClimbingEnemy2, so only the first
                // enemy's skip button is checked.
                Assert.Contains("BtnJump", GameSession.Part(home, "ClimbingEnemy1", "ClimbingEnemy2"));
                game.Command("send ClimbingEnemy1 JumpFight");           // the Fubuki (900) against 300: 3 stars
                game.WaitFor("labCurrentStage: label \"Stage 2\"", 10);
                game.Command("send ClimbingEnemy1 JumpFight");           // against 760: less than 1.5 times, 1 star
                home = game.WaitFor("labCurrentStage: label \"Stage 3\"", 10);
                // 3 stars from the first skip plus 1 from the second make 4.
                Assert.Contains("labGotStar: label \"4\"", game.WaitFor("labGotStar: label \"4\"", 10));
                home = game.Command("screen");
                Assert.DoesNotContain("BtnJump", GameSession.Part(home, "ClimbingEnemy1", "ClimbingEnemy2"));   // 1180 outweighs it
                game.Command("send ClimbingEnemy1 JumpFight");
                // With the skip button gone, this JumpFight is not acted on, and the stage stays
                // at 3 through the short wait.
                Assert.Contains("labCurrentStage: label \"Stage 3\"", game.WaitFor("labCurrentStage", 3));
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
