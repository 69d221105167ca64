/*
 * Shows one delayed prop on the main panel, with its icon from the prop's info and its count, and
 * opens the goods detail tip on click.
 */
using UnityEngine;

/// <summary>
/// 主界面上一个生效中的延时道具
/// </summary>
public class PropForMainPanelItem : MonoBehaviour, IItemValue
{
    public UIIcon icon;
    public UILabel labCount;

    private AbsPropDelay prop;

    public void SetItemValue(object item)
    {
        prop = (AbsPropDelay)item;
        BackpackInfo info = prop.GetInfo();
        // Without info the icon is left unchanged, but the count is still shown.
        if (info != null)
            icon.SetIcon(Config.PropIconPath + info.icon);
        labCount.text = prop.num.ToString();
    }

    public object GetItemValue()
    {
        return prop;
    }

    public void OnClick()
    {
        if (prop.GetInfo() != null)
            TipManager.GetInstance().ShowAllGoodsDetailTip(prop.GetInfo());
    }
}
