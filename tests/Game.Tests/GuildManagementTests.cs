/*
 * Drives a running game through a two-player guild's management by sending commands and waiting
 * for text on the screen. TwoMembers builds the guild: the president creates it, the member
 * applies, and the president accepts, and it leaves the president logged in for the caller to
 * carry on. The three tests then exercise several jobs: the notice edit, promotion, presidency
 * transfer, a member leaving and being fired, disbanding, and technology contributions. Each is
 * checked against the panel labels and the event list. Accounts log in with EnterMainCity or
 * OpenGuild, and each must Quit with 0 before the next account logs into the same server. An
 * account shows on screen as "test" followed by its id.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>A guild of two: its president creates it and accepts the other player (GuildTests' path), then runs its jobs.</summary>
    static class GuildManagementJob
    {
        /// <summary>Account president creates guild name, account member applies, the president accepts; the president's player stays open on the main page.</summary>
        public static void TwoMembers(GameSession game, string president, string member, string name)
        {
            // The president has no guild yet, so the guild list window is what counts as open.
            // Create pays with gold and waits for the new name on the guild's main page.
            GuildJob.OpenGuild(game, president, "guildListWin");
            GuildJob.Create(game, name, false, "Label_GuildName: label \"" + name + "\"");
            Assert.Equal(0, game.Quit());
            // With one guild on the server, the member finds it as the list's first item,
            // GuildItem0000. appliedObj appearing on the screen shows the application was
            // recorded.
            GuildJob.OpenGuild(game, member, "GuildItem0000");
            game.Command("send GuildItem0000 Join");
            game.WaitFor("appliedObj", 10);
            Assert.Equal(0, game.Quit());
            // Back as president, the first item of the application list is the member's request.
            // The "joined the guild." tip ends the helper, which leaves this session open without
            // quitting.
            GuildJob.OpenGuild(game, president, "Label_GuildName: label \"" + name + "\"");
            game.Command("send GuildPanel ShowApplyList");
            game.WaitFor("GuildApplyItem0000", 10);
            game.Command("send GuildApplyItem0000 Accept");
            game.WaitFor("joined the guild.", 10);
        }

        /// <summary>The member list's screen once it shows `waitFor`.</summary>
        public static string Members(GameSession game, string waitFor)
        {
            // The member page appears only after ShowMember. Callers pass the row label they need,
            // so the wait ends only once that row is drawn.
            game.Command("send GuildPanel ShowMember");
            return game.WaitFor(waitFor, 10);
        }
    }

    public class GuildManagementTests
    {
        /// <summary>
        /// The president runs four jobs in order (notice, promotion, transfer, events), all in the
        /// one session that TwoMembers left open.
        /// </summary>
        [Fact]
        public void ThePresidentWritesTheNoticeMakesAnOfficerHandsTheLeadAndTheEventsTellIt()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                GuildManagementJob.TwoMembers(game, "7411", "7412", "Seagull");
                // ShowEdit opens the notice input, type fills InputPos, and EditPos submits it.
                // The wait on Label_GuildDis proves the new text reached the main page, not only
                // the tip.
                game.Command("send mainGroup ShowEdit");
                game.Command("type InputPos Sail at dawn");
                game.Command("send mainGroup EditPos");
                string screen = game.WaitFor("Label_GuildDis: label \"Sail at dawn\"", 10);
                Assert.Contains("contentLabel: label \"Position changed.\"", screen);
                Assert.Contains("Label_GuildDis: label \"Sail at dawn\"", screen);

                // Member1 is the president and Member2 the other member. Promotion on Member2
                // makes test7412 Officer, and the check looks only at the screen text from Member2
                // to guildGroup, so it cannot match the president's row.
                screen = GuildManagementJob.Members(game, "label_name: label \"test7412\"");
                game.Command("send Member2 Promotion");
                screen = game.WaitFor("label_pos: label \"Officer\"", 10);
                Assert.Contains("label_pos: label \"Officer\"", GameSession.Part(screen, "Member2", "guildGroup"));

                // The transfer list's first item must be test7412, the only other member. Clicking
                // it selects it, ReadyToTransfer shows a confirmation that is read at once without
                // a wait, and SureToTransfer commits. Label_GuilderName then names the new
                // president.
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
                // Four events are expected: the join, the notice, the promotion and the handover.
                // Waiting for Event4 makes sure all rows are drawn before the section from Event1
                // to PageNum is searched. The checks do not fix the rows' order.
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

    public class GuildLeaveTests
    {
        /// <summary>
        /// A plain member is refused the edit and leaves, then applies again and is fired by the
        /// president, who finally disbands the guild.
        /// </summary>
        [Fact]
        public void AMemberCannotEditLeavesAndIsFiredAfterJoiningAgainThenThePresidentDisbands()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                // TwoMembers leaves the president logged in, so that session quits before the
                // member can log in.
                GuildManagementJob.TwoMembers(game, "7421", "7422", "Petrel");
                Assert.Equal(0, game.Quit());

                GuildJob.OpenGuild(game, "7422", "Label_GuildName: label \"Petrel\"");
                game.Command("wait 2");                       // the guild's technology and nation answers refresh the panel first
                game.Command("send mainGroup ShowEdit");
                // A plain member pressing ShowEdit gets the officer-only tip instead of the edit
                // input.
                Assert.Contains("contentLabel: label \"Only guild officers can do this.\"", game.WaitFor("Only guild officers can do this.", 10));
                // ShowExit and ExitGuild leave the guild. The screen falls back to the guild list,
                // where Petrel shows 1/20: the president alone.
                game.Command("send mainGroup ShowExit");
                game.Command("send mainGroup ExitGuild");
                string screen = game.WaitFor("GuildItem0000", 10);
                Assert.Contains("label_name: label \"Petrel\"", GameSession.Part(screen, "GuildItem0000", "PageNum"));
                Assert.Contains("label_number: label \"1/20\"", GameSession.Part(screen, "GuildItem0000", "PageNum"));
                game.Command("send GuildItem0000 Join");
                game.WaitFor("appliedObj", 10);
                Assert.Equal(0, game.Quit());

                // The president accepts the second application the same way TwoMembers does.
                GuildJob.OpenGuild(game, "7421", "Label_GuildName: label \"Petrel\"");
                game.Command("send GuildPanel ShowApplyList");
                game.WaitFor("GuildApplyItem0000", 10);
                game.Command("send GuildApplyItem0000 Accept");
                game.WaitFor("joined the guild.", 10);
                GuildManagementJob.Members(game, "label_name: label \"test7422\"");
                // PosSort orders the list by position, which puts test7422 at Member2 so that Fire
                // targets it. Fire picks the member and GuildPanel FireMember confirms the
                // dismissal.
                game.Command("send memberGroup PosSort");
                Assert.Contains("label_name: label \"test7422\"", GameSession.Part(game.Command("screen"), "Member2", "guildGroup"));
                game.Command("send Member2 Fire");
                game.Command("send GuildPanel FireMember");
                screen = game.WaitFor("The member was dismissed.", 10);
                Assert.Contains("contentLabel: label \"The member was dismissed.\"", screen);
                game.Command("send GuildPanel ShowMain");
                Assert.Contains("Label_GuildMemberCount: label \"1/20\"", game.WaitFor("Label_GuildMemberCount: label \"1/20\"", 10));

                game.Command("send GuildPanel ShowEvent");
                // Newest first, the dismissal is Event1 and the leaving is Event3, with the second
                // join between them. Waiting for Event5 makes sure the list is fully drawn.
                screen = game.WaitFor("Event5", 10);
                Assert.Contains("label_word: label \"test7421 dismissed test7422 from the guild.\"", GameSession.Part(screen, "Event1", "Event2"));
                Assert.Contains("label_word: label \"test7422 left the guild.\"", GameSession.Part(screen, "Event3", "Event4"));
                // Disbanding needs a word typed into DisInput. After the tip, the screen returns
                // to the guild list, which now has a single page and no GuildItem0000.
                game.Command("send mainGroup ShowDisband");
                game.Command("type DisInput dismiss");
                game.Command("send mainGroup Disband");
                screen = game.WaitFor("The guild was disbanded.", 10);
                Assert.Contains("contentLabel: label \"The guild was disbanded.\"", screen);
                screen = game.WaitFor("PageNum: label \"1/1\"", 10);
                Assert.Contains("guildListWin", screen);
                Assert.DoesNotContain("GuildItem0000", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class GuildTechnologyTests
    {
        /// <summary>
        /// One president, alone in a new guild, contributes with diamonds and gold, and the test
        /// follows the points to a level-up and a refused contribution.
        /// </summary>
        [Fact]
        public void ContributionsInDiamondsAndGoldRaiseTheGuildLevelAndTooLittleGoldShowsItsTip()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                GuildJob.OpenGuild(game, "7431", "guildListWin");
                GuildJob.Create(game, "Tern", false, "Label_GuildName: label \"Tern\"");   // 10000 gold of 20000 left
                // Donate opens the technology list. The first technology starts at 0/1000, and the
                // third needs guild level 2, so clicking it only brings up the too-low tip.
                game.Command("send mainGroup Donate");
                string screen = game.WaitFor("TechnologyItem0001", 10);
                Assert.Contains("label_pro: label \"0/1000\"", GameSession.Part(screen, "TechnologyItem0000", "TechnologyItem0001"));
                Assert.Contains("label_need: label \"Guild level required:2\"", GameSession.Part(screen, "TechnologyItem0002", "Btn_LvUp"));
                game.Command("click TechnologyItem0002");
                Assert.Contains("contentLabel: label \"Your guild level is too low.\"", game.WaitFor("Your guild level is too low.", 10));
                // The first technology's contributions cost 10000 gold (item 0) or 20 diamonds
                // (item 1).
                game.Command("click TechnologyItem0000");
                screen = game.WaitFor("ContributionItem0001", 10);
                Assert.Contains("label_cost: label \"10000\"", GameSession.Part(screen, "ContributionItem0000", "ContributionItem0001"));
                Assert.Contains("label_cost: label \"20\"", GameSession.Part(screen, "ContributionItem0001", "label_times"));
                // One diamond contribution gives 200 points and takes diamonds from 500 to 480,
                // and the next diamond contribution costs 50.
                game.Command("click ContributionItem0001");
                screen = game.WaitFor("label_point: label \"200\"", 10);
                Assert.Contains("label_cost: label \"50\"", GameSession.Part(screen, "ContributionItem0001", "label_times"));
                Assert.Contains("labDiamond: label \"480\"", screen);
                game.Command("send techGroup ShowTechnology");
                Assert.Contains("label_pro: label \"200/1000\"", GameSession.Part(game.Command("screen"), "TechnologyItem0000", "TechnologyItem0001"));

                // The gold contribution spends the last 10000 gold for 1000 points, so label_point
                // becomes 200 + 1000 = 1200. The guild reaches level 2 with 25 places, and the
                // next gold contribution costs 20000.
                game.Command("click TechnologyItem0000");
                game.Command("click ContributionItem0000");
                screen = game.WaitFor("label_point: label \"1200\"", 10);
                Assert.Contains("Label_GuildLv: label \"2\"", screen);
                Assert.Contains("Label_GuildMemberCount: label \"1/25\"", screen);
                Assert.Contains("label_cost: label \"20000\"", GameSession.Part(screen, "ContributionItem0000", "ContributionItem0001"));
                // With no gold left, the second gold contribution shows the not-enough-gold tip.
                game.Command("click ContributionItem0000");
                Assert.Contains("contentLabel: label \"Not enough gold.\"", game.WaitFor("Not enough gold.", 10));
                game.Command("send techGroup ShowTechnology");
                screen = game.Command("screen");
                // The first technology now reads 200/3000: of the 1200 points, 1000 went into the
                // level-up and 200 remain toward the next goal.
                Assert.Contains("label_pro: label \"200/3000\"", GameSession.Part(screen, "TechnologyItem0000", "TechnologyItem0001"));
                Assert.Contains("label_pro: label \"0/2000\"", GameSession.Part(screen, "TechnologyItem0002", "Btn_LvUp"));   // open at the guild's level 2

                // Both event lines are searched over the whole screen once Event3 is drawn, so
                // their order is not checked.
                game.Command("send GuildPanel ShowEvent");
                screen = game.WaitFor("Event3", 10);
                Assert.Contains("label_word: label \"联盟等级 rose to level 2.\"", screen);
                Assert.Contains("label_word: label \"test7431 gave 1000 points to 联盟等级.\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
