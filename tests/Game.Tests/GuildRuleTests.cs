/*
 * Checks guild data rules in the test process, with no GameSession: each test builds plain objects
 * with initializers, calls Sort, GetDamageHp or a setter, and compares the result with fixed
 * arrays or numbers.
 */
using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
    /// <summary>The rules the guild's panels rest on, in-process: the order of the events and of a stage's taken cards, a stage ship's damage, a guild's day of contributions and its technology points.</summary>
    public class GuildRuleTests
    {
        [Fact]
        public void EventsSortNewestFirstAndTakenCardsListTheKillerFirstThenByTime()
        {
            // Events with times 100, 300 and 200 sort by descending times, so the ids come out as
            // 2, 3, 1.
            var events = new List<GuildEvent> { new GuildEvent { id = 1, times = 100 }, new GuildEvent { id = 2, times = 300 }, new GuildEvent { id = 3, times = 200 } };
            events.Sort();
            Assert.Equal(new[] { 2, 3, 1 }, events.ConvertAll(e => e.id).ToArray());

            // The card marked IsKiller sorts first even though its time is the latest. The others
            // follow by time, with 10:01 before 10:05.
            var cards = new List<GuildGuankaMemberRewardData>
            {
                new GuildGuankaMemberRewardData { name = "b", time = "12-18 10:05" },
                new GuildGuankaMemberRewardData { name = "k", time = "12-18 10:09", IsKiller = true },
                new GuildGuankaMemberRewardData { name = "a", time = "12-18 10:01" },
            };
            cards.Sort();
            Assert.Equal(new[] { "k", "a", "b" }, cards.ConvertAll(c => c.name).ToArray());
        }

        [Fact]
        public void AStageShipsDamageIsTheHpItLostAndNeverBelowZero()
        {
            // Damage is hp minus RestHp: 6000 - 3500 = 2500. RestHp 0 gives the full 6000, and
            // RestHp above hp (3200 over 3000) gives 0 instead of -200.
            Assert.Equal(2500, new GuildGuankaShip { hp = 6000, RestHp = 3500 }.GetDamageHp());
            Assert.Equal(6000, new GuildGuankaShip { hp = 6000, RestHp = 0 }.GetDamageHp());
            Assert.Equal(0, new GuildGuankaShip { hp = 3000, RestHp = 3200 }.GetDamageHp());
        }

        [Fact]
        public void AGuildKeepsOneDayCountACurrencyAndSetsATechnologysPointsByItsId()
        {
            var guild = new Guild();
            // Three calls with two distinct first arguments leave two records. The second call
            // with 2 updates that record's times to 1 instead of adding a new one, and this
            // first-added record stays at index 0 with GOLD as its currency.
            guild.SetConData(2, 0);
            guild.SetConData(1, 0);
            guild.SetConData(2, 1);
            Assert.Equal(2, guild.GetConData().Count);
            Assert.Equal(Currency.CURRENCY_TYPE.GOLD, guild.GetConData()[0].currency.type);
            Assert.Equal(1, guild.GetConData()[0].times);

            // SetTecData finds the entry by InfoId, not by position: 11 is past the list's two
            // entries, yet the entry with InfoId 11 gets 400 while InfoId 1 stays at 0.
            guild.GetTecList().Add(new GuildTechnologyData { InfoId = 1, NowNum = 0 });
            guild.GetTecList().Add(new GuildTechnologyData { InfoId = 11, NowNum = 0 });
            guild.SetTecData(11, 400);
            Assert.Equal(new[] { 0, 400 }, guild.GetTecList().ConvertAll(t => t.NowNum).ToArray());
        }
    }
}
