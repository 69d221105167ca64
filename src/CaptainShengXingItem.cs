/*
 * Shows one upgrade cost: gold, plus an item icon and owned/needed count when an item applies.
 */
using UnityEngine;

/// <summary>
/// 船长技能升级的消耗：金币与道具（拥有/需要）
/// </summary>
public class CaptainShengXingItem : MonoBehaviour
{
    public UILabel labGold;
    public UIIcon itemIcon;
    public UILabel labItemNum;

    public void SetItemValue(int needGold, string icon, int needItemNum, int ownItemNum)
    {
        labGold.text = needGold.ToString();
        NGUITools.SetActive(itemIcon.gameObject, !string.IsNullOrEmpty(icon));
        if (!string.IsNullOrEmpty(icon))
        {
            itemIcon.SetIcon(Config.PropIconPath + icon);
        }
        // Owned is green when it meets the need and red otherwise, e.g. 3 of 5 shows a red 3/5; a
        // need of 0 leaves the label empty.
        string color = ownItemNum >= needItemNum ? "[00ff00]" : "[ff0000]";
        labItemNum.text = needItemNum > 0 ? color + ownItemNum + "[-]/" + needItemNum : string.Empty;
    }
}
