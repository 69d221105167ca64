/*
 * Plays the world boss flow on a level-30 server. The boss fight starts immediately in the first
 * class and is delayed in the second. The first test creates a guild, challenges the boss, leaves
 * the fight and reads the damage from the balance panel. It then requires that same number in the
 * player's damage, the player rank, the boss hp percent and the guild's member list. The second
 * test expects a countdown on PlayerPanel, the Waiting state and a "Not open yet." refusal.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>The world boss: its entrance and timer on the PlayerPanel, a challenge whose damage is recorded, the top rank and a guild's players.</summary>
    public class WorldBossTests
    {
        [Fact]
        public void AChallengesDamageIsRecordedInTheRanksOfThePlayerAndItsGuild()
        {
            using (var game = new GameSession())
            {
                // "--boss-wait 0" makes worldBossFighting appear right away; the timer test below
                // uses 500 to see the waiting state instead.
                game.StartServer("--level 30 --boss-wait 0");
                // The guild is created before the challenge, so the damage can be checked later in
                // WorldBossGuildRankItem0000.
                GuildJob.OpenGuild(game, "7701", "guildListWin");
                GuildJob.Create(game, "Leviathan", false, "Label_GuildName: label \"Leviathan\"");
                game.Command("send GuildPanel ReturnBack");
                Assert.Contains("worldBossFighting", game.WaitFor("worldBossFighting", 10));

                game.Command("send PlayerPanel ClickWorldBoss");
                string screen = game.WaitFor("label_state: label \"Fight\"", 10);
                Assert.Contains("label_hp: label \"100%\"", screen);
                Assert.Contains("label_myDamage: label \"0\"", screen);
                game.Command("send WorldBossPanel Challenge");
                game.WaitFor("FightPanel", 30);
                // Fights for eight seconds and then exits early, so the damage is positive but not
                // fixed. This is why later checks reuse the value read here.
                game.Command("wait 8");
                game.Command("send FightPanel ExitFight");
                game.Command("send ExitFightTips Exit");
                screen = game.WaitFor("WorldBossFightBalancePanel", 20);
                string damage = GameSession.Label(GameSession.Part(screen, "WorldBossFightBalancePanel", "label_Rank"), "damage");
                Assert.True(int.Parse(damage) > 0);
                Assert.Contains("label_Rank: label \"1\"", screen);
                // Gold is damage / 10 with integer division; for example, damage 1234 gives 123,
                // formatted by Currency.ToChineseK.
                Assert.Contains("label_Gold: label \"" + Currency.ToChineseK(int.Parse(damage) / 10) + "\"", screen);

                game.Command("send WorldBossFightBalancePanel Exit");
                // Waits up to 60 seconds, because the boss panel must show the recorded damage
                // before the rank checks run.
                screen = game.WaitFor("label_myDamage: label \"" + damage + "\"", 60);
                Assert.Contains("label_myRank: label \"1\"", screen);
                Assert.Contains("label_playerRank: label \"1 test7701 " + damage, screen);
                // Remaining hp is (200000 - damage) * 100 / 200000, rounded to two places; for
                // example, damage 1234 gives 99.383, shown as "99.38%".
                Assert.Contains("label_hp: label \"" + (float)System.Math.Round((200000 - int.Parse(damage)) * 100f / 200000, 2) + "%\"", screen);
                string guild = GameSession.Part(screen, "WorldBossGuildRankItem0000", "teamGrid");
                Assert.Contains("label_name: label \"Leviathan\"", guild);
                game.Command("send WorldBossGuildRankItem0000 Check");
                // The member line holds the rank, player name, guild role and the same damage.
                Assert.Contains("label_member: label \"1 test7701 President " + damage, game.WaitFor("label_member: label \"1 test7701", 10));
                Assert.Equal(0, game.Quit());
            }
        }
    }

    /// <summary>
    /// Starts the boss with a 500 wait, so PlayerPanel shows worldBossEnter with a timer instead of
    /// worldBossFighting.
    /// </summary>
    public class WorldBossTimerTests
    {
        [Fact]
        public void BeforeItsStartThePlayerPanelCountsDownAndAChallengeIsRefused()
        {
            using (var game = new GameSession())
            {
                game.StartServer("--level 30 --boss-wait 500");
                game.EnterMainCity("7702");
                string screen = game.WaitFor("worldBossTimer: label \"00:0", 10);
                Assert.Contains("worldBossEnter", screen);
                Assert.DoesNotContain("worldBossFighting", screen);
                game.Command("send PlayerPanel ClickWorldBoss");
                Assert.Contains("label_state: label \"Waiting\"", game.WaitFor("label_state: label \"Waiting\"", 10));
                // A challenge in the Waiting state is expected to be refused with a message rather
                // than to open FightPanel.
                game.Command("send WorldBossPanel Challenge");
                Assert.Contains("contentLabel: label \"Not open yet.\"", game.WaitFor("Not open yet.", 10));
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
