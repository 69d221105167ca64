/*
 * Parses one training-area row into a price list and reward rules, then works out a player's
 * rewards from them. Init must run before GetRewardList, since the parsed lists start empty. Init
 * clears them first, so running it again does not duplicate entries.
 */
using System.Collections.Generic;

/// <summary>
/// 船长训练区域表 (Data/CaptainExercise) 的一行
/// </summary>
public class CaptainExerciseInfo
{
    public int TypeID;
    public string name;
    //每次训练的钻石价格 "10$20$50"，超出后按最后一档
    public string price;
    //奖励 "类型$id$基础数量$每级增加数量;..."
    public string reward;

    public List<int> priceList = new List<int>();
    private List<int[]> rewardList = new List<int[]>();

    public void Init()
    {
        priceList.Clear();
        rewardList.Clear();
        if (!string.IsNullOrEmpty(price))
        {
            foreach (string s in price.Split('$'))
            {
                // int.Parse throws on any part that is not a number.
                priceList.Add(int.Parse(s));
            }
        }
        if (!string.IsNullOrEmpty(reward))
        {
            foreach (string s in reward.Split(';'))
            {
                string[] a = s.Split('$');
                // Reward parts with fewer than four fields are skipped.
                if (a.Length > 3)
                {
                    rewardList.Add(new int[] { int.Parse(a[0]), int.Parse(a[1]), int.Parse(a[2]), int.Parse(a[3]) });
                }
            }
        }
    }

    //玩家等级为 level 时一次训练的奖励
    public List<RewardData> GetRewardList(int level)
    {
        List<RewardData> list = new List<RewardData>();
        foreach (int[] r in rewardList)
        {
            RewardData data = new RewardData();
            data.rewardType = (byte)r[0];
            data.rewardId = (ushort)r[1];
            // The count grows with level; e.g. "1$5$100$10" at level 20 gives 100 + 10 × 20 = 300.
            data.rewardCount = r[2] + r[3] * level;
            list.Add(data);
        }
        return list;
    }
}
