/*
 * Drives the cross-server war through a running game session: CrossServerWar.Open reaches it from
 * the war center building in the main city, and the tests then check the screens the commands
 * return. The joining test needs level 30 and a ship. It fights the enemy ranked just above,
 * refreshes the enemies, chats, and gives a buff on the player's own server list. Other tests
 * cover the rank panel, the --cross-war-closed lock, and a level-16 player who can only view. Each
 * test uses its own server, player id and Quit check.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>The cross-server war: from the main city's war center, its data, the enemies, a fight to its result, buffs, the chat and the rank. One class a test.</summary>
    static class CrossServerWar
    {
        /// <summary>
        /// The `type` command needs a full path to the chat input field, so the battlefield panel's
        /// path is kept here.
        /// </summary>
        public const string Field = "GameManager/uiRoot/PanelManager/baseWindow/CrossServerBattleFieldPanel";

        /// <summary>Opens the war center from the main city and its cross-server war; returns the screen once it shows `waitFor`.</summary>
        public static string Open(GameSession game, string waitFor)
        {
            // The building is clicked by its scene path; buildItem has to appear before EnterIn
            // can be sent to it.
            game.Command("click BuildViewManager/island/FIGHTHOUSE");
            game.WaitFor("buildItem", 5);
            game.Command("send buildItem EnterIn");
            game.WaitFor("WarCenterPanel", 10);
            game.Command("click GameManager/uiRoot/PanelManager/baseWindow/WarCenterPanel/grid/CrossServerWar");
            return game.WaitFor(waitFor, 10);
        }
    }

    public class CrossServerWarTests
    {
        [Fact]
        public void AWinOverTheEnemyAboveTakesItsRankAndTheBuffAndChatShow()
        {
            using (var game = new GameSession())
            {
                game.StartServer("--level 30");
                game.EnterMainCity("7851");
                Ships.AddExeter(game);
                // buttonJoinFight appears only when the war is open and the player is at fighting
                // level, so openTimeObj must be absent.
                string war = CrossServerWar.Open(game, "buttonJoinFight");
                Assert.Contains("labRankText: label \"Rank\"", war);
                Assert.DoesNotContain("openTimeObj", war);

                game.Command("send CrossServerWarPanel OnJoinFight");
                // The player starts at rank 6, and the first listed enemy is the one ranked 5,
                // just above. No buffs have been given yet, so the count reads 0/3.
                string field = game.WaitFor("labSelfRank: label \"6\"", 10);
                string enemy = GameSession.Part(field, "WarPlayerInfoItem0000", "WarPlayerInfoItem0001");
                Assert.Contains("labPlayerName: label \"John\"", enemy);
                Assert.Contains("labPlayerRank: label \"5\"", enemy);
                Assert.Contains("labPlayerPower: label \"900\"", enemy);
                Assert.Contains("labGiveBuffNum: label \"0/3\"", field);

                game.Command("send WarPlayerInfoItem0000 OnFight");
                game.WaitFor("labResult: label \"Victory\"", 150);
                // Winning swaps ranks, so the player's rank moves from 6 to 5.
                Assert.Contains("labRank: label \"5\"", game.Command("screen"));
                game.Command("send CrossServerFightBalancePanel ReturnBack");
                game.WaitFor("PlayerTitle", 60);

                CrossServerWar.Open(game, "buttonJoinFight");
                game.Command("send CrossServerWarPanel OnJoinFight");
                // Re-entering the war and the battlefield reloads the field, which now shows rank
                // 5.
                field = game.WaitFor("labSelfRank: label \"5\"", 10);
                Assert.Contains("[Fight report]test7851@S1 won", field);   // the chat line: its title (string 3579) and the report
                // Keeping the first enemy's row up to its level label gives a snapshot to compare
                // against after the refresh.
                string first = GameSession.Part(field, "WarPlayerInfoItem0000", "labPlayerLv");
                game.Command("send CrossServerBattleFieldPanel OnRefreshEnemy");
                game.Command("wait 2");
                // The refresh must replace that first enemy row; a fresh screen is taken after two
                // seconds.
                Assert.NotEqual(first, GameSession.Part(game.Command("screen"), "WarPlayerInfoItem0000", "labPlayerLv"));
                // Chat text is typed into the field by path, and it comes back prefixed with the
                // server and player name.
                game.Command("type " + CrossServerWar.Field + "/chatInput Hello all");
                game.Command("send CrossServerBattleFieldPanel OnSendChat");
                field = game.WaitFor("Server S1test7851:Hello all", 10);
                Assert.Contains("Server S1test7851:Hello all", field);

                game.Command("send CrossServerBattleFieldPanel OnToggleSelfServer");
                field = game.WaitFor("WarPlayerRankInfoItem0005", 10);
                // With the own-server list shown, the player is the fifth row (item 0004), which
                // matches rank 5.
                Assert.Contains("labName: label \"test7851\"", GameSession.Part(field, "WarPlayerRankInfoItem0004", "WarPlayerRankInfoItem0005"));
                game.Command("send WarPlayerRankInfoItem0004 OnGiveBuff");
                // A buff costs 20 here, read before confirming.
                Assert.Contains("labGiveBuffCost: label \"20\"", game.Command("screen"));
                game.Command("send CrossServerBattleFieldPanel OnConfirmGiveBuff");
                field = game.WaitFor("labGiveBuffNum: label \"1/3\"", 10);
                // Each WaitFor waits for its own label in turn: the given count becomes 1/3, then
                // the player's inspire count becomes 1.
                field = game.WaitFor("labInspire: label \"1\"", 10);
                Assert.Contains("labInspire: label \"1\"", GameSession.Part(field, "WarPlayerRankInfoItem0004", "WarPlayerRankInfoItem0005"));
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class CrossServerWarRankTests
    {
        [Fact]
        public void TheRankShowsEveryServerOrThePlayersOwnAndItsBuffs()
        {
            using (var game = new GameSession())
            {
                game.StartServer("--level 30");
                game.EnterMainCity("7852");
                string war = CrossServerWar.Open(game, "buttonJoinFight");
                // The panel's top three show a name with its server as a separate "@S3" label;
                // Part keeps each check inside one slot.
                Assert.Contains("labName: label \"Edward\"\n              labServer: label \"@S3\"", GameSession.Part(war, "Player1", "Player2").Replace("\r", ""));
                Assert.Contains("labName: label \"Arthur\"", GameSession.Part(war, "Player2", "Player3"));
                game.Command("send CrossServerWarPanel OnShowRank");
                string rank = game.WaitFor("WarPlayerRankInfoItem0005", 10);
                Assert.Contains("labName: label \"Edward\"", GameSession.Part(rank, "WarPlayerRankInfoItem0000", "WarPlayerRankInfoItem0001"));
                // Six rows fit on one page, and the player is last with rank 6.
                Assert.Contains("labRank: label \"6\"", GameSession.Part(rank, "WarPlayerRankInfoItem0005", "labPage"));
                Assert.Contains("labPage: label \"1/1\"", rank);
                game.Command("send WarPlayerRankInfoItem0000 OnGiveBuff");
                // From the rank panel the buff is confirmed on CrossServerRankPanel, not on the
                // battlefield.
                game.Command("send CrossServerRankPanel OnConfirmGiveBuff");
                rank = game.WaitFor("labInspire: label \"1\"", 10);
                Assert.Contains("labInspire: label \"1\"", GameSession.Part(rank, "WarPlayerRankInfoItem0000", "WarPlayerRankInfoItem0001"));
                game.Command("click GameManager/uiRoot/PanelManager/baseWindow/CrossServerRankPanel/serverToggle");
                // Clicking the toggle and then sending OnToggleServer restricts the list to the
                // player's own server, where the player is the only row.
                game.Command("send CrossServerRankPanel OnToggleServer");
                rank = game.WaitFor("labPage: label \"1/1\"", 10);
                game.Command("wait 1");
                rank = game.Command("screen");
                Assert.Contains("labName: label \"test7852\"", GameSession.Part(rank, "WarPlayerRankInfoItem0000", "labPage"));
                Assert.DoesNotContain("WarPlayerRankInfoItem0001", GameSession.Part(rank, "CrossServerRankPanel", "labPage"));
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class CrossServerWarClosedTests
    {
        [Fact]
        public void ABuffFromTheRankWhileTheBattlefieldIsLockedShowsItsTipOnce()
        {
            using (var game = new GameSession())
            {
                // With the war locked, the panel shows a countdown and neither the join button nor
                // the view button.
                game.StartServer("--level 30 --cross-war-closed");
                game.EnterMainCity("7853");
                string war = CrossServerWar.Open(game, "openTimeObj");
                Assert.Contains("labOpenTime: label \"00:59:", war);
                Assert.DoesNotContain("buttonJoinFight", war);
                Assert.DoesNotContain("buttonViewFight", war);
                game.Command("send CrossServerWarPanel OnShowRank");
                game.WaitFor("WarPlayerRankInfoItem0000", 10);
                game.Command("send WarPlayerRankInfoItem0000 OnGiveBuff");
                string screen = game.WaitFor("The battlefield is locked.", 10);
                // Regex.Matches counts the occurrences, so the locked tip must appear exactly
                // once, with no buff tip beside it.
                Assert.Single(System.Text.RegularExpressions.Regex.Matches(screen, "The battlefield is locked."));
                Assert.DoesNotContain("giveBuffTip", screen);
                Assert.Equal(0, game.Quit());
            }
        }
    }

    public class CrossServerWarViewerTests
    {
        [Fact]
        public void APlayerUnderTheFightLevelViewsTheRankAndChatAndGivesABuff()
        {
            using (var game = new GameSession())
            {
                // At level 16 the player is below fighting level and gets only the view button.
                game.StartServer("--level 16");
                game.EnterMainCity("7854");
                string war = CrossServerWar.Open(game, "buttonViewFight");
                Assert.DoesNotContain("buttonJoinFight", war);
                game.Command("send CrossServerWarPanel OnViewFight");
                string field = game.WaitFor("WarPlayerRankInfoItem0004", 10);
                Assert.Contains("labName: label \"Edward\"", GameSession.Part(field, "WarPlayerRankInfoItem0000", "WarPlayerRankInfoItem0001"));
                // The viewer's field lists five ranked rows, items 0000 to 0004, but can still
                // give buffs within the same 0/3 limit.
                Assert.DoesNotContain("WarPlayerRankInfoItem0005", field);
                Assert.Contains("labGiveBuffNum: label \"0/3\"", field);
                game.Command("send WarPlayerRankInfoItem0000 OnGiveBuff");
                game.Command("send CrossServerBattleFieldPanel OnConfirmGiveBuff");
                field = game.WaitFor("labGiveBuffNum: label \"1/3\"", 10);
                field = game.WaitFor("labInspire: label \"1\"", 10);
                Assert.Contains("labInspire: label \"1\"", GameSession.Part(field, "WarPlayerRankInfoItem0000", "WarPlayerRankInfoItem0001"));
                Assert.Equal(0, game.Quit());
            }
        }
    }
}
