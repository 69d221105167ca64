/// <summary>
/// 爬塔（同盟/轴心）数据
/// </summary>
public class ClimbingData
{
    //1同盟 2轴心
    public byte climbingTowerType;
    public bool IsOpen;
    //剩余挑战次数
    public int surplusCount;
    public int clearStageNum;
    public int gotStar;
    public int currentStars;
    public string championName = string.Empty;
    public int championIconId;
    public byte alreadyHelp;
    //1为已通关
    public byte endFlag;
    //福将加成（万分比）
    public FightPropertyTable fightPropertyTable = new FightPropertyTable();

    /// <summary>
    /// Any type other than 1 or 2 makes both IsAlly and IsAxis false.
    /// </summary>
    public bool IsAlly { get { return climbingTowerType == 1; } }
    public bool IsAxis { get { return climbingTowerType == 2; } }
    public bool IsClimbingEnd { get { return endFlag == 1; } }

    /// <summary>
    /// Returns the instance held in the field, so any change the caller makes also changes this
    /// data.
    /// </summary>
    public FightPropertyTable GetFightPropertyTable()
    {
        return fightPropertyTable;
    }

    public bool IsNeedRedPoint()
    {
        // For example, IsOpen true with surplusCount 2 and endFlag 0 gives true; surplusCount 0 or
        // endFlag 1 gives false.
        return IsOpen && surplusCount > 0 && !IsClimbingEnd;
    }
}
