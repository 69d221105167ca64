/*
 * Plays a guild stage end to end on a running server. A new guild's first stage is challenged and
 * sunk, and the end panel shows the damage and kill reward. The cleared stage then lays out cards:
 * one is taken, and a second pick is refused. The takers' list and a bought try are checked, and
 * after a new login the stage rank shows the guild and the player's damage. The battle and the
 * return from it get the longest waits, 180 and 60 seconds.
 */
using Xunit;

namespace Game.Tests
{
    public class GuildStageTests
    {
        [Fact]
        public void AStageIsFoughtToItsEndItsCardTakenTheRankShowsItAndATryIsBought()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                GuildJob.OpenGuild(game, "7441", "guildListWin");
                GuildJob.Create(game, "Gannet", false, "Label_GuildName: label \"Gannet\"");
                game.Command("send mainGroup Guanka");
                // A new guild's stage list opens on stage 1 at full hp with 3 of 3 tries.
                string screen = game.WaitFor("label_times: label \"3/3\"", 10);
                Assert.Contains("label_name: label \"1\"", screen);
                Assert.Contains("label_hp: label \"100%\"", screen);

                game.Command("send GuildGuankaPanel Challenge");
                screen = game.WaitFor("label_reward: label \"diamondsx50\"", 180);   // the Fubuki's 6000 hp sunk: the stage's kill reward
                Assert.Contains("label_damage: label \"6000\"", GameSession.Part(screen, "GuildGuankaEndPanel", "label_reward"));
                game.Command("send GuildGuankaEndPanel ReturnBack");
                // Coming back after the win has used a try (2/3). The stage shows 0% hp and lays
                // out six cards, CardItem0000 to CardItem0005.
                screen = game.WaitFor("label_times: label \"2/3\"", 60);
                Assert.Contains("label_hp: label \"0%\"", screen);
                Assert.Contains("CardItem0005", screen);

                // The picked third card shows Goldx3000 in its own slot, while CardItem0000 shows
                // Goldx2000, so the reward follows the order of taking, not the slot.
                game.Command("click CardItem0002");
                screen = game.WaitFor("Goldx3000", 10);      // the first taker gets the first card, shown where it was picked
                Assert.Contains("label_name: label \"Goldx3000\"", GameSession.Part(screen, "CardItem0002", "CardItem0003"));
                Assert.Contains("label_name: label \"Goldx2000\"", GameSession.Part(screen, "CardItem0000", "CardItem0001"));
                game.Command("wait 2");                     // the cards turn over one by one first
                game.Command("click CardItem0001");
                // The same player picking a second card gets the already-claimed tip.
                Assert.Contains("contentLabel: label \"Reward already claimed.\"", game.WaitFor("Reward already claimed.", 10));
                game.Command("send GuildGuankaPanel CheckReward");
                // The takers' list's first row, cut before label_time, names test7441 and the
                // Goldx3000 card.
                string taken = GameSession.Part(game.WaitFor("GuildGuankaMemberRewardItem0000", 10), "GuildGuankaMemberRewardItem0000", "label_time");
                Assert.Contains("label_name: label \"test7441\"", taken);
                Assert.Contains("label_reward: label \"Goldx3000\"", taken);

                // BuyTimes raises the tries from 2/3 to 3/4, adding to both numbers, and the next
                // purchase shows a price of 40. NextGuanka switches to stage 2 at full hp, read at
                // once without a wait.
                game.Command("send GuildGuankaPanel BuyTimes");
                screen = game.WaitFor("label_times: label \"3/4\"", 10);
                Assert.Contains("label_buyCost: label \"40\"", screen);
                game.Command("send GuildGuankaPanel NextGuanka");
                screen = game.Command("screen");
                Assert.Contains("label_name: label \"2\"", screen);
                Assert.Contains("label_hp: label \"100%\"", screen);
                Assert.Equal(0, game.Quit());

                // After a new login, the first rank row is Gannet. Clicking it opens the
                // per-member progress, where test7441's damage matches the 6000 from the end
                // panel.
                GuildJob.OpenGuild(game, "7441", "Label_GuildName: label \"Gannet\"");
                game.Command("send GuildPanel ShowGuanka");
                string rank = GameSession.Part(game.WaitFor("GuildGuankaRankItem0000", 10), "GuildGuankaRankItem0000", "label_progress");
                Assert.Contains("label_name: label \"Gannet\"", rank);
                game.Command("click GuildGuankaRankItem0000");
                string member = GameSession.Part(game.WaitFor("GuildGuankaProgressMemberItem0000", 10), "GuildGuankaProgressMemberItem0000", "label_pos");
                Assert.Contains("label_name: label \"test7441\"", member);
                Assert.Contains("label_damage: label \"6000\"", member);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
