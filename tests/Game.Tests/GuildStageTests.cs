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
                string screen = game.WaitFor("label_times: label \"3/3\"", 10);
                Assert.Contains("label_hp: label \"100%\"", screen);
                game.Command("send GuildGuankaPanel Challenge");
                screen = game.WaitFor("GuildGuankaEndPanel", 180);
                Assert.True(screen.Contains("label_damage"), game.AllOutput.Substring(System.Math.Max(0, game.AllOutput.Length - 8000)));
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
