/*
 * Drives a running game session through the guild war screens by sending UI commands and waiting
 * for text in the dumped screen. The static helpers make a guild for an account, open the war from
 * the guild's main page and open one island's players. Each test starts one server and then
 * creates guilds on it account by account, so the war lists their islands in creation order. One
 * test sets an attack order, adds a ship, fights to the end and reads the ranks and defence
 * records. Another gives up a fight and pays gold to repair the damage, and the third has a plain
 * member refused when setting the order.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>The guild war: from the guild's main page, the guilds of the war, an attack order, a guild's players and a rival's fleet, the war fleet, a fight, repairs, the defence records and the ranks.</summary>
    static class GuildWar
    {
        /// <summary>Enters the main city as account id and makes a guild of that name (the session's server already running).</summary>
        public static void CreateGuild(GameSession game, string id, string name)
        {
            // Passing "guildListWin" expects an account with no guild yet, whose guild page is the
            // list from which Create works; Open below passes "Label_GuildName" instead, the main
            // page of an account already in a guild.
            GuildJob.OpenGuild(game, id, "guildListWin");
            // Create returns only once the new guild's name label shows, so the guild exists
            // before this account quits.
            GuildJob.Create(game, name, false, "Label_GuildName: label \"" + name + "\"");
            // The login must end, with Quit giving 0, before the next CreateGuild enters as
            // another account on the same server.
            Assert.Equal(0, game.Quit());
        }

        /// <summary>Enters the main city as account id and opens the guild war from the guild's main page; returns its screen once it shows `waitFor`.</summary>
        public static string Open(GameSession game, string id, string waitFor)
        {
            // Label_GuildName shows only for an account in a guild, so Open needs CreateGuild or
            // an accepted join first.
            GuildJob.OpenGuild(game, id, "Label_GuildName");
            // Rank on mainGroup opens the war panel with its islands; the rank list itself is
            // ShowRank on GuildWarPanel.
            game.Command("send mainGroup Rank");
            return game.WaitFor(waitFor, 15);
        }

        /// <summary>Selects the guild island at index and opens its players' page; returns the screen once the first player shows.</summary>
        public static string Players(GameSession game, int index)
        {
            // Item names carry four digits, and prefixing "000" keeps that only for a single-digit
            // index: index 0 gives GuildWarIslandItem0000.
            game.Command("send GuildWarIslandItem000" + index + " SelectGuild");
            // guildTip is the popup that selecting an island shows; ShowAttackIndex and
            // ShowGuildRecord on it open the other pages used below.
            game.Command("send guildTip ShowGuildDetail");
            // Waiting for the first player row needs at least one member, which a guild's creator
            // always is.
            return game.WaitFor("GuildWarPlayerItem0000", 15);
        }
    }

    public class GuildWarTests
    {
        [Fact]
        public void AnAttackOrderAFightToTheEndItsRecordsAndTheRanks()
        {
            using (var game = new GameSession())
            {
                game.StartServer("--level 30");
                // Kraken is made first, so it is island 0 and Albatross island 1, as the asserts
                // below check.
                GuildWar.CreateGuild(game, "7811", "Kraken");
                GuildWar.CreateGuild(game, "7812", "Albatross");

                // Waiting for the second island makes sure both guilds are listed before parts are
                // cut.
                string screen = GuildWar.Open(game, "7812", "GuildWarIslandItem0001");
                Assert.True(screen.Contains("GuildWarPanel"), screen);
                // Part cuts the text between two markers, so each label is checked inside one
                // island; the last island ends at timeLabel because no third item follows.
                Assert.Contains("nameLabel: label \"Kraken\"", GameSession.Part(screen, "GuildWarIslandItem0000", "GuildWarIslandItem0001"));
                Assert.Contains("nameLabel: label \"Albatross\"", GameSession.Part(screen, "GuildWarIslandItem0001", "timeLabel"));
                // Albatross's account sets the attack order on Kraken's island to 2 through the
                // index item 0002.
                game.Command("send GuildWarIslandItem0000 SelectGuild");
                game.Command("send guildTip ShowAttackIndex");
                game.Command("send GuildAttackIndexItem0002 SelectIndex");
                screen = game.WaitFor("attackIndexLabel: label \"2\"", 10);
                Assert.Contains("attackIndexLabel: label \"2\"", GameSession.Part(screen, "GuildWarIslandItem0000", "GuildWarIslandItem0001"));

                screen = GuildWar.Players(game, 0);
                // 1 of 20: only the creator, test7811, is in Kraken.
                Assert.Contains("countLabel: label \"1/20\"", screen);
                string player = GameSession.Part(screen, "GuildWarPlayerItem0000", "titleLabel");
                Assert.Contains("nameLabel: label \"test7811\"", player);
                Assert.Contains("hpLabel: label \"100%\"", player);
                game.Command("send GuildWarPlayerItem0000 Fight");
                screen = game.WaitFor("enemyNameLabel: label \"test7811\"", 15);
                Assert.Contains("myNameLabel: label \"test7812\"", screen);
                // The account's team starts with Fubuki alone, so the grid has no second slot.
                Assert.Contains("nameLabel: label \"Fubuki\"", GameSession.Part(screen, "myGrid", "enemyGrid"));
                Assert.DoesNotContain("GuildWarShipItem0001", GameSession.Part(screen, "myGrid", "enemyGrid"));

                game.Command("send GuildWarReadyPanel ChangeShipTeam");
                screen = game.WaitFor("GuildWarChangeMyShipItem0000", 15);
                // The name of the first ship that can be added is read from the screen, so the
                // test does not depend on which ships the account owns.
                string added = GameSession.Label(GameSession.Part(screen, "GuildWarChangeMyShipItem0000", "bgSprite"), "labName");
                // Dragging onto GuildWarChangeShipItem0001 puts the ship in the team's second
                // slot, which the ready panel then shows as GuildWarShipItem0001.
                game.Command("drag GuildWarChangeMyShipItem0000 GuildWarChangeShipItem0001");
                screen = game.WaitFor("labName: label \"" + added + "\"", 10);
                Assert.Contains("labName: label \"" + added + "\"", GameSession.Part(screen, "GuildWarChangeShipItem0001", "GuildWarChangeShipItem0002"));
                game.Command("wait 1");
                game.Command("send GuildWarChangeShipTeamPanel ReturnBack");
                screen = game.WaitFor("GuildWarShipItem0001", 10);
                Assert.Contains("nameLabel: label \"" + added + "\"", GameSession.Part(screen, "GuildWarShipItem0001", "enemyGrid"));

                game.Command("send GuildWarReadyPanel Fight");
                game.WaitFor("FightPanel", 30);
                game.Command("wait 8");
                // JumpFight skips to the fight's end; islandPanel shows once the result is closed
                // and the city is back.
                game.Command("send FightPanel JumpFight");
                game.WaitFor("islandPanel", 60);

                game.Command("send PlayerPanel OnGuild");
                game.WaitFor("Label_GuildName", 15);
                // The same steps as Open but without a new login, since this account is still in
                // the city.
                game.Command("send mainGroup Rank");
                screen = game.WaitFor("GuildWarIslandItem0001", 15);
                // After the won fight Albatross is listed first, ahead of Kraken.
                Assert.Contains("nameLabel: label \"Albatross\"", GameSession.Part(screen, "GuildWarIslandItem0000", "GuildWarIslandItem0001"));
                game.Command("send GuildWarPanel ShowRank");
                screen = game.WaitFor("guildRankLabel: label \"1", 15);
                // Each line holds rank, guild and two numbers; the numbers that differ between the
                // guilds are Albatross's 10 and Kraken's 0.
                Assert.Contains("guildRankLabel: label \"1 Albatross 1 10\\n2 Kraken 1 0\\n\"", screen);
                // The label reads "1 test7812 " followed by a number; cutting off that prefix
                // leaves the number, and int.Parse throws if anything else follows it.
                string damage = GameSession.Label(screen, "selfPlayerLabel").Substring("1 test7812 ".Length);
                Assert.True(int.Parse(damage) > 0);
                // The player ranks line repeats the same number after the account's guild.
                Assert.Contains("playerRankLabel: label \"1 test7812 Albatross " + damage + "\\n\"", screen);
                Assert.Contains("selfGuildLabel: label \"1 Albatross 10\"", screen);

                game.Command("send GuildWarRankPanel ReturnBack");
                game.Command("send PlayerPanel OnGuild");
                game.WaitFor("Label_GuildName", 15);
                game.Command("send mainGroup Rank");
                game.WaitFor("GuildWarIslandItem0001", 15);
                // Albatross's own island, index 1, holds the records of its attacks.
                game.Command("send GuildWarIslandItem0001 SelectGuild");
                game.Command("send guildTip ShowGuildRecord");
                screen = game.WaitFor("GuildWarGTGRecordItem0000", 15);
                string record = GameSession.Part(screen, "GuildWarGTGRecordItem0000", "titleLabel");
                Assert.Contains("attackNameLabel: label \"Albatross\"", record);
                Assert.Contains("defenseNameLabel: label \"Kraken\"", record);
                Assert.Contains("resultLabel: label \"Won\"", record);
                // View on the guild record lists the defending players of Kraken.
                game.Command("send GuildWarGTGRecordItem0000 View");
                screen = game.WaitFor("GuildWarPDefenseRecordItem0000", 15);
                record = GameSession.Part(screen, "GuildWarPDefenseRecordItem0000", "titleLabel");
                Assert.Contains("nameLabel: label \"test7811\"", record);
                Assert.Contains("defenseCountLabel: label \"1\"", record);
                Assert.Contains("killNameLabel: label \"test7812\"", record);
                game.Command("send GuildWarPDefenseRecordItem0000 View");
                screen = game.WaitFor("recordLabel: label \"test7812 - test7811 Won", 15);
                // Kraken's Fubuki line ends "100% > 0%": the ship went from full health to none.
                Assert.Contains("\\nFubuki 900 100% > 0%\\n\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class GuildWarRepairTests
    {
        [Fact]
        public void AGivenUpFightLeavesDamageThatARepairMendsForItsCost()
        {
            // Two guilds as in the test above, with other account ids so the tests do not share
            // accounts.
            using (var game = new GameSession())
            {
                game.StartServer("--level 30");
                GuildWar.CreateGuild(game, "7821", "Kraken");
                GuildWar.CreateGuild(game, "7822", "Albatross");
                GuildWar.Open(game, "7822", "GuildWarIslandItem0001");
                GuildWar.Players(game, 0);
                game.Command("send GuildWarPlayerItem0000 Fight");
                game.WaitFor("enemyNameLabel: label \"test7821\"", 15);
                game.Command("send GuildWarReadyPanel Fight");
                game.WaitFor("FightPanel", 30);
                // The fight runs ten seconds before it is given up, so the ships take damage;
                // ExitFightTips asks for the exit to be confirmed.
                game.Command("wait 10");
                game.Command("send FightPanel ExitFight");
                game.Command("send ExitFightTips Exit");
                game.WaitFor("islandPanel", 60);

                GuildWar.Open(game, "7822", "GuildWarIslandItem0001");
                GuildWar.Players(game, 0);
                game.Command("send GuildWarPlayerItem0000 Fight");
                game.WaitFor("enemyNameLabel: label \"test7821\"", 15);
                // Repair on the ready panel opens the repair page, which shows 3 repairs left.
                game.Command("send GuildWarReadyPanel Repair");
                string screen = game.WaitFor("repairCountLabel: label \"3\"", 15);
                // The ship row is cut up to repairCountLabel, which follows the ship items.
                string ship = GameSession.Part(screen, "GuildWarRepairShipItem0000", "repairCountLabel");
                // The hp label reads like "64%"; trimming the sign leaves an int below 100 after
                // the given-up fight.
                int hp = int.Parse(GameSession.Label(ship, "hpLabel").TrimEnd('%'));
                Assert.True(hp < 100, ship);
                string cost = GameSession.Label(ship, "costLabel");
                Assert.StartsWith("GOLD ", cost);
                // The gold is the text between "GOLD " (5 characters) and the first comma: "GOLD
                // 1200,..." gives 1200. Without a comma IndexOf gives -1 and Substring throws.
                int gold = int.Parse(cost.Substring(5, cost.IndexOf(',') - 5));
                Assert.True(gold > 0);
                game.Command("send GuildWarRepairPanel Repair");
                // A repair uses one of the three, leaving 2.
                screen = game.WaitFor("repairCountLabel: label \"2\"", 15);
                Assert.Contains("hpLabel: label \"100%\"", GameSession.Part(screen, "GuildWarRepairShipItem0000", "repairCountLabel"));
                // A mended ship has nothing left to pay, so its cost label is empty.
                Assert.Contains("costLabel: label \"\"", GameSession.Part(screen, "GuildWarRepairShipItem0000", "repairCountLabel"));
                game.Command("send GuildWarRepairPanel ReturnBack");
                game.WaitFor("GuildWarReadyPanel", 10);
                game.Command("send GuildWarReadyPanel ReturnBack");
                // The account's gold is expected to be 10000 less the repair's cost, formatted as
                // the title bar shows it by Currency.ToChineseK.
                Assert.Contains("labGold: label \"" + Currency.ToChineseK(10000 - gold) + "\"", game.WaitFor("islandPanel", 15));
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class GuildWarPositionTests
    {
        [Fact]
        public void AMemberSettingTheAttackOrderGetsTheOfficersTip()
        {
            using (var game = new GameSession())
            {
                game.StartServer("--level 30");
                GuildWar.CreateGuild(game, "7831", "Kraken");
                // 7832 has no guild, so it lands on the guild list, where Kraken is the only
                // guild, item 0000.
                GuildJob.OpenGuild(game, "7832", "GuildItem0000");
                game.Command("send GuildItem0000 Join");
                // appliedObj marks the application as sent; the leader must accept it before 7832
                // is a member.
                game.WaitFor("appliedObj", 10);
                Assert.Equal(0, game.Quit());
                GuildJob.OpenGuild(game, "7831", "Label_GuildName");
                game.Command("send GuildPanel ShowApplyList");
                game.WaitFor("GuildApplyItem0000", 10);
                game.Command("send GuildApplyItem0000 Accept");
                // The join notice confirms the accept before the leader quits.
                game.WaitFor("test7832 joined the guild.", 10);
                Assert.Equal(0, game.Quit());

                // 7832 is now a plain member of Kraken, the only guild, so only one island is
                // listed.
                GuildWar.Open(game, "7832", "GuildWarIslandItem0000");
                game.Command("send GuildWarIslandItem0000 SelectGuild");
                game.Command("send guildTip ShowAttackIndex");
                game.Command("send GuildAttackIndexItem0001 SelectIndex");
                // Setting the order is refused with this tip instead of changing the label.
                string screen = game.WaitFor("Only guild officers can do this.", 10);
                Assert.Contains("contentLabel: label \"Only guild officers can do this.\"", screen);
                Assert.DoesNotContain("attackIndexLabel: label \"1\"", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
