/*
 * Describes one VIP gift offer: original and current price, the VIP level it belongs to, a state
 * byte, and a list of rewards that is built up one at a time.
 */
using System.Collections.Generic;

public class LimitVipDateGiftData {
    /// <summary>
    /// 原价
    /// </summary>
    public int originalPrice;
    /// <summary>
    /// 价格
    /// </summary>
    public int currentPrice;
    /// <summary>
    /// vip等级
    /// </summary>
    public byte vipLv;
    /// <summary>
    /// 0:不开启,1.开启,2.已领取
    /// </summary>
    public byte state;

    private List<RewardData> rewardDataList = new List<RewardData>();

    public void AddRewardData(RewardData data) {
        rewardDataList.Add(data);
    }

    public List<RewardData> GetRewardDataList() {
        return rewardDataList;
    }

    /// <summary>
    /// True only for state 1 (open); state 0 (not open) and state 2 (already claimed) both block
    /// buying.
    /// </summary>
    public bool IsBuyEnable {
        get {
            if (state == (byte)1) {
                return true;
            } else {
                return false;
            }
        }
    }
}
