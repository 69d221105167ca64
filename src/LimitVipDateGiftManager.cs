/*
 * Keeps the VIP gift offers that the gift item groups display, and lets an offer's state be
 * updated by its VIP level.
 */
using System.Collections.Generic;

public class LimitVipDateGiftManager {

    private List<LimitVipDateGiftData> limitVipDateGiftDataList = new List<LimitVipDateGiftData>();

    public void AddLimitVipDateGiftData(LimitVipDateGiftData data) {
        limitVipDateGiftDataList.Add(data);
    }

    public List<LimitVipDateGiftData> GetLimitVipDateGiftDataList() {
        return limitVipDateGiftDataList;
    }

    /// <summary>
    /// 设置vip礼包状态(0:不开启,1.开启,2.已领取)
    /// </summary>
    /// <param name="vipLv"></param>
    /// <param name="state"></param>
    public void SetVipDataState(byte vipLv,byte state) {
        // Only the first offer with a matching vipLv changes; when nothing matches, nothing
        // happens.
        foreach (LimitVipDateGiftData item in limitVipDateGiftDataList) {
            if (item.vipLv == vipLv) {
                item.state = state;
                break;
            }
        }
    }
}
