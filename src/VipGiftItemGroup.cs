/*
 * Lists the VIP gift entries for the activity panel and shows how much more the player needs for
 * the next VIP level, or a max-level message when no next level exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class VipGiftItemGroup : AbsActivityItemGroup
{
    public UILabel nextVipLabel;
    public UILabel nextVipNeedCurrencyLabel;

    public GameObject NextObj;
    public UILabel MaxObj;

    UIItemListPool itemListPool = new UIItemListPool();

    VipController vipController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.VIP) as VipController;
        }
    }

    public override void Init()
    {
        itemListPool.Init(Config.VipGiftItem, 1, grid.gameObject);
    }

    public override void Refresh()
    {
        // Looks up level + 1; a null result means the player is at the top level.
        VipInfo vipData = VipPool.GetVipInfoBytLevel(GameManager.GetInstance().GetPlayer().vipLevel + 1);

        if (vipData != null)
        {
            NGUITools.SetActive(NextObj, true);
            NGUITools.SetActive(MaxObj.gameObject, false);
            nextVipLabel.text = "VIP" + vipData.level;
            // Shows the amount still needed; for example, needMoney 500 with vipExp 320 shows 180.
            nextVipNeedCurrencyLabel.text = (vipData.needMoney - GameManager.GetInstance().GetPlayer().vipExp).ToString();
        }
        else
        {
            NGUITools.SetActive(NextObj, false);
            NGUITools.SetActive(MaxObj.gameObject, true);
        }
        List<VipData> data = vipController.GetVipDataList();
        int maxvip = VipPool.GetMaxVipLevel();
        // Entries are removed from the end until at most the max VIP level remain; 16 entries with
        // a max of 15 leaves 15.
        while (data.Count > maxvip)
        {
            data.RemoveAt(data.Count - 1);

        }
        itemListPool.Refresh(data);
        // Literal backslash-n sequences in the config text are removed, not turned into line
        // breaks.
        MaxObj.text = Config.ConfigString[1528].Replace("\\n", string.Empty);
    }

    public override ActivityType GetActivityType()
    {
        return ActivityType.VIP_GIFT;
    }
}
