/*
 * List entry for one medal suit, showing its name and a pooled grid with one MedalItem per medal
 * of that suit.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 勋章分组item
/// </summary>
public class MedalGroupItem : MonoBehaviour, IItemValue
{
    public UILabel labGroupName;//勋章组名
    public UIGrid grid;

    MedalSuitInfo medalSuitInfo;

    UIItemListPool itemListPool = new UIItemListPool();

    public void SetItemValue(object item)
    {
        // The pool is initialised on every SetItemValue, before the suit is stored and Refresh
        // draws it.
        itemListPool.Init(Config.MedalItem, 1, grid.gameObject);
        medalSuitInfo = (MedalSuitInfo)item;
        Refresh();
    }

    public object GetItemValue()
    {
        return medalSuitInfo;
    }

    /// <summary>
    /// 刷新
    /// </summary>
    private void Refresh()
    {
        if (medalSuitInfo != null)
        {
			int count = medalController.GetWearingMedalSuitItemCount(medalSuitInfo.conventionId);
			string s = string.Empty;
			// The name gets the highlight colour tag only when the worn count equals the suit's
			// conventionType, that is when every medal of the suit is worn.
			if (count == medalSuitInfo.conventionType)
			{
				s = "[ffff00]";
			}
			else
			{
				s = "[ffffff]";
			}
            labGroupName.text = s + medalSuitInfo.conventionName;
			List<Medals> tempMedalList = medalController.GetMedalListBySuit(medalSuitInfo.conventionId);
			itemListPool.Refresh(tempMedalList, "SetItemValue");
        }
    }

    MedalController medalController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Medal) as MedalController; }
    }
}
