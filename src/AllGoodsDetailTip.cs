/*
 * Shows an item's icon, quality border, name, description and owned count, and destroys itself on
 * click. For mall and shop rows the item id comes from goodIds, and the item table entry for that
 * id is preferred over the passed row.
 */
using UnityEngine;

/// <summary>
/// 物品详情: name, icon, description and how many the player has
/// </summary>
public class AllGoodsDetailTip : MonoBehaviour
{
    public UIIcon icon;
    public UISprite border;
    public UILabel labName;
    public UILabel labDescription;
    public UILabel labCount;

    /// <summary>BackpackInfo (or a shop/mall row)</summary>
    public void SetGoods(object obj)
    {
        // This is a direct cast, so any object that is not a BackpackInfo throws here.
        BackpackInfo info = (BackpackInfo)obj;
        int id = info.id;
        if (info is MallGoodsInfo)
            id = ((MallGoodsInfo)info).goodIds;
        else if (info is ShopGoodsInfo)
            id = ((ShopGoodsInfo)info).goodIds;
        BackpackInfo item = ItemPool.GetBackPackInfo(id);
        if (item == null)
            item = info;
        icon.SetIcon(Config.PropIconPath + item.icon);
        border.spriteName = Config.GetQualityForSpriteName(item.quality);
        labName.text = item.name;
        // Literal backslash-n sequences in the table text become real line breaks, and a null
        // description shows as empty.
        labDescription.text = item.description == null ? string.Empty : item.description.Replace("\\n", "\n");
        BackpackController backpack = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController;
        BackpackData data = backpack.GetData(id);
        // The owned count uses the resolved id and shows 0 when the backpack has no entry.
        labCount.text = (data == null ? 0 : data.num).ToString();
    }

    public void OnClick()
    {
        NGUITools.Destroy(gameObject);
    }
}
