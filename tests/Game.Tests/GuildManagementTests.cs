using Xunit;

namespace Game.Tests
{
    /// <summary>A guild of two: its president creates it and accepts the other player (GuildTests' path), then runs its jobs.</summary>
    static class GuildManagementJob
    {
        /// <summary>Account president creates guild name, account member applies, the president accepts; the president's player stays open on the main page.</summary>
        public static void TwoMembers(GameSession game, string president, string member, string name)
        {
            GuildJob.OpenGuild(game, president, "guildListWin");
            GuildJob.Create(game, name, false, "Label_GuildName: label \"" + name + "\"");
            Assert.Equal(0, game.Quit());
            GuildJob.OpenGuild(game, member, "GuildItem0000");
            game.Command("send GuildItem0000 Join");
            game.WaitFor("appliedObj", 10);
            Assert.Equal(0, game.Quit());
            GuildJob.OpenGuild(game, president, "Label_GuildName: label \"" + name + "\"");
            game.Command("send GuildPanel ShowApplyList");
            game.WaitFor("GuildApplyItem0000", 10);
            game.Command("send GuildApplyItem0000 Accept");
            game.WaitFor("joined the guild.", 10);
        }

        /// <summary>The member list's screen once it shows `waitFor`.</summary>
        public static string Members(GameSession game, string waitFor)
        {
            game.Command("send GuildPanel ShowMember");
            return game.WaitFor(waitFor, 10);
        }
    }

    public class GuildManagementTests
    {
        [Fact]
        public void ThePresidentWritesTheNoticeMakesAnOfficerHandsTheLeadAndTheEventsTellIt()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                GuildManagementJob.TwoMembers(game, "7411", "7412", "Seagull");
                game.Command("send mainGroup ShowEdit");
                game.Command("type InputPos Sail at dawn");
                game.Command("send mainGroup EditPos");
                string screen = game.WaitFor("Label_GuildDis: label \"Sail at dawn\"", 10);
                Assert.Contains("contentLabel: label \"Position changed.\"", screen);
                Assert.Contains("Label_GuildDis: label \"Sail at dawn\"", screen);

                screen = GuildManagementJob.Members(game, "label_name: label \"test7412\"");
                game.Command("send Member2 Promotion");
                screen = game.WaitFor("label_pos: label \"Officer\"", 10);
                Assert.Contains("label_pos: label \"Officer\"", GameSession.Part(screen, "Member2", "guildGroup"));

                game.Command("send GuildPanel ShowMain");
                game.Command("send mainGroup OpenTransfer");
                screen = game.WaitFor("TransferMemberItem0000", 10);
                Assert.Contains("label_name: label \"test7412\"", GameSession.Part(screen, "TransferMemberItem0000", "label_pos"));
                game.Command("click TransferMemberItem0000");
                game.Command("send mainGroup ReadyToTransfer");
                Assert.Contains("label_transfer: label \"Transfer the presidency to test7412?\"", game.Command("screen"));
                game.Command("send mainGroup SureToTransfer");
                screen = game.WaitFor("Label_GuilderName: label \"test7412\"", 10);
                Assert.Contains("contentLabel: label \"The presidency was transferred.\"", screen);
                Assert.Contains("Label_GuilderName: label \"test7412\"", screen);

                game.Command("send GuildPanel ShowEvent");
                screen = game.WaitFor("Event4", 10);
                string events = GameSession.Part(screen, "Event1", "PageNum");
                Assert.Contains("label_word: label \"test7411 handed the President to test7412 and became Member.\"", events);
                Assert.Contains("label_word: label \"test7411 made test7412 Officer.\"", events);
                Assert.Contains("label_word: label \"test7411 changed the guild's notice.\"", events);
                Assert.Contains("label_word: label \"test7412 joined the guild.\"", events);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
