/*
 * Renders one sweep round. The first Refresh binds a one-item pool to the grid, and every call
 * refills it with the round's rewards and sets the round label.
 */
using UnityEngine;
using System;

public class FactorySweepItem : MonoBehaviour {
    

    public UILabel label_times;
    public UIGrid grid;
    private UIItemListPool itemPool = new UIItemListPool();
    private GameObject prefab;
    private bool IsInit;

    public void Refresh(FactoryFightResult result)
    {
        if (!IsInit)
        {
            itemPool.Init(Config.FactoryPropItem, 1, grid.gameObject);
            IsInit = true;

        }
        if (prefab == null)
        {
            prefab = Resources.Load(Config.ComponentItemPath + Config.FactoryPropItem) as GameObject;
        }
        if (result.GetRewardItemList() != null)
        {
            itemPool.Refresh(result.GetRewardItemList(), "SetItemValue", string.Empty);
        }
        // FightTimes, which OnApplySaoDang numbers from 1, fills the "{a}" placeholder of string
        // 1133.
        label_times.text = Config.ConfigString[1133].Replace("{a}", result.FightTimes.ToString());
    }
}
