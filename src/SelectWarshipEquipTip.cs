/*
 * Popup that lists the backpack equipment for one part and puts the chosen item on the ship
 * currently selected in the ship house. Init must run first so the item pool has its prefab and
 * parent grid. Refresh then fills one pooled WarshipEquipItem per entry and gives each a
 * back-reference, so a click reaches OnSelect.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 选择装备弹窗：列出背包中某部位未穿戴的装备，点选后穿到当前战船上
/// </summary>
public class SelectWarshipEquipTip : MonoBehaviour
{
    public UIGrid grid;
    public UILabel titleLabel;
    public GameObject emptyObj;
    private UIItemListPool itemPool = new UIItemListPool();
    private int part;

    public void Init()
    {
        itemPool.Init(Config.WarshipEquipItem, 0, grid.gameObject);
    }

    public void Refresh(int part)
    {
        this.part = part;
        BackpackController backpackController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController;
        List<WarshipEquipData> list = backpackController.GetPartEquipment(part);
        // The static flag is set before Sort, so the order follows WarshipEquipData's comparison
        // with BACKPACK_SORT false. The flag stays false for any later sort.
        WarshipEquipData.BACKPACK_SORT = false;
        list.Sort();
        titleLabel.text = Config.GetEqupmentPartName(part);
        emptyObj.SetActive(list.Count == 0);
        List<GameObject> objList = itemPool.Refresh(list.Count);
        for (int i = 0; i < list.Count; i++)
        {
            WarshipEquipItem item = objList[i].GetComponent<WarshipEquipItem>();
            if (item != null)
            {
                item.selectTip = this;
                item.SetItemValue(list[i]);
            }
        }
        grid.Reposition();
    }

    public void OnSelect(WarshipEquipData data)
    {
        ShipHouseController shipHouseController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController;
        EquipmentController equipmentController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.EQUIPMENT) as EquipmentController;
        // If the equip fails, the popup stays open so another item can be chosen.
        if (equipmentController.Equip(shipHouseController.curSelectShip, data))
        {
            OnClose();
        }
    }

    public void OnClose()
    {
        Destroy(gameObject);
    }
}
