/*
 * Tests the war data classes directly in process, with no game session: the battlefield's state
 * flags, the defenders' sort order and dead or NPC flags, and how names and ids are split into
 * their parts.
 */
using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
    /// <summary>In-process rules the wars rest on: the battlefield's states, a union's defenders in the detail's order, a sunk or NPC defender, the names' server parts.</summary>
    public class CrossWarRuleTests
    {
        [Fact]
        public void TheBattlefieldsStateSignDecidesLockedFightingViewingOrBadData()
        {
            // With both signs at 0 the field is locked and waiting for the promotion war, but its
            // data counts as valid.
            var data = new CrossServerWarData { stateSign = 0, warStateSign = 0 };
            Assert.True(data.IsWarFieldLocked);
            Assert.True(data.IsWaitPromotoWar);
            Assert.False(data.IsWarDataError);
            data.stateSign = 3;
            Assert.True(data.IsWarViewer);
            data.stateSign = 7;
            // A stateSign of 7 counts as bad data.
            Assert.True(data.IsWarDataError);
            data.stateSign = 1;
            // With stateSign 1 and warStateSign 2 the data is valid and the promotion war is under
            // way.
            data.warStateSign = 2;
            Assert.False(data.IsWarDataError);
            Assert.True(data.IsInPromoteWar);
            Assert.False(data.IsWaitPromotoWar);
        }

        [Fact]
        public void DefendersSortByDutyThenFightPowerAndOnlyASunkOneIsDead()
        {
            var list = new List<CrossNationUnionPlayer>
            {
                new CrossNationUnionPlayer { playerId = "a", playerUnionDuty = 0, fightPower = 900 },
                new CrossNationUnionPlayer { playerId = "b", playerUnionDuty = 3, fightPower = 100 },
                new CrossNationUnionPlayer { playerId = "c", playerUnionDuty = 0, fightPower = 2000, deadSign = 2 },
            };
            // Sort uses the players' own comparison. "b", with duty 3, comes first; among the
            // duty-0 players, "c" at 2000 power comes before "a" at 900.
            list.Sort();
            Assert.Equal(new[] { "b", "c", "a" }, list.ConvertAll(p => p.playerId).ToArray());
            Assert.True(list[1].isDead);
            // Only a deadSign of 2 marks a player dead; a deadSign of 1 does not.
            Assert.False(new CrossNationUnionPlayer { deadSign = 1 }.isDead);
            Assert.True(new CrossNationUnionPlayer { npcSign = 1 }.isNPC);
        }

        [Fact]
        public void TheServerPartOfANameComesAfterTheAtInTheCrossServerWarAndBeforeItInTheUnionWar()
        {
            // In the cross-server war the name comes before "@" and the server after it; a union
            // defender's name is the other way round.
            var fighter = new CrossServerWarPlayerData { playerName = "Smith@S3" };
            Assert.Equal("Smith", fighter.PlayerName);
            Assert.Equal("S3", fighter.ServerName);
            var defender = new CrossNationUnionPlayer { playerName = "S3@Smith", playerUnionId = "S3.90001", playerId = "S1.2.17" };
            Assert.Equal("Smith", defender.PlayerName);
            Assert.Equal("S3", defender.ServerName);
            // The numeric ids come from the last dot-separated part: "S1.2.17" gives 17 and
            // "S3.90001" gives 90001.
            Assert.Equal(17, defender.PlayerId);
            Assert.Equal(90001, defender.UnionId);
        }
    }
}
