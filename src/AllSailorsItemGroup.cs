/*
 * Lists the sailors that fit the chosen sailor type and post, starting with gunner and main
 * gunner. SetChooseSailorPostType sets the filter and hides the detail panel. Refresh sorts and
 * redraws the list and its count, and updates the detail panel only while that panel is showing.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 船坞中选择上岗水手的列表：显示符合当前岗位的所有水手
/// </summary>
public class AllSailorsItemGroup : MonoBehaviour
{
    public UIGrid grid;
    public UILabel labCount;
    public SailorDetailItem sailorDetailItem;

    private SailorType sailorType = SailorType.GUNNER;
    private SailorPostType sailorPostType = SailorPostType.MAIN_GUNNER;
    private UIItemListPool sailorItemListPool = new UIItemListPool();

    private SailorController sailorController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController; }
    }

    public void Init()
    {
        sailorItemListPool.Init(Config.SailorItem, 1, grid.gameObject);
    }

    public void SetChooseSailorPostType(SailorType type, SailorPostType postType)
    {
        sailorType = type;
        sailorPostType = postType;
        sailorDetailItem.gameObject.SetActive(false);
    }

    public void Refresh()
    {
        List<SailorData> list = sailorController.GetFitSailorList(sailorType, sailorPostType);
        // Sorts in place using SailorData's own comparison.
        list.Sort();
        sailorItemListPool.Refresh(list, "SetItemValue", string.Empty);
        labCount.text = list.Count.ToString();
        grid.Reposition();
        // A hidden detail panel is not refreshed, so it stays closed until ShowSailorDetail opens
        // it.
        if (sailorDetailItem.gameObject.activeSelf)
        {
            sailorDetailItem.Refresh();
        }
    }

    public void ShowSailorDetail()
    {
        sailorDetailItem.gameObject.SetActive(true);
        sailorDetailItem.Refresh();
    }
}
