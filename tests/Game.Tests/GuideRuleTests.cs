using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The rules the tutorial guide and the story plot rest on, in-process, on the build's own tables (Data/guide,
    /// Data/GuideQueue, Data/plot) read by the game's pools: which guide of the forced queue comes next by the finished
    /// bits, which guide the queue table opens by level, and which plot rows a stage shows before and after its battle.
    /// </summary>
    public class GuideRuleTests
    {
        /// <summary>A GameManager (not started) whose pools have read the tables, with a new player of that level.</summary>
        static GameManager Game(byte level)
        {
            GameManager gm = GameManager.GetInstance() ?? new GameObject("GameManager").AddComponent<GameManager>();
            gm.StartCoroutine(new GuidePool().Read());
            gm.StartCoroutine(new PlotPool().Read());
            gm.NewPlayer().level = level;
            return gm;
        }

        /// <summary>A player's guide controller as the login's guide data leaves it.</summary>
        static GuideController Guides(byte level, int guideData)
        {
            var guides = new GuideController();
            guides.Init(Game(level).GetPlayer());
            guides.InitGuide(guideData);
            return guides;
        }

        static int Done(params GuideType[] types) => types.Aggregate(0, (data, t) => data | 1 << (int)t);

        static GuideType[] Types(IEnumerable<AbsGuide> guides) => guides.Select(g => g.GetGuideType()).ToArray();

        [Fact]
        public void TheFirstUnfinishedGuideOfTheForcedQueueComesNext()
        {
            GuideController guides = Guides(1, 0);
            Assert.Equal(new[] { GuideType.Guanka, GuideType.Mine, GuideType.Mission }, Types(guides.guideList));
            Assert.Equal(GuideType.Guanka, guides.GetGuideQueue().GetGuideType());
            guides.SetGuideData(Done(GuideType.Guanka));
            Assert.Equal(GuideType.Mine, guides.GetGuideQueue().GetGuideType());

            Assert.Equal(GuideType.Guanka, Guides(1, Done(GuideType.Mine)).GetGuideQueue().GetGuideType());
            Assert.Null(Guides(1, Done(GuideType.Guanka, GuideType.Mine, GuideType.Mission)).GetGuideQueue());
            GuideController skipped = Guides(30, -1);   // FinishAll's data: every bit, the last guide's (31) too
            Assert.Null(skipped.GetGuideQueue());
            Assert.Empty(skipped.Temp_GuideList);
            Assert.True(skipped.IsFinishGuide(GuideType.FightAgain5));
            Assert.False(Guides(1, int.MaxValue).IsFinishGuide(GuideType.FightAgain5));
        }

        [Fact]
        public void TheQueueTableOpensAnUnforcedGuideOnceThePlayerReachesItsFirstStepsLevel()
        {
            Assert.Empty(Guides(1, 0).Temp_GuideList);
            Assert.Equal(new[] { GuideType.FightAgain1 }, Types(Guides(2, 0).Temp_GuideList));   // not Mine (level 2 too, but forced)
            GuideController guides = Guides(5, 0);
            guides.JudgeGuide();
            Assert.Equal(new[] { GuideType.FightAgain1, GuideType.FightAgain2 }, Types(guides.Temp_GuideList));
            Assert.Equal(new[] { GuideType.FightAgain2 }, Types(Guides(5, Done(GuideType.FightAgain1)).Temp_GuideList));
        }

        [Fact]
        public void AStageShowsItsFirstPlotRowBeforeItsBattleAndItsSecondAfter()
        {
            Game(1);
            Assert.Equal("Reinforcements, sink that patrol's avenger!", PlotPool.GetInfo(10102, 1).Dialogue_List[0].Words);
            Assert.Equal("Our reinforcements are burning, withdraw!", PlotPool.GetInfo(10102, 2).Dialogue_List[0].Words);
            Assert.Same(PlotPool.GetInfo(10101, 1), PlotPool.GetInfo(10101, 2));   // one row: no closing lines end its battle early
            Assert.Null(PlotPool.GetInfo(10103, 1));

            var lines = PlotPool.GetInfo(0, 1).Dialogue_List;   // the opening demo's: {n1}, {my}, {n2} in order
            Assert.Equal(new[] { "Admiral", "{my}", "Enemy Commander" }, lines.Select(l => l.Name));
            Assert.Equal(new[] { 1, 0, 2 }, lines.Select(l => l.Team));
            Assert.Equal(new[] { 1, 0, 2 }, lines.Select(l => l.nationality));
            Assert.Equal("Aye, guns ready.", lines[1].Words);
        }
    }
}
