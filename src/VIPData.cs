using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One VIP level's gift: its price, how often it was bought and its rewards. VIP table info and
/// purchase checks are read live from VipPool and the current player.
/// </summary>
public class VipData
{
    public int vipLv;//vip的等级
    public int giftPrice;//vip礼包的价格
    public byte buyTime = 0;//购买的次数

    private List<RewardData> rewardDataList = new List<RewardData>();

    public VipInfo vipInfo 
    {
        get 
        {
            return VipPool.GetVipInfoBytLevel(vipLv);
        }
    }
    public bool IsBought
    {
        get
        {
            if (buyTime > 0)
            {
                return true;
            }
            return false;
        }
    }
    public bool IsCanBuyGift
    {
        get
        {
            // Example: a player at VIP 3 can buy the level 2 gift only while buyTime is 0, and a
            // level 4 gift stays closed.
            if (GameManager.GetInstance().GetPlayer().vipLevel >= vipLv && !IsBought)
            {
                return true;
            }
            return false;
        }
    }
    public void AddRewardData(RewardData rewardData)
    {
        rewardDataList.Add(rewardData);
    }
    public List<RewardData> GetRewardDataList()
    {
        return rewardDataList;
    }
}
