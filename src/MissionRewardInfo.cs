using System.Collections.Generic;

/// <summary>
/// 每日任务按品质的货币奖励 (a row of Data/dayMissionReward, by player level)
/// </summary>
public class MissionRewardInfo
{
    public int playerLv;
    /// <summary>类型$数量, ;分隔</summary>
    public string green;
    public string blue;
    public string purple;
    public List<Currency> GreenAwardCurrencyList = new List<Currency>();
    public List<Currency> BlueAwardCurrencyList = new List<Currency>();
    public List<Currency> PurpleAwardCurrencyList = new List<Currency>();
}
