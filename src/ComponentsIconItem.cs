/*
 * Shows one part of a warship. SetItemValue stores the warship id, then SetItemType finds the part
 * of the given type on that warship. It writes the part's name and weight from UnitPool into the
 * labels and sets the state sprite when the part is NORMAL. SetItemType reads ID, so SetItemValue
 * must run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class ComponentsIconItem : MonoBehaviour, IItemValue
{
    public static ComponentsIconItem instance=null;
    public GameObject Title;
    public UILabel TitleLabel;

    public UIIcon ComponentsIcon;

    public GameObject Down;
    public UISprite StateSprite;
    public UILabel DescribeLabel;

    public int ID;     //战舰ID
    
    public int UnitID;   //单元ID

    private string StateName1 = "SR_Make";
    private string StateName2 = "SR_change";
    private string StateName3 = "SR_check";

    /// <summary>
    /// Finds an instance in the scene on the first call and caches it for later calls.
    /// </summary>
    public static ComponentsIconItem GetInstance()
    {
        if (instance == null)
        {
            instance = (ComponentsIconItem)FindObjectOfType(typeof(ComponentsIconItem));
        }
        return instance;
    }

    public void SetItemValue(object item)
    {

        // item must be a boxed int; any other type throws InvalidCastException.
        ID = (int)item;
        WarshipController wsController = (WarshipController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP);
        
    }
    //设置相关值
    public void SetItemType(object Type)
    {
        // Type must be a boxed byte. It is unboxed first and then turned into UnitType.
        UnitType type = (UnitType)((byte)Type);
        WarshipController wsController = (WarshipController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP);
        AbsWarship TargetWarship = wsController.GetWarship(ID);
        List<UnitDecorator> unitlist = TargetWarship.GetUnitCollection().GetUnitList();
        UnitDecorator unitD = null;
        for (int i = 0; i < unitlist.Count; i++)
        {
            // If several parts share the type, the last one wins. If none matches, UnitID keeps
            // its earlier value.
            if ((UnitType)((UnitDecorator)(unitlist[i])).GetType() == type)
            {
                UnitID = ((UnitDecorator)(unitlist[i])).id;
                unitD = (UnitDecorator)unitlist[i];
            }
        }
        UnitInfo info = UnitPool.GetUnitInfo(UnitID);
        TitleLabel.text = info.name;

        DescribeLabel.text = info.weight.ToString();

        // The sprite is set only for NORMAL; other states leave the sprite that was already
        // showing.
        if (unitD != null)
        {
            UnitState unitState = unitD.GetUnitState();
            if(unitState==UnitState.NORMAL)
            {
                StateSprite.spriteName = StateName3;
            }
        }
    }
    //获取相关值
    public object GetItemValue()
    {
        return ID;
    }
}
