/*
 * Lists the rewards just received in a grid through a pooled item list, filling each row via
 * SetItemValue, and destroys itself on click.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 获得物品: the rewards just received
/// </summary>
public class AddItemTip : MonoBehaviour
{
    public UIGrid grid;
    private UIItemListPool itemPool = new UIItemListPool();

    public void SetDataList(List<RewardData> data)
    {
        itemPool.Init(Config.RewardItem, 0, grid.gameObject);
        itemPool.Refresh(data, "SetItemValue");
        grid.Reposition();
    }

    public void OnClick()
    {
        NGUITools.Destroy(gameObject);
    }
}
