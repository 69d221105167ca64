/*
 * Manages a scrollable grid of ShipItem cells for a list of warships. Init loads the cell prefab
 * and creates five cells. SetItemValue reuses the existing cells, adds more through AddShipItem
 * when the list is longer, hides any surplus, then shows the spell of the controller's current
 * ship. The first SetItemValue records the panel's starting position and clip offset, which Reset
 * restores whenever ShipHousePanel raises isNeedResetShipList. While filling cells it also stores
 * some of them in ShipHousePanel.instance.GuideBtn_list slots.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ShipListItem : MonoBehaviour,IItemValue {

    public UIGrid shipGrid;
    private GameObject shipItemPrb;
    private List<AbsWarship> shipList;
    private List<ShipItem> shipItemList = new List<ShipItem>();
    public UIIcon SkillIcon;
    public UILabel Label_SkillNanme;
    public UILabel Label_SkillInfo;
    public bool isChangeGrid;
    private bool isHaveBase;
    private Vector3 basePos = Vector3.zero;
    private Vector2 baseClipPos = Vector2.zero;

    /// <summary>
    /// Uses as, so a handler of another type yields null.
    /// </summary>
    private ShipHouseController shiphouseController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController;
        }
    }
    /// <summary>
    /// 为该组件赋值.
    /// </summary>
    /// <param name="item">船只列表.</param>
    public void SetItemValue(object item)
    {
        // The baseline is captured once, on the first call, before any reset can run.
        if (!isHaveBase)
        {
            basePos = this.transform.localPosition;
            baseClipPos = this.GetComponent<UIPanel>().clipOffset;
            isHaveBase = true;
        }
        // Reset clears isNeedResetShipList itself, so one request causes one reset.
        if (ShipHousePanel.instance.isNeedResetShipList)
        {
            Reset();
        }
        shipList = (List<AbsWarship>)item;
      
        if (shipList != null)
        {
            // Bounded by both counts; ships beyond the existing cells are handled below.
            for (int i = 0; i < shipList.Count && i < shipItemList.Count; i++)
            {
                NGUITools.SetActive(shipItemList[i].gameObject, true);
                shipItemList[i].SetItemValue(shipList[i]);
                if (i == 0)
                {
                    // Slot 0 gets the first cell. Slots 7 and 24 end up holding the last cell in
                    // this loop that meets their condition, because later matches overwrite
                    // earlier ones.
                    ShipHousePanel.instance.GuideBtn_list[0] = shipItemList[i].gameObject;
                }
                //指引 船的状态锁定图标 编辑船
                if (shipList[i].GetCaptain()==null)
                {
                    ShipHousePanel.instance.GuideBtn_list[7] = shipItemList[i].gameObject;
                }
                //指引 定位
                if (shipList[i].GetCaptain() != null && shipList[i].GetCaptain().level >= SailorPool.GetOpenInfo(1).needCaptainLv && shipList[i].gunnerCabin.GetPositionStateList()[0]==1)
                {
                    // Qualifies when the captain's level reaches needCaptainLv from
                    // SailorPool.GetOpenInfo(1) and the gunner cabin's first position state equals
                    // 1.
                    ShipHousePanel.instance.GuideBtn_list[24] = shipItemList[i].gameObject;
                }
                
            }

            // With 8 ships and 5 cells, cells 5 to 7 are created and filled; with 3 ships, cells 3
            // and 4 are hidden. Cells created here are not checked for guide slots.
            if (shipList.Count > shipItemList.Count)
            {
                for (int i = shipItemList.Count; i < shipList.Count; i++)
                {
                    ShipItem item1 = AddShipItem(i);

                    // AddShipItem returns null when no prefab was loaded, and that ship then gets
                    // no cell.
                    if (item1 != null)
                    {
                        item1.SetItemValue(shipList[i]);
                    }
                }
            }
            else
            {
                //多余的item全部设置成false
                for (int i = shipList.Count; i < shipItemList.Count; i++)
                {
                    NGUITools.SetActive(this.shipItemList[i].gameObject, false);
                }
            }
            // Repositions the grid after cells were shown, hidden or added.
            shipGrid.Reposition();
            // The skill area follows the controller's current ship, not any ship in this list.
            // With no selection it keeps its old content.
            if (shiphouseController.curSelectShip != null)
            {
                SpellForPlayer spell = shiphouseController.curSelectShip.spell;
                if (Label_SkillInfo != null)
                {
                    Label_SkillInfo.text = spell.spellInfo.description;
                }
                if (Label_SkillNanme != null)
                {
                    Label_SkillNanme.text = Config.GetColorNotShip(spell.spellInfo.quality) + spell.spellInfo.name + "[-]";
                }
                if (SkillIcon != null)
                {
                    SkillIcon.SetIcon<SpellForPlayer>(spell);
                }
            }
        }
    }

    public void ReSetPos()
    {
        // Restores only once a baseline exists, that is, after the first SetItemValue.
        if (isHaveBase)
        {
            Reset();
        }
    }

    /// <summary>
    /// Moves the panel back to its recorded position and clip offset. It disables SpringPanel so a
    /// running spring does not pull it away again, and clears the panel's reset request.
    /// </summary>
    private void Reset()
    {
        SpringPanel springPanel = GetComponent<SpringPanel>();
        transform.localPosition = basePos;
        GetComponent<UIPanel>().clipOffset = baseClipPos;
        if (springPanel != null)
        {
            springPanel.enabled = false;
        }
        ShipHousePanel.instance.isNeedResetShipList = false;
    }

    /// <summary>
    /// 获取该组件参数.
    /// </summary>
    /// <returns></returns>
    public object GetItemValue()
    {
        return shipList;
    }

    /// <summary>
    /// Must run before SetItemValue, or no prefab is loaded and no cells exist. With isChangeGrid
    /// set, the grid moves down by BasePanel.AppendHeight.
    /// </summary>
    public void Init()
    {
        if (isChangeGrid)
        {
            Vector3 vec = shipGrid.transform.localPosition;
            vec.y -= BasePanel.AppendHeight;
            shipGrid.transform.localPosition = vec;
        }
        shipItemPrb = ResManager.LoadExist(Config.ComponentItemPath + Config.ShipItem) as GameObject;

        for (int i = 0; i < 5; i++)
        {

            AddShipItem(i);
        }
        shipGrid.Reposition();
    }
    private ShipItem AddShipItem(int index)
    {
        if (shipItemPrb != null)
        {
            GameObject obj = NGUITools.AddChild(this.shipGrid.gameObject, shipItemPrb);
            // The index is padded to three digits, so index 7 gives ShipItem007.
            obj.gameObject.name = "ShipItem" + index.ToString("d3");
            ShipItem item = obj.GetComponent<ShipItem>();
            shipItemList.Add(item);
            return item;
        }
        return null;
    }
}
