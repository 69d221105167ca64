/*
 * Checks in a live session that the skill refresh button replaces the first captain's selected
 * skill. It opens account 1517's captain list and selects the first captain, then presses
 * SkillRefreshBtn. It then waits for the new skill's name and checks the new icon in the first
 * skill slot.
 */
using Xunit;

namespace Game.Tests
{
    public class CaptainSkillRefreshTests
    {
        /// <summary>The skill refresh button gives 哈尔西's selected first skill (Full salvo) the next skill he lacks.</summary>
        [Fact]
        public void ACaptainsSkillRefreshGivesHimAnotherSkill()
        {
            using (var game = new GameSession())
            {
                Captains.OpenList(game, "1517");
                game.Command("click ShiphouseCaptainItem0000");
                Assert.Contains("refreshSkillNeedNum: label \"5\"", game.WaitFor("skillNameLabel: label \"Full salvo\"", 20));
                game.Command("send " + Captains.Operate + " SkillRefreshBtn");
                string screen = game.WaitFor("skillNameLabel: label \"Spotter plane\"", 20);
                // The icon is looked for only in the screen text from SkillItem0 up to SkillItem1,
                // so a skill_102 icon in any other slot would not satisfy the check.
                Assert.Contains("icon: texture \"skill_102\"", GameSession.Part(screen, "SkillItem0", "SkillItem1"));
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
