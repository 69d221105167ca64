/*
 * Shows one item needed for a part upgrade with owned against needed count, and forwards clicks to
 * the linked detail panel.
 */
using UnityEngine;

/// <summary>
/// 部件升级所需的一种道具：图标、拥有/需要数量，点击显示该道具的获取途径
/// </summary>
public class UnitNeedItem : MonoBehaviour
{
    public UIIcon icon;
    public UILabel labNum;
    private int itemId;
    private int needNum;
    private UnitDetailedItem detailedItem;

    public void SetItemValue(int id, int num)
    {
        itemId = id;
        needNum = num;
        BackpackController backpackController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController;
        BackpackData data = backpackController.GetData(id);
        // No backpack entry counts as zero owned.
        int have = data != null ? data.num : 0;
        icon.SetIcon<BackpackInfo>(ItemPool.GetBackPackInfo(id));
        // NGUI colour tags show green when owned is at least needed and red otherwise, so 3 owned
        // of 5 needed shows a red "3/5".
        labNum.text = (have >= num ? "[00ff00]" : "[ff0000]") + have + "[-]/" + num;
    }

    public void SetDetailedItem(UnitDetailedItem item)
    {
        detailedItem = item;
    }

    void OnClick()
    {
        // Does nothing until SetDetailedItem has run and SetItemValue has set a non-zero id.
        if (detailedItem != null && itemId != 0)
        {
            detailedItem.SetProp(itemId);
        }
    }
}
