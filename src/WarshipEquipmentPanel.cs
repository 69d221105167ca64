/*
 * Fills the equipment tab for the ship selected in the ship house. The part list from
 * EquipmentController decides which of the five labels show a part, and each of those labels shows
 * the part name and the item equipped there. The fight properties of all equipped items are summed
 * into one text. Clicks on a label, or an index passed as a string, open the selection tip for
 * that part or unequip it. These handlers map a label index to a part through the partList built
 * by the last Refresh, so Refresh must run first.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 改装界面的装备页：当前战船各部位的装备，点部位选择/卸下装备
/// </summary>
public class WarshipEquipmentPanel : MonoBehaviour
{
    public UILabel labPart0, labPart1, labPart2, labPart3, labPart4;   //各部位
    public UILabel propertyLabel;                                       //装备属性合计
    private List<int> partList = new List<int>();

    private List<UILabel> partLabelList
    {
        // A new list is built on each access; its order ties label index 0..4 to partList index
        // 0..4.
        get { return new List<UILabel>() { labPart0, labPart1, labPart2, labPart3, labPart4 }; }
    }

    private ShipHouseController shipHouseController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController; }
    }

    private EquipmentController equipmentController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.EQUIPMENT) as EquipmentController; }
    }

    public void Refresh()
    {
        AbsWarship ship = shipHouseController.curSelectShip;
        partList = EquipmentController.GetPartList(ship);
        FightProperty total = new FightProperty();
        for (int i = 0; i < partLabelList.Count; i++)
        {
            // Labels past the ship's part count are blanked; for example, three parts leave labels
            // 3 and 4 empty.
            if (i >= partList.Count)
            {
                partLabelList[i].text = string.Empty;
                continue;
            }
            WarshipEquipData data = equipmentController.GetShipEquip(ship, partList[i]);
            partLabelList[i].text = Config.GetEqupmentPartName(partList[i]) + ": " + (data != null ? data.equipInfo.name + " Lv" + data.level : "-");
            if (data != null)
            {
                total.Merge(data.GetFightProperty());
            }
        }
        string text = string.Empty;
        foreach (FightPropertyTypeValue v in total.GetAvailableProperty())
        {
            // Each available property becomes one line, with the value cast to int, which drops
            // any fraction: 12.7 shows as +12.
            text += FightProperty.GetFightProrertyName(v.type) + " +" + (int)v.tValue + "\n";
        }
        propertyLabel.text = text;
    }

    /// <summary>
    /// 点击部位（按钮为某个部位标签或其子物体）：打开选择装备弹窗
    /// </summary>
    public void OnClickPart(GameObject go)
    {
        int index = GetIndex(go);
        if (index >= 0 && index < partList.Count)
        {
            equipmentController.currentPart = partList[index];
            TipManager.GetInstance().ShowSelectEquipmentTip(partList[index]);
        }
    }

    /// <summary>
    /// 按部位序号（0 开始）选择装备
    /// </summary>
    public void OnSelectPart(string index)
    {
        // The index must be a number from 0 to 4. The label's object is passed on, so
        // OnClickPart's partList range check still applies.
        OnClickPart(partLabelList[int.Parse(index)].gameObject);
    }

    /// <summary>
    /// 卸下该部位（序号 0 开始）的装备
    /// </summary>
    public void OnUnEquipPart(string indexStr)
    {
        int index = int.Parse(indexStr);
        if (index >= 0 && index < partList.Count)
        {
            equipmentController.UnEquip(equipmentController.GetShipEquip(shipHouseController.curSelectShip, partList[index]));
        }
    }

    private int GetIndex(GameObject go)
    {
        for (int i = 0; i < partLabelList.Count && go != null; i++)
        {
            Transform t = go.transform;
            while (t != null)
            {
                // Walks up from the clicked object through its parents, so a click on a child of a
                // label maps to that label's index.
                if (t == partLabelList[i].transform)
                {
                    return i;
                }
                t = t.parent;
            }
        }
        return -1;
    }
}
