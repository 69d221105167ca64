/*
 * One festival exchange row: rewardDataList holds the items required, rewardData the item
 * received, and canExchangeCount the exchanges left.
 */
using System.Collections.Generic;

public class SpringItemData
{
    public int rowID;

    public byte rowItemCount;

    public short canExchangeCount;

    public RewardData rewardData = new RewardData();

    public string springName = string.Empty;

    private List<RewardData> rewardDataList = new List<RewardData>();

    public void AddRewardData(RewardData data)
    {
        rewardDataList.Add(data);
    }

    /// <summary>
    /// Returns the live list, so a caller's changes affect the row itself.
    /// </summary>
    public List<RewardData> GetRewardDataList()
    {
        return rewardDataList;
    }
}
