/*
 * Drives a running game session through text commands and checks the screen text each command
 * returns, for the cross-nation union war, the guild store, the war's locked state and the
 * player's nation. The UnionWar helpers chain together. Open enters the main city, creates a guild
 * and then calls Reopen. Reopen walks back to the main city and into the guild's union war.
 * LeaveReport waits for a fight's report and leaves it for the island's scene. Each test starts
 * its own server with its flags and a distinct player id, runs every step in one order because
 * later steps rest on earlier results, and ends by asserting that Quit returns 0.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>The cross-nation union war: from the guild's main page once the player has a guild, its data, a union's defenders, an attack, a plunder, a captured island, its missions, rank and avoidance. One class a test.</summary>
    static class UnionWar
    {
        /// <summary>Enters the main city, puts the Exeter into the fleet if asked (for a fight), creates a guild by name and opens the union war from the guild's main page; returns the screen once it shows `waitFor`.</summary>
        public static string Open(GameSession game, string id, string guild, string waitFor, bool withExeter = false)
        {
            // The player must be in the main city before any panel command; the ship is added
            // before the guild so a later fight has a fleet to use.
            game.EnterMainCity(id);
            if (withExeter) Ships.AddExeter(game);
            game.Command("send PlayerPanel OnGuild");
            // The guild panel's page count shows before a guild exists; GuildJob.Create then waits
            // for the new guild's name label.
            game.WaitFor("PageNum", 10);
            GuildJob.Create(game, guild, false, "Label_GuildName: label \"" + guild + "\"");
            // After Create the player is still on GuildPanel, so Reopen starts from that panel.
            return Reopen(game, "GuildPanel", waitFor);
        }

        /// <summary>Back from a panel to the main city, then the guild and its union war again.</summary>
        public static string Reopen(GameSession game, string from, string waitFor)
        {
            // `from` must name the panel now on screen, since ReturnBack is sent to it;
            // PlayerTitle confirms the main city is back.
            game.Command("send " + from + " ReturnBack");
            game.WaitFor("PlayerTitle", 10);
            game.Command("send PlayerPanel OnGuild");
            game.WaitFor("mainGroup", 10);
            // A one-second pause sits between mainGroup showing and the union-war command being
            // sent to it.
            game.Command("wait 1");
            game.Command("send mainGroup OnCrossNationUnionWar");
            return game.WaitFor(waitFor, 10);
        }

        /// <summary>Leaves a fight's report: the island's scene again, the union's detail.</summary>
        public static string LeaveReport(GameSession game, string waitFor)
        {
            // The report panel has to be up before OnChangeScene is sent to it; the longer wait
            // below covers loading the island's scene.
            game.WaitFor("CrossNationWarBattleReportPanel", 10);
            game.Command("send CrossNationWarBattleReportPanel OnChangeScene");
            return game.WaitFor(waitFor, 60);
        }
    }

    /// <summary>
    /// One session runs fight, plunder, capture and mission claim in order, because plunder and
    /// capture need the win and the mission needs the capture.
    /// </summary>
    public class CrossNationUnionWarTests
    {
        [Fact]
        public void AnAttackSinksADefenderWhoseUnionOilIsPlunderedAndWhoseIslandIsCaptured()
        {
            using (var game = new GameSession())
            {
                game.StartServer("--level 30");
                // The Exeter is added because this test fights; "Union3" only appears once the
                // union list is filled.
                string war = UnionWar.Open(game, "7881", "Albatross", "Union3", true);
                Assert.Contains("labBaseOutput: label \"Base output: 100/h\"", war);
                Assert.Contains("labTimeTip: label \"The union war is on\"", war);
                // Removing "\r" lets two labels be matched as adjacent lines with their exact
                // indentation. The opponent union holds 3 islands and the new guild holds 1.
                Assert.Contains("labName: label \"Smith's Union\"\n              labIslandCount: label \"3\"", war.Replace("\r", ""));
                Assert.Contains("labName: label \"Albatross\"\n              labIslandCount: label \"1\"", war.Replace("\r", ""));

                game.Command("click Union1");
                game.WaitFor("CrossNationUnionMemberItem0000", 10);
                game.Command("send CrossNationUnionMemberItem0000 OnShowDetail");
                // The wait matches only the opening text of the player detail label, so the rest
                // of that label may vary.
                string detail = game.WaitFor("labPlayerDetail: label \"Fubuki", 10);
                Assert.Contains("labName: label \"Smith\"", detail);
                Assert.Contains("labIslands: label \"> 1 Lv1 Smith's Union", detail);

                game.Command("send CrossNationUnionMemberItem0000 OnFight");
                // Fights get the longest wait; the win is checked in AllOutput, the whole log,
                // rather than in the returned screen.
                game.WaitFor("winObj", 150);
                Assert.Contains("Game Over Win", game.AllOutput);
                detail = UnionWar.LeaveReport(game, "plunderButton");
                Assert.Contains("labDuty: label \"0%\"", detail);

                game.Command("send CrossNationUnionMemberItem0000 OnPlunder");
                // Before confirming, the plunder panel shows "100/50" oil and a cost of 10
                // diamonds; afterwards the player's union oil reads 50.
                detail = game.WaitFor("labPlunderOil: label \"100/50\"", 10);
                Assert.Contains("labPlunderCost: label \"DIAMOND 10 \"", detail);
                game.Command("send CrossNationIslandDetailPanel OnConfirmPlunder");
                Assert.Contains("labOil: label \"50\"", game.WaitFor("labOil: label \"50\"", 10));
                UnionWar.LeaveReport(game, "CrossNationIslandDetailPanel");

                // Capturing the island starts another fight, which must end in winObj.
                game.Command("send CrossNationIslandDetailPanel OnCaptureIsland");
                Assert.Contains("winObj", game.WaitFor("winObj", 10));
                UnionWar.LeaveReport(game, "CrossNationIslandDetailPanel");
                // After the capture the base output doubles from 100/h to 200/h, and the 50
                // plundered oil is still shown.
                war = UnionWar.Reopen(game, "CrossNationIslandDetailPanel", "Base output: 200/h");
                Assert.Contains("labOil: label \"50\"", war);
                game.Command("click Union1");
                // The first union's detail now lists the captured island under the player's guild.
                Assert.Contains("labIslands: label \"> 1 Lv1 Albatross", game.WaitFor("> 1 Lv1 Albatross", 10));

                UnionWar.Reopen(game, "CrossNationIslandDetailPanel", "Union3");
                game.Command("send CrossNationUnionWarPanel OnMission");
                string missions = game.WaitFor("CrossNationUnionWarMissionItem0001", 10);
                // Part cuts the screen between two item markers, so the "1/1" check falls on the
                // first mission only.
                Assert.Contains("labComplete: label \"1/1\"", GameSession.Part(missions, "CrossNationUnionWarMissionItem0000", "CrossNationUnionWarMissionItem0001"));
                game.Command("send CrossNationUnionWarMissionItem0000 OnClaim");
                // The claim result is read from a fresh screen after two seconds instead of from a
                // WaitFor.
                game.Command("wait 2");
                missions = game.Command("screen");
                Assert.Contains("labTitle: label \"Island taker\"", missions);
                // After the claim, "Island taker" is expected on screen and "Union war victory" is
                // not.
                Assert.DoesNotContain("Union war victory", missions);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    /// <summary>
    /// No ship is added, since this test never fights.
    /// </summary>
    public class CrossNationUnionWarRankTests
    {
        [Fact]
        public void TheRankListsUnionsByIslandsHeldAndAnAvoidanceProtectsForItsHours()
        {
            using (var game = new GameSession())
            {
                game.StartServer("--level 30");
                UnionWar.Open(game, "7882", "Gannet", "Union3");
                game.Command("send CrossNationUnionWarPanel OnRank");
                string rank = game.WaitFor("GuildWarRankItem0002", 10);
                // The rank lists unions by islands held: 3 for the opponent union and 1 for the
                // new guild, with an empty player name on union rows.
                Assert.Contains("labUnionName: label \"Smith's Union\"\n              labPlayerName: label \"\"\n              labValue: label \"3\"", rank.Replace("\r", ""));
                Assert.Contains("labUnionName: label \"Gannet\"\n              labPlayerName: label \"\"\n              labValue: label \"1\"", rank.Replace("\r", ""));
                // Part takes only the player's own rank row, between selfRankItem and labPage,
                // where the guild ranks third.
                Assert.Contains("labRank: label \"3\"", GameSession.Part(rank, "selfRankItem", "labPage"));
                game.Command("send CrossNationUnionWarRankPanel OnCheckPersonal");
                // The personal list names players as server@name, so this player shows as
                // "S1@test7882".
                rank = game.WaitFor("S1@test7882", 10);
                Assert.Contains("labPlayerName: label \"S3@Smith\"", rank);
                game.Command("send CrossNationUnionWarRankPanel ReturnBack");

                game.WaitFor("CrossNationUnionWarPanel", 10);
                game.Command("send CrossNationUnionWarPanel OnShowProtectDetail");
                // Avoid2 is checked before OnAvoidWar, so the shown price of 40 belongs to that
                // choice.
                game.Command("send Avoid2 OnChecked");
                game.Command("send CrossNationUnionWarPanel OnAvoidWar");
                Assert.Contains("labAvoidBuyCost: label \"40\"", game.Command("screen"));
                game.Command("send CrossNationUnionWarPanel OnConfrimAvoidWar");
                string war = game.WaitFor("protectTimeObj", 10);
                // The timer is matched only up to "03:59:5", which allows a few seconds to pass
                // after a four-hour protection starts. No noProtectObj may remain.
                Assert.Contains("labTime: label \"03:59:5", war);
                Assert.DoesNotContain("noProtectObj", war);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    /// <summary>
    /// Uses the same fight-and-plunder steps as the first test to give the player 50 union oil
    /// before opening the store.
    /// </summary>
    public class CrossNationUnionWarStoreTests
    {
        [Fact]
        public void TheStoreSellsForPlunderedUnionOilAndRefusesWhatItCannotPay()
        {
            using (var game = new GameSession())
            {
                game.StartServer("--level 30");
                UnionWar.Open(game, "7885", "Petrel", "Union3", true);
                game.Command("click Union1");
                game.WaitFor("CrossNationUnionMemberItem0000", 10);
                game.Command("send CrossNationUnionMemberItem0000 OnFight");
                game.WaitFor("winObj", 150);
                UnionWar.LeaveReport(game, "plunderButton");
                game.Command("send CrossNationUnionMemberItem0000 OnPlunder");
                game.WaitFor("labPlunderOil", 10);
                game.Command("send CrossNationIslandDetailPanel OnConfirmPlunder");
                game.WaitFor("labOil: label \"50\"", 10);
                UnionWar.LeaveReport(game, "CrossNationIslandDetailPanel");
                UnionWar.Reopen(game, "CrossNationIslandDetailPanel", "Union3");

                game.Command("send CrossNationUnionWarPanel OnShop");
                string store = game.WaitFor("ShopGoodsItem0001", 10);
                Assert.Contains("labCurrency: label \"50\"", store);
                // Substring drops everything before the second goods item, so the name and cost
                // checks cannot match the first item.
                string item = store.Substring(store.IndexOf("ShopGoodsItem0001"));
                Assert.Contains("Label_Name: label \"Exp book\"", item);
                Assert.Contains("cost: label \"300\"", item);
                game.Command("send ShopGoodsItem0001 Buy");
                // The second item costs 300 while the player holds 50 oil, so buying it must fail
                // with the oil tip.
                Assert.Contains("Not enough union oil.", game.WaitFor("Not enough union oil.", 10));
                game.Command("send ShopGoodsItem0000 Buy");
                // Buying the first item leaves 4 buys for today and brings the oil to 0, so that
                // item cost all 50.
                store = game.WaitFor("Left today: [ADFF2F]4", 10);
                Assert.Contains("labCurrency: label \"0\"", game.WaitFor("labCurrency: label \"0\"", 10));
                Assert.Equal(0, game.Quit());
            }
        }
    }

    /// <summary>The guild's store, the other shop of ShopNewController and its ShopNewPanel (the captain store goes the same way).</summary>
    public class GuildStoreTests
    {
        [Fact]
        public void TheGuildStoreListsItsGoodsAndABuyWithoutGuildPointsShowsTheCurrencyTip()
        {
            using (var game = new GameSession())
            {
                game.StartServer("--level 30");
                // This test opens the guild directly through GuildJob and never enters the union
                // war.
                GuildJob.OpenGuild(game, "7886", "PageNum");
                GuildJob.Create(game, "Tern", false, "Label_GuildName: label \"Tern\"");
                game.Command("send mainGroup Shop");
                string store = game.WaitFor("ShopGoodsItem0000", 10);
                Assert.Contains("Label_Name: label \"Skill book\"", store);
                // The guild store is expected to hold a single item.
                Assert.DoesNotContain("ShopGoodsItem0001", store);
                game.Command("send ShopGoodsItem0000 Buy");
                // The player has no guild points, so a buy shows CurrencyTip instead of
                // completing.
                Assert.Contains("CurrencyTip", game.WaitFor("CurrencyTip", 10));
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class CrossNationUnionWarClosedTests
    {
        [Fact]
        public void TheUnionWarWhileLockedShowsItsTip()
        {
            using (var game = new GameSession())
            {
                // The --union-war-closed flag makes the guild's union-war button show a locked tip
                // instead of the panel; Open waits for that tip.
                game.StartServer("--level 30 --union-war-closed");
                string screen = UnionWar.Open(game, "7883", "Heron", "The union war is locked.");
                Assert.Contains("The union war is locked.", screen);
                Assert.DoesNotContain("CrossNationUnionWarPanel", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}

namespace Game.Tests
{
    /// <summary>
    /// No level flag is given, so the nation choice must work at the server's default level.
    /// </summary>
    public class PlayerNationTests
    {
        [Fact]
        public void TheChosenNationShowsOnThePlayersDetail()
        {
            using (var game = new GameSession())
            {
                game.StartServer();
                game.EnterMainCity("7884");
                game.Command("send PlayerPanel OnShowFleet");
                game.Command("click playerInfo");
                game.Command("click nationSelectBtn");
                // NationItem0004 showing means the nation list is filled before one entry is
                // clicked.
                game.WaitFor("NationItem0004", 10);
                game.Command("click NationItem0001");
                game.Command("wait 2");
                game.Command("click closeDetailBtn");                      // closed and opened again: the chosen nation
                game.Command("click playerInfo");
                string screen = game.Command("screen");
                string detail = GameSession.Part(screen, "playerDetail", "playerInfo");
                // \s+ lets any whitespace and indentation separate the nationIcon node from its
                // texture line.
                Assert.Matches("nationIcon\\s+icon: texture \"TY_GQ_02\"", detail);
                // Once a nation is chosen, the detail no longer offers the select button and no
                // selection tip remains.
                Assert.DoesNotContain("nationSelectBtn", detail);
                Assert.DoesNotContain("NationSelectTip", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
