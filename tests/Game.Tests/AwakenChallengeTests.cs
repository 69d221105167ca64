/*
 * Runs the awaken challenge end to end for a level-30 player who has been given the Exeter ship,
 * reached by sending OnClimbingTower and clicking AwakenChallenge. The test checks the exchange
 * shop's first entry and wins stage 1 with its speed-up card reward. It then spends the remaining
 * tries by skipping each fight to its end, until the fight button only gives the no-attempts tip.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>The awaken challenge from the war center: its stage, tries and rival fleet, a won fight's result and reward, the exchange shop. One class a test.</summary>
    public class AwakenChallengeTests
    {
        [Fact]
        public void AWonStageGivesItsTokenAndOpensTheNextStage()
        {
            using (var game = new GameSession())
            {
                game.StartServer("--level 30");
                game.EnterMainCity("7721");
                Ships.AddExeter(game);
                game.Command("send PlayerPanel OnClimbingTower");
                game.Command("click AwakenChallenge");
                // The first stage's enemy line reads Fubuki, and three tries are available at the
                // start.
                string screen = game.WaitFor("labEnemy: label \"Fubuki\"", 15);
                Assert.Contains("labTimes: label \"3\"", screen);

                game.Command("send AwakenChallengePanel OnExchange");
                Assert.Matches("AwakenStoreItem0000\\s+labName: label \"Exp book x1\"\\s+labNeed: label \"Speed-up card x10\"", game.WaitFor("AwakenStoreItem0000", 10));

                game.Command("send AwakenChallengePanel OnFight");
                screen = game.WaitFor("labReward: label \"Speed-up card x1\"", 150);   // the reward may fill a frame after the result
                Assert.Contains("labResult: label \"Victory\"", screen);
                Assert.Contains("labReward: label \"Speed-up card x1\"", screen);
                game.Command("send AwakenChallengeBalancePanel ReturnBack");
                // The win moves the panel to stage 2, whose enemy line lists Fubuki Exeter, and it
                // spends one of the three tries.
                screen = game.WaitFor("labEnemy: label \"Fubuki Exeter\"", 60);
                Assert.Contains("labStage: label \"2\"", screen);
                Assert.Contains("labTimes: label \"2\"", screen);
                for (int left = 1; left >= 0; left--)                                  // the two tries left, each fight skipped to its end
                {
                    game.Command("send AwakenChallengePanel OnFight");
                    game.WaitFor("FightPanel", 60);
                    game.Command("send FightPanel JumpFight");
                    game.WaitFor("labResult: label \"Victory\"", 30);
                    game.Command("send AwakenChallengeBalancePanel ReturnBack");
                    // Each pass waits for the tries label to show the loop counter, 1 and then 0,
                    // so the next fight starts only after the count has dropped.
                    screen = game.WaitFor("labTimes: label \"" + left + "\"", 60);
                }
                game.Command("send AwakenChallengePanel OnFight");
                // With zero tries left, OnFight yields this tip instead of a fight.
                Assert.Contains("No attempts left today.", game.WaitFor("No attempts left today.", 5));
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
