/*
 * Holds one online-reward row and turns its reward string into reward entries. addRewardData
 * rebuilds award from scratch each time, keyed 0, 1, 2… in string order.
 */
using System.Collections.Generic;

/// <summary>
/// 在线奖励 (a row of Data/onlineReward)
/// </summary>
public class LineRewardInfo
{
    public int id;
    /// <summary>在线时长(秒)</summary>
    public int time;
    /// <summary>奖励: 类型$id$数量, ;分隔</summary>
    public string reward;
    public Dictionary<int, rewarData> award = new Dictionary<int, rewarData>();

    public void addRewardData()
    {
        award.Clear();
        if (string.IsNullOrEmpty(reward))
            return;
        foreach (string one in reward.Split(';'))
        {
            string[] parts = one.Split('$');
            // Entries with fewer than three fields are skipped, e.g. "1$5" adds nothing; a field
            // that is not a number makes Parse throw.
            if (parts.Length < 3)
                continue;
            rewarData data = new rewarData();
            data.rewardType = byte.Parse(parts[0]);
            data.rewardId = ushort.Parse(parts[1]);
            data.rewardCount = int.Parse(parts[2]);
            // The key is the current count, so keys stay consecutive even when entries are
            // skipped.
            award.Add(award.Count, data);
        }
    }
}
