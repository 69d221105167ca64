/*
 * Shows one BackpackData in a slot. A null item, or one that is not a BackpackData, hides the
 * slot. Otherwise the item's info sets the icon, quality border and name, and a click opens the
 * goods detail tip.
 */
using UnityEngine;

/// <summary>
/// 一个道具格子 (BackpackData): icon, quality border and count; null hides it
/// </summary>
public class GoodsItem : MonoBehaviour, IItemValue
{
    public UIIcon icon;
    public UISprite border;
    public UILabel labName;
    public UILabel labCount;

    private BackpackData data;

    public void SetItemValue(object item)
    {
        data = item as BackpackData;
        if (data == null)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        BackpackInfo info = data.GetInfo();
        // Without info, the icon, border and name keep their previous values; only the count
        // changes.
        if (info != null)
        {
            icon.SetIcon(Config.PropIconPath + info.icon);
            border.spriteName = Config.GetQualityForSpriteName(info.quality);
            if (labName != null)
                labName.text = info.name;
        }
        // E.g. num 3 shows "x3".
        labCount.text = "x" + data.num;
    }

    public object GetItemValue()
    {
        return data;
    }

    public void OnClick()
    {
        if (data != null && data.GetInfo() != null)
            TipManager.GetInstance().ShowAllGoodsDetailTip(data.GetInfo());
    }
}
