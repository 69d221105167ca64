/*
 * Tests the factory's data classes in process: stages sort by level, and the red-point check that
 * asks for attention holds only for open stages or draw levels with fights or free draws left.
 */
using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
    /// <summary>The rules the factory's panels rest on, in-process: the stages' order and when a stage or a draw level asks for attention.</summary>
    public class FactoryRuleTests
    {
        /// <summary>
        /// Builds a stage from its level, its open sign and its fights left.
        /// </summary>
        static BattleShipFactoryData Stage(byte level, byte open, byte fights) => new BattleShipFactoryData { level = level, openSign = open, fightTime = fights };

        [Fact]
        public void StagesSortByLevelAndOnlyAnOpenStageWithFightsLeftAsksForAttention()
        {
            var stages = new List<BattleShipFactoryData> { Stage(3, 0, 3), Stage(1, 1, 0), Stage(2, 1, 2) };
            stages.Sort();
            Assert.Equal(new byte[] { 1, 2, 3 }, stages.ConvertAll(s => s.level).ToArray());
            // After sorting: level 1 is open but has 0 fights, so false; level 2 is open with 2
            // fights, so true; level 3 is closed, so false.
            Assert.Equal(new[] { false, true, false }, stages.ConvertAll(s => s.IsNeedRedPoint()).ToArray());
        }

        [Fact]
        public void OnlyAnOpenDrawLevelWithFreeDrawsAsksForAttention()
        {
            // A draw level asks for attention only when it is open and has at least one free draw.
            Assert.True(new DrawBlueMapData { openSign = 1, freeTime = 1 }.IsNeedRedPoint());
            Assert.False(new DrawBlueMapData { openSign = 1, freeTime = 0 }.IsNeedRedPoint());
            Assert.False(new DrawBlueMapData { openSign = 0, freeTime = 2 }.IsNeedRedPoint());
        }
    }
}
