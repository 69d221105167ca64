/*
 * Builds the lucky-treasure screen from LuckyTreasureController: one tab button per activity and a
 * list of entries for the current category, each category drawing entries from its own item pool
 * in a shared grid. Refresh also swaps the selected entry for its fresh copy and redraws the
 * progress view when it is open. CloseOtherToggle keeps a single entry checked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 夺宝界面: category tabs, the entries of the current category, the progress view and the number view
/// </summary>
public class LuckyTreasurePanel : BasePanel
{
    public UIGrid buttonGrid;
    public UIGrid itemGrid;
    public TreasureprogressItem progressItem;
    public LuckyChakeNum chakeNumItem;
    private UIItemListPool buttonPool = new UIItemListPool();
    /// <summary>
    /// One pool per category, created on first use by GetItemPool, since each category uses its own
    /// item prefab.
    /// </summary>
    private Dictionary<LuckyTreasureType, UIItemListPool> itemPools = new Dictionary<LuckyTreasureType, UIItemListPool>();

    LuckyTreasureController luckTreasureController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LuckyTreasure) as LuckyTreasureController; }
    }

    /// <summary>号码/往期界面</summary>
    public GameObject ChakeNum
    {
        get { return chakeNumItem.gameObject; }
    }

    public override IEnumerator Init()
    {
        // The tab-button pool starts with 4 items; entry pools are made lazily in GetItemPool.
        buttonPool.Init(Config.LuckyTreasureButtonItem, 4, buttonGrid.gameObject);
        yield break;
    }

    public override void Refresh()
    {
        base.Refresh();
        Dictionary<int, LuckyTreasureData> activity = luckTreasureController.GetActiviityDic();
        // A null activity dictionary gives an empty tab list rather than an error.
        buttonPool.Refresh(activity == null ? new List<LuckyTreasureData>() : new List<LuckyTreasureData>(activity.Values), "SetItemValue");

        LuckyTreasureType type = luckTreasureController.CurrentType;
        // Pools of other categories are hidden so only the current category's entries show in the
        // shared grid.
        foreach (KeyValuePair<LuckyTreasureType, UIItemListPool> pool in itemPools)
        {
            if (pool.Key != type)
                pool.Value.HideAllItem();
        }
        Dictionary<int, LuckyTreasureInfo> treasure = luckTreasureController.GetTreasureDic();
        List<LuckyTreasureInfo> list = new List<LuckyTreasureInfo>();
        if (treasure != null)
        {
            // Reads keys 0 to Count-1, so the dictionary must be keyed by consecutive indexes from
            // 0; a gap makes the indexer throw KeyNotFoundException.
            for (int i = 0; i < treasure.Count; i++)
                list.Add(treasure[i]);
        }
        GetItemPool(type).Refresh(list, "SetItemValue");
        // Repositioning after the refill lays the grid out for the current set of entries.
        itemGrid.Reposition();
        LuckyTreasureInfo current = luckTreasureController.CurrentLuckyTreasureInfo;
        // a new list (after a purchase) holds the current entry anew at its index: the view shows its new counts
        if (current != null && current.Index < list.Count && list[current.Index].key == current.key)
            luckTreasureController.CurrentLuckyTreasureInfo = current = list[current.Index];
        // The progress view is redrawn only while it is active; when hidden it is left as it was.
        if (progressItem.gameObject.activeSelf && current != null)
            progressItem.InitData(current);
    }

    UIItemListPool GetItemPool(LuckyTreasureType type)
    {
        UIItemListPool pool;
        if (!itemPools.TryGetValue(type, out pool))
        {
            pool = new UIItemListPool();
            // New pools start with no pre-made items and attach to the shared itemGrid.
            pool.Init(GetItemName(type), 0, itemGrid.gameObject);
            itemPools.Add(type, pool);
        }
        return pool;
    }

    static string GetItemName(LuckyTreasureType type)
    {
        switch (type)
        {
            case LuckyTreasureType.Warship: return Config.LuckyWarShipItem;
            case LuckyTreasureType.Officer: return Config.LuckyOfficeItem;
            case LuckyTreasureType.Item: return Config.LuckyItem;
            // Resoure and any value not listed fall back to the resource item prefab.
            default: return Config.LuckyResItem;
        }
    }

    public void SetGameObjectActive(GameObject obj, bool state)
    {
        NGUITools.SetActive(obj, state);
    }

    public void ShowProgress()
    {
        NGUITools.SetActive(progressItem.gameObject, true);
    }

    public GameObject GetProgress()
    {
        return progressItem.gameObject;
    }

    /// <summary>只保留toggle勾选</summary>
    public void CloseOtherToggle(UIToggle toggle)
    {
        // The true argument includes inactive toggles, so entries of hidden categories are
        // unchecked too.
        foreach (UIToggle other in itemGrid.GetComponentsInChildren<UIToggle>(true))
        {
            if (other != toggle)
                other.value = false;
        }
        // Passing null leaves every toggle unchecked.
        if (toggle != null)
            toggle.value = true;
    }

    public void OnClose()
    {
        PanelManager.GetInstance().ShowPreviousWindow();
    }
}
