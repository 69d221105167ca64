using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Player handler that stores the VIP gift list and relays gift requests to VipAction. Incoming
/// data arrives through the On methods, which update the stored data and refresh the current panel.
/// </summary>
public class VipController : IHandler
{
    public bool isInitFinish = false;
    private List<VipData> vipDataList = new List<VipData>();
    public HandlerType GetHanderType()
	{
		return HandlerType.VIP;
    }
	
	public void Init (Player oPlayer)
	{
		// Marks itself ready at once, so IsEnd is true right after Init.
		isInitFinish = true;
	}
	
	public bool IsEnd()
	{
		return isInitFinish;
	}

    #region
    public void ApplyVipGiftData()
    {
        VipAction.GetInstance().ApplyVipGiftData();//向后台申请vip奖励数据
    }
    public void OnApplyVipGiftData(List<VipData> list)//收到后台的回复
    {
        vipDataList = list;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    #endregion
    #region 
    public void ApplyBuyVipGift(byte vipLv)
    {
        VipAction.GetInstance().ApplyBuyVipGift(vipLv);
    }
    public void OnApplyBuyVipGift(byte vipLv)
    {
        // Increments the purchase count of the stored entry for that level in place, so IsBought
        // and IsCanBuyGift on that entry change too.
        VipData vipData = GetVipDataByVipLv(vipLv);
        vipData.buyTime++;//买了就加加了
        TipManager.GetInstance().ShowTip(41024, null, null, null, null);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    #endregion
    #region find vipdata
    public VipData GetVipDataByVipLv(byte vipLv)
    {
        // Linear search that returns the first entry with that level, or null.
        foreach (VipData vipData in vipDataList)
        {
            if (vipData.vipLv == vipLv)
            {
                return vipData;
            }
        }
        return null;
    }
    public List<VipData> GetVipDataList()
    {
        // Returns the stored list itself, not a copy.
        return vipDataList;
    }
    #endregion 
}
