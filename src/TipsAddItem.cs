using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 获得奖励 (夺宝、限时活动): the rewards as a list of names and counts
/// </summary>
public class TipsAddItem : MonoBehaviour
{
    public UIGrid grid;
    private UIItemListPool itemPool = new UIItemListPool();

    public void SetItem(List<RewardData> dataList)
    {
        itemPool.Init(Config.CurrencyOrItemLabel, 0, grid.gameObject);
        itemPool.Refresh(dataList, "SetItem");
        grid.Reposition();
    }

    public void OnClick()
    {
        NGUITools.Destroy(gameObject);
    }
}
