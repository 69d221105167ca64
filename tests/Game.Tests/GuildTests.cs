/*
 * Provides GuildJob, the login and create steps the other guild tests build on, and two tests of a
 * guild's first use and its error tips. OpenGuild logs an account in and opens the guild through
 * PlayerPanel. Create opens the create page, types a name if one is given, and pays with gold or
 * diamonds. Both return the screen text once an expected string appears, and callers assert on
 * that text. The server must already be started, and any earlier account's session must have quit.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>The guild: entered from the main city, a guild created by name, seen and applied to by another player, the application accepted.</summary>
    static class GuildJob
    {
        /// <summary>
        /// type reaches the create page's name field through this full path under GuildPanel's
        /// createGroup.
        /// </summary>
        public const string NameInput = "GameManager/uiRoot/PanelManager/baseWindow/GuildPanel/createGroup/nameInput";

        /// <summary>Enters the main city as account id (the session's server already running) and opens the guild; returns its screen.</summary>
        public static string OpenGuild(GameSession game, string id, string waitFor)
        {
            // waitFor decides what counts as open: guildListWin or a list item for an account
            // without a guild, the guild's name for a member.
            game.EnterMainCity(id);
            game.Command("send PlayerPanel OnGuild");
            return game.WaitFor(waitFor, 10);
        }

        /// <summary>Types a name (null: none) on the create page and pays with gold or diamonds; returns the screen once it shows `waitFor`.</summary>
        public static string Create(GameSession game, string name, bool byDiamonds, string waitFor)
        {
            game.Command("send GuildPanel ShowCreate");
            // A null name skips typing, which GuildErrorTests uses to get the empty-name tip.
            if (name != null) game.Command("type " + NameInput + " " + name);
            // byDiamonds picks which of createGroup's two create commands is sent.
            game.Command("send createGroup " + (byDiamonds ? "OnCreateByDiamond" : "OnCreateByGold"));
            return game.WaitFor(waitFor, 10);
        }
    }

    public class GuildTests
    {
        [Fact]
        public void AGuildCreatedByNameIsListedForOthersAndItsPresidentAcceptsAnApplication()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                // A fresh server has no guilds, so the list shows one page and no items.
                string screen = GuildJob.OpenGuild(game, "7401", "PageNum: label \"1/1\"");
                Assert.Contains("PageNum: label \"1/1\"", screen);
                Assert.DoesNotContain("GuildItem0000", screen);
                screen = GuildJob.Create(game, "Albatross", false, "Label_GuildName: label \"Albatross\"");
                Assert.Contains("Label_GuildName: label \"Albatross\"", screen);
                Assert.Contains("Label_GuilderName: label \"test7401\"", screen);
                Assert.Contains("Label_GuildLv: label \"1\"", screen);
                Assert.Contains("Label_GuildMemberCount: label \"1/20\"", screen);
                Assert.Contains("labGold: label \"10K\"", screen);      // 20000 less the 10000 gold a guild costs
                Assert.Equal(0, game.Quit());

                // The second account sees Albatross as the first list item, with its president and
                // 1 of 20 members. appliedObj shows only after Join.
                screen = GuildJob.OpenGuild(game, "7402", "GuildItem0000");
                string item = GameSession.Part(screen, "GuildItem0000", "PageNum");
                Assert.Contains("label_name: label \"Albatross\"", item);
                Assert.Contains("label_president: label \"test7401\"", item);
                Assert.Contains("label_number: label \"1/20\"", item);
                Assert.DoesNotContain("appliedObj", item);
                game.Command("send GuildItem0000 Join");
                screen = game.WaitFor("appliedObj", 10);
                Assert.Contains("appliedObj", GameSession.Part(screen, "GuildItem0000", "PageNum"));
                Assert.Equal(0, game.Quit());

                // As president, the first application row names test7402. After the accept,
                // Member1 is the president and Member2 the new plain Member, and the main page
                // count reads 2/20.
                screen = GuildJob.OpenGuild(game, "7401", "Label_GuildName: label \"Albatross\"");
                game.Command("send GuildPanel ShowApplyList");
                screen = game.WaitFor("GuildApplyItem0000", 10);
                Assert.Contains("label_name: label \"test7402\"", GameSession.Part(screen, "GuildApplyItem0000", "memberGroup"));
                game.Command("send GuildApplyItem0000 Accept");
                Assert.Contains("contentLabel: label \"test7402 joined the guild.\"", game.WaitFor("test7402 joined the guild.", 10));
                game.Command("send GuildPanel ShowMember");
                screen = game.WaitFor("Member2", 10);
                Assert.Contains("label_name: label \"test7401\"", GameSession.Part(screen, "Member1", "Member2"));
                string member = GameSession.Part(screen, "Member2", "guildGroup");
                Assert.Contains("label_name: label \"test7402\"", member);
                Assert.Contains("label_pos: label \"Member\"", member);
                game.Command("send GuildPanel ShowMain");
                Assert.Contains("Label_GuildMemberCount: label \"2/20\"", game.WaitFor("Label_GuildMemberCount: label \"2/20\"", 10));
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class GuildErrorTests
    {
        [Fact]
        public void AnEmptyNameTooFewDiamondsAndATakenNameShowTheirTips()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                GuildJob.OpenGuild(game, "7403", "guildListWin");
                // With no name typed, Create waits for the tip text itself rather than a page
                // label.
                string screen = GuildJob.Create(game, null, false, "Please enter a name.");
                Assert.Contains("contentLabel: label \"Please enter a name.\"", screen);
                screen = GuildJob.Create(game, "Kraken", true, "Not enough diamonds.");    // 1000 diamonds, the player has 500
                Assert.Contains("contentLabel: label \"Not enough diamonds.\"", screen);
                // The refused diamond purchase leaves the diamonds at 500.
                Assert.Contains("labDiamond: label \"500\"", screen);
                // The same name paid with gold then succeeds, so the refused attempt left the name
                // free.
                Assert.Contains("Label_GuildName: label \"Kraken\"", GuildJob.Create(game, "Kraken", false, "Label_GuildName: label \"Kraken\""));
                Assert.Equal(0, game.Quit());

                // The test expects the name check to ignore letter case: "kraken" is refused as
                // taken. Gold stays at 20K, so nothing was charged.
                GuildJob.OpenGuild(game, "7404", "GuildItem0000");
                screen = GuildJob.Create(game, "kraken", false, "This name is already taken.");
                Assert.Contains("contentLabel: label \"This name is already taken.\"", screen);
                Assert.Contains("labGold: label \"20K\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
