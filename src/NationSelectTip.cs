/*
 * The nation chooser. It fills one pooled NationItem per row of NationPool and passes the caller's
 * selection callback to each item.
 */
using UnityEngine;

/// <summary>
/// 选择国家
/// </summary>
public class NationSelectTip : MonoBehaviour
{
    public UIGrid grid;
    UIItemListPool itemListPool;

    public void Show(NationItem.OnSelectNation tOnSelectNation)
    {
        if (itemListPool == null)
        {
            itemListPool = new UIItemListPool();
            // The pool is created on the first Show only, with no items made up front.
            itemListPool.Init(Config.NationItem, 0, grid.gameObject);
        }
        foreach (GameObject obj in itemListPool.Refresh(NationPool.GetNationList(), "SetItem"))
        {
            // The callback is reassigned on every Show, so each item always calls the most recent
            // caller.
            obj.GetComponent<NationItem>().onSelectNation = tOnSelectNation;
        }
    }

    public void OnClose()
    {
        Destroy(gameObject);
    }
}
