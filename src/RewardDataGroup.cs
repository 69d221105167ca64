/*
 * One fund level: its id, level, claim flags and reward list. SetRewardList parses "type,id,count"
 * entries separated by '$' into RewardData. money returns the count of the first reward whose type
 * and id are both 1.
 */
using System;
using System.Collections.Generic;

public class RewardDataGroup
{
    public short id;
    public byte level;
    public bool isGet;
    public FundData fundData;
    public bool IsCanClaim;
    public List<RewardData> rewardList = new List<RewardData>();
    public int money
    {
        get
        {
            foreach (var reward in rewardList)
            {
                // For rewards "2,30,5$1,1,500", money returns 500. With no matching entry it
                // returns 0.
                if (reward.rewardType == 1 && reward.rewardId == 1)
                    return reward.rewardCount;
            }
            return 0;
        }
    }

    public void SetRewardList(string str)
    {
        rewardList.Clear();
        // An empty or malformed string throws from the Parse calls. The list is cleared first, so
        // it may end empty or partly filled.
        string[] datas = str.Split('$');
        for (int i = 0; i < datas.Length; ++i)
        {
            string[] reward = datas[i].Split(',');
            RewardData rewardData = new RewardData();
            rewardData.rewardType = byte.Parse(reward[0]);
            rewardData.rewardId = ushort.Parse(reward[1]);
            rewardData.rewardCount = int.Parse(reward[2]);
            rewardList.Add(rewardData);
        }
    }
}
