using Xunit;

namespace Game.Tests
{
    /// <summary>The rules the limited pages and the lucky treasure rest on, in-process: a lottery tier draws only with draws left, a treasure's stage is its share of all the stages' tickets.</summary>
    public class PurchaseLotteryRuleTests
    {
        [Fact]
        public void ATierIsChosenByItsMoneyAndCanBeDrawnOnlyWithDrawsLeft()
        {
            var manager = new PurchaseLotteryManager();
            manager.gradeList.Add(new PurchaseLotteryGrade { money = 60, lastCount = 0, lastGetCount = 3 });
            manager.gradeList.Add(new PurchaseLotteryGrade { money = 300, lastCount = 0, lastGetCount = 3 });
            manager.curGradeMoney = 300;
            Assert.Same(manager.gradeList[1], manager.GetCurGrade());
            Assert.False(manager.IsCanClaim());          // no recharge, no draw: the page shows its recharge hint

            manager.gradeList[0].lastCount = 1;
            Assert.True(manager.IsCanClaim());
            Assert.Null(manager.GetGrade(100));
        }
    }

    public class LuckyTreasureStageRuleTests
    {
        [Fact]
        public void AStageIsFullAtItsShareOfTheStagesTickets()
        {
            var info = new LuckyTreasureInfo { MaxCount = 60, MaxStage = 3, Currentcount = 19 };
            Assert.Equal(1, info.GetStat());             // 20 a stage: still open
            info.Currentcount = 20;
            Assert.Equal(0, info.GetStat());
            var open = new LuckyTreasureInfo { MaxCount = 10, MaxStage = 1, Currentcount = 4 };
            Assert.True(open.CompareTo(info) < 0);       // open entries sort before full ones
        }
    }
}
