/*
 * Displays the list of goods returned after firing in a grid, using a pooled list of item prefabs,
 * and destroys itself when closed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class FireCaptainResultItem : MonoBehaviour
{
    public UIGrid grid;
    public UIPanel panel;
    private UIItemListPool itemListPool = new UIItemListPool();
    /// <summary>
    /// 刷新
    /// </summary>
    public void Refresh(IList list)
    {
        // Places the inner panel one depth above this object's own UIPanel so it draws on top.
        // This object must carry a UIPanel.
        panel.depth = gameObject.GetComponent<UIPanel>().depth + 1;
        // The pool is set up again on every Refresh before filling the grid from list and
        // re-laying it out.
        itemListPool.Init(Config.FireCaptainResultGoodsItem, 3, grid.gameObject);
        itemListPool.Refresh(list,"SetItem",string.Empty);
        grid.Reposition();
    }
    /// <summary>
    /// 关闭
    /// </summary>
    public void Closed()
    {
        NGUITools.Destroy(gameObject);
    }
}
