/*
 * Drives the champion game end to end on a server started with "--level 30". ChampionGame.Open
 * runs first: it founds a new guild, so the guild ranks have a row for it, and then opens the war
 * center's champion panel. The first test fights round 1's rival and polls the output until the
 * fight ends. It then reopens the panel to find the win counted for the player and the guild,
 * round 2's rival, the fight record and the guild's member list. The second test swaps a ship into
 * the team and checks that emptying the team is refused.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>The champion game: from the war center, the guild and player ranks by wins, a fight against the round's rival, its record, a guild's players, the team set. One class a test.</summary>
    static class ChampionGame
    {
        /// <summary>Enters the main city (level 30: it opens at 20), founds a guild, opens the war center's champion game; returns its screen with the player's rank.</summary>
        public static string Open(GameSession game, string id, string guild)
        {
            GuildJob.OpenGuild(game, id, "PageNum: label \"1/1\"");
            GuildJob.Create(game, guild, false, "Label_GuildName: label \"" + guild + "\"");
            game.Command("send GuildPanel ReturnBack");
            // OnClimbingTower opens the war center from the main city, and ChampionGame is clicked
            // inside it.
            game.Command("send PlayerPanel OnClimbingTower");
            game.Command("click ChampionGame");
            // The player's own name ("test" + id) appears once the panel has loaded his rank, so
            // it marks the panel as ready.
            return game.WaitFor("nameLabel: label \"test" + id + "\"", 15);
        }
    }

    public class ChampionGameTests
    {
        [Fact]
        public void AWonFightCountsForThePlayerAndTheGuildAndIsRecorded()
        {
            using (var game = new GameSession())
            {
                game.StartServer("--level 30");
                string panel = ChampionGame.Open(game, "9201", "Tritons");
                // The newly founded guild is the first row of the guild ranks.
                Assert.Contains("nameLabel: label \"Tritons\"", GameSession.Part(panel, "ChampionGameGuildItem0000", "winCountLabel"));
                Assert.Contains("championNameLable: label \"test9201\"", panel);

                game.Command("send ChampionGamePanel StartFight");
                // Round 1's rival. The ready screen lists both teams, so the HP check is limited
                // to the part from myTeamGrid to enemyTeamGrid.
                string ready = game.WaitFor("enemyNameLabel: label \"Smith\"", 10);
                Assert.Contains("hpLabel: label \"100%\"", GameSession.Part(ready, "myTeamGrid", "enemyTeamGrid"));
                Assert.Contains("nameLabel: label \"Fubuki\"", ready);
                game.Command("send ChampionGameReadyPanel Fight");
                // Polls one "wait 1" at a time, at most 150 times, until "Game Over" appears
                // anywhere in the output; the result is then read from the same output.
                for (int i = 0; i < 150 && !game.AllOutput.Contains("Game Over"); i++) game.Command("wait 1");
                Assert.Contains("Game Over Win", game.AllOutput);
                game.WaitFor("PlayerTitle", 60);                       // the fight's end goes back to the main city
                game.Command("send PlayerPanel OnClimbingTower");
                game.Command("click ChampionGame");
                // On reopening, the win count 1 is checked both in the guild row and in the player
                // row.
                panel = game.WaitFor("winCountLabel: label \"1\"", 15);
                Assert.Contains("winCountLabel: label \"1\"", GameSession.Part(panel, "ChampionGameGuildItem0000", "playerGrid"));
                Assert.Contains("winCountLabel: label \"1\"", GameSession.Part(panel, "ChampionGamePlayerItem0000", "championNameLable"));
                game.Command("send ChampionGamePanel StartFight");
                // Round 2's ready screen also shows the player's win total.
                string next = game.WaitFor("enemyNameLabel: label \"Nelson\"", 10);   // round 2's rival
                Assert.Contains("winCountLabel: label \"Wins: 1\"", next);
                game.Command("send ChampionGameReadyPanel ReturnBack");

                // ViewGuild on the player row opens his fight record, which lists round 1's rival,
                // his own name and a win marker with no loss marker.
                game.Command("send ChampionGamePlayerItem0000 ViewGuild");
                string record = game.WaitFor("enemyNameLabel: label \"Smith\"", 10);
                Assert.Contains("ChampionGameFightRecordPanel", record);
                Assert.Contains("myNameLabel: label \"test9201\"", record);
                Assert.Contains("winObj", record);
                Assert.DoesNotContain("loseObj", record);

                game.Command("send ChampionGameFightRecordPanel ReturnBack");
                // ViewGuild on the guild row opens that guild's member list, titled with the
                // guild's name and holding the player.
                game.Command("send ChampionGameGuildItem0000 ViewGuild");
                string members = game.WaitFor("ChampionGameGuildPlayerItem0000", 10);
                Assert.Contains("titleLabel: label \"Tritons\"", members);
                Assert.Contains("test9201", GameSession.Part(members, "ChampionGameGuildPlayerItem0000", "pageLabel"));
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class ChampionGameTeamTests
    {
        [Fact]
        public void TheTeamTakesAnotherShipButNeverEmpties()
        {
            using (var game = new GameSession())
            {
                game.StartServer("--level 30");
                ChampionGame.Open(game, "9211", "Marlins");
                game.Command("send ChampionGamePanel StartFight");
                game.WaitFor("enemyNameLabel: label \"Smith\"", 10);
                game.Command("send ChampionGameReadyPanel ChangeTeam");
                string change = game.WaitFor("ChampionGameChangeMyShipItem0000", 10);
                // The team's first slot holds Fubuki, and the player's own ship list offers
                // Exeter.
                Assert.Contains("labName: label \"Fubuki\"", GameSession.Part(change, "ChampionGameChangeShipItem0000", "ChampionGameChangeShipItem0001"));
                Assert.Contains("labName: label \"Exeter\"", GameSession.Part(change, "ChampionGameChangeMyShipItem0000", "shipList"));

                // Dragging the only team ship out to the list would leave the team empty, so it is
                // refused with a tip.
                game.Command("drag ChampionGameChangeShipItem0000 shipList");
                Assert.Contains("A fleet needs at least one ship.", game.WaitFor("A fleet needs at least one ship.", 5));
                // Dropping Exeter on team slot 1 adds it to the team; it then shows between
                // ChangeShipItem0001 and 0002.
                game.Command("drag ChampionGameChangeMyShipItem0000 ChampionGameChangeShipItem0001");
                change = game.WaitFor("labName: label \"Exeter\"", 10);
                Assert.Contains("labName: label \"Exeter\"", GameSession.Part(change, "ChampionGameChangeShipItem0001", "ChampionGameChangeShipItem0002"));

                game.Command("send ChampionGameChangeShipTeamPanel ReturnBack");
                string ready = game.WaitFor("ChampionGameReadyPanel", 10);
                // After returning, the ready screen's own team lists Exeter.
                Assert.Contains("nameLabel: label \"Exeter\"", GameSession.Part(ready, "myTeamGrid", "enemyTeamGrid"));
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
