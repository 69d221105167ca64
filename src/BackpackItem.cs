/*
 * One cell in a backpack list. SetItemValue takes a BackpackData, fills whichever optional widgets
 * are assigned, and marks the cell when it is the controller's CurData. A click passes the data to
 * the BackpackPanel, or, after SetButtonClick, opens a detail tip instead.
 */
using System;
using UnityEngine;
public class BackpackItem : MonoBehaviour,IItemValue
{
    private BackpackData data;
    public UIIcon icon;
    public UILabel num;
    public UILabel name;
    public GameObject Select;
    public UISprite border;
    public UILabel labeBottomName;

    private BackpackController backpackController
    {

        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController;
        }
    }

    public void SetItemValue(System.Object item)
    {
        data = (BackpackData)item;
        // Unity objects test false when unassigned, so each widget is optional.
        if (num)
        {
            num.text = data.num.ToString();
        }
        if (name)
        {
            name.text = data.GetInfo().name;
        }
        if (icon)
        {
            icon.SetIcon(Config.PropIconPath + data.GetInfo().icon, 68, 68);
        }
        if (border)
        {
            border.spriteName = Config.GetQualityForSpriteName(data.GetInfo().quality);
        }
        if (Select)
        {
            // This test compares ids, but ClickOne runs right after it and compares references, so
            // the reference test sets the final state.
            if (backpackController.CurData != null && backpackController.CurData.id == data.id)
            {
                Select.SetActive(true);
            }
            else
            {
                Select.SetActive(false);
            }
        }
        if (labeBottomName != null) { labeBottomName.text = data.GetInfo().name; }
        ClickOne();
        
    }

    public System.Object GetItemValue()
    {
        return data;
    }

    public void ClickOnItem()
    {
        // Looks the panel up by its config name rather than taking the current panel.
        BackpackPanel p = (BackpackPanel)PanelManager.GetInstance().GetPanel(Config.BackpackPanel);
        if (p != null)
        {
            p.ClickOnItem(data);
        }
    }

    public void ClickOne()
    {
        if (Select)
        {
            if (backpackController.CurData == data)
            {
                Select.SetActive(true);
            }
            else
            {
                Select.SetActive(false);
            }
        }
    }


    public void ShowBottomName()
    {
        if (labeBottomName != null)
        {
            labeBottomName.gameObject.SetActive(true);
        }
    }
    public void ActiveCollider(Boolean active)
    {
        BoxCollider boxCollider = this.GetComponent<BoxCollider>();
        if (boxCollider != null)
        {
            boxCollider.enabled = active;
        }
    }

    /// <summary>
    /// 设置物品点击事件
    /// </summary>
    public void SetButtonClick()
    {
        // Points the button message at OnDetailed on this object.
        UIButtonMessage button = this.GetComponent<UIButtonMessage>();
        if (button != null)
        {
            button.functionName = "OnDetailed";
        }
    }

    /// <summary>
    /// 显示物品Tip
    /// </summary> 
    public void OnDetailed()
    {
        if (data != null)
        {
            System.Object info = data.GetInfo();
            TipManager.GetInstance().ShowAllGoodsDetailTip(info);
        }
    }

}
